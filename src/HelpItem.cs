/*
 * Displays one helper entry in a friend help list. SetItemInfo takes a BattleHelper and writes its
 * hero icon, class, quality, level, relation, friendship and league fields into widgets found
 * under the "heroIcon" and "heroInfo" children. Init resolves those widgets once, guarded by
 * isRead, and SetItemInfo calls it on every fill so the lookups happen lazily on first use. The
 * friendMark label is hidden when isCountFriend is true. Otherwise its text and color depend on
 * whether this helper's leagueID equals the current friend league ID held by BattleHelperData.
 */
using UnityEngine;
//帮助好友列表里面一个好友的项
public class HelpItem : MonoBehaviour
{
    UISprite heroSprite = null;
    UISprite classIcon = null;
    UILabel lblQualityLV = null;
    UILabel labelHeroLv = null;
    UISprite quality = null;
    UILabel lblName = null;
    UILabel lblLv = null;
    UILabel lblState = null;
    UILabel lblShip = null;
    UILabel friendMark = null;

    private int leagueID = 0;
    /// <summary>
    /// Set on the first Init so later SetItemInfo calls reuse the cached widget references instead
    /// of searching the hierarchy again.
    /// </summary>
    private bool isRead = false;
    void Init()
    {
        if (isRead)
            return;
        isRead = true;
        GameObject go1 = CUtilityFunction.GetGameObjectFindChild(gameObject, "heroIcon");
        heroSprite = go1.transform.FindChild("Background").GetComponent<UISprite>();
        classIcon = go1.transform.FindChild("UISprite_Class").GetComponent<UISprite>();
        lblQualityLV = go1.transform.FindChild("UILabel_QualityLevel").GetComponent<UILabel>();
        quality = go1.transform.FindChild("UISprite_Quality").GetComponent<UISprite>();
        labelHeroLv = go1.transform.FindChild("label_level").GetComponent<UILabel>();
        GameObject go2 = CUtilityFunction.GetGameObjectFindChild(gameObject, "heroInfo");
        lblShip = go2.transform.FindChild("friend_ship").GetComponent<UILabel>();
        lblState = go2.transform.FindChild("friend_state").GetComponent<UILabel>();
        lblLv = go2.transform.FindChild("lbl_level").GetComponent<UILabel>();
        lblName = go2.transform.FindChild("lbl_name").GetComponent<UILabel>();
        friendMark = CUtilityFunction.GetUILabelFindChild(go2, "friendMark");
    }
         
    public void SetItemInfo(BattleHelper friend, bool isCountFriend = true)
    {
        // leagueID is stored before the template lookup, so it still updates when the method
        // returns early below.
        leagueID = friend.leagueID;

        Init();
        Property heroProperty = Config.Instance.GetRow(Config.Table.HeroTemplate, friend.heroTemplateID);
        // If the hero template row is missing, nothing is drawn and every widget keeps whatever
        // the previous fill put there.
        if (null == heroProperty)
            return;
        SetIcon(heroSprite, friend.heroTemplateID);
        SetClass(classIcon, heroProperty.GetProperty<int>(PID.Class, 0));
        SetQuality(lblQualityLV, quality, friend.qualityShow, friend.heroQualityType);
        labelHeroLv.text = "LV." + friend.heroLevel;
        // The relation level is cast to QualityType only to pick a color prefix, and the
        // configured relation name text is appended after it.
        lblState.text = BagGoods.GetColorTextOfQualityType((QualityType)(friend.relationLevel)) + Config.Instance.GetTextById(friend.relationName);
        lblShip.text = Config.Instance.GetTextById(14006) + ":" + friend.friendShip;
        lblLv.text = Config.Instance.GetTextById(13006) + ":" + friend.leagueLevel;
        lblName.text = friend.leagueName;

        // Passing true, which is the default, hides friendMark and skips the league comparison.
        if (isCountFriend)
        {
            friendMark.enabled = false;
            return;
        }

        // A helper from the current friend league gets text 14010 in red (255, 10, 10); any other
        // helper gets text 14009 in white.
        if (leagueID == MonoSingleton<BattleHelperData>.Instance().CurFriendLeagueID)
        {
            friendMark.text = Config.Instance.GetTextById(14010);
            friendMark.color = new UnityEngine.Color32((byte)(255), (byte)(10), (byte)(10), (byte)(255));
        }
        else
        {
            friendMark.text = Config.Instance.GetTextById(14009);
            friendMark.color = new UnityEngine.Color32((byte)(255), (byte)(255), (byte)(255), (byte)(255));
        }
    }
    
    /// <summary>
    /// Sets the sprite name to the template's Resource ID as text. A Resource of 0 or a null sprite
    /// leaves the sprite unchanged.
    /// </summary>
    void SetIcon(UISprite sprite, int templateId)
    {
        int resID = Config.Instance.GetColumn<int>(Config.Table.HeroTemplate, templateId, PID.Resource, 0);
        if (resID == 0)
            return;
        if (sprite == null)
        {
            return;
        }

        sprite.spriteName = resID.ToString();
    }
    
    /// <summary>
    /// The level label is updated outside the try block, so a failing quality-icon lookup or a null
    /// sprite only skips the icon, and the exception is logged.
    /// </summary>
    void SetQuality(UILabel qualityLV_, UISprite quality_, int qualityPerformance, QualityType quality)
    {
        SetQualityLV(qualityLV_, qualityPerformance);
        try
        {
            string qualityIcon = BagGoods.GetIconOfQualityType(quality);
            if (qualityIcon != null) quality_.spriteName = qualityIcon;
        }
        catch (System.Exception ex)
        {
            Debug.LogException(ex);
        }
    }
    
    /// <summary>
    /// Zero hides the label; any other value shows it as "+ N", so 3 gives "+ 3". The enabled flag
    /// is only written when it actually changes.
    /// </summary>
    void SetQualityLV(UILabel qualityLV_, int qualityPerformance)
    {
        if (qualityPerformance == 0)
        {
            if (qualityLV_.enabled)
                qualityLV_.enabled = false;
        }
        else
        {
            if (!qualityLV_.enabled)
                qualityLV_.enabled = true;
            qualityLV_.text = "+ " + qualityPerformance.ToString();
        }
    }
    
    /// <summary>
    /// An empty icon name hides the class sprite. A null name keeps the sprite active with its old
    /// sprite name, and any other name is shown.
    /// </summary>
    private void SetClass(UISprite class_, int iClass)
    {
        string hero_prof = BagGoods.GetProfessionIcon((HeroProfession)iClass);
        if (hero_prof == string.Empty)
        {
            class_.gameObject.SetActive(false);
            return;
        }
        class_.gameObject.SetActive(true);
        if (hero_prof != null)
        {
            class_.spriteName = hero_prof;
        }
    }
}
