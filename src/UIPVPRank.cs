/*
 * Battle overlay for a ranked fight. It shows each side's beauty portrait and a charm bar, with a
 * marker that appears when Battle.CanGodAttack accepts the charm value. OnInit stores the instance
 * in a static field so the static charisma event handlers can reach it. OnOpen resets both sides
 * and, for VIP level 3 or higher, shows the skip button after 4 seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPVPRank : UIWin
{
    /// <summary>
    /// kEnemy and kAlly are used as indices 0 and 1 into headers, sliders and magics.
    /// </summary>
    public enum SpriteType
    {
        kEnemy,
        kAlly,
        kCount,
    }

    const string kEnemyBeaury = "enemy_beauty_ui";
    const string kAllyBeaury = "our_beauty_ui";
    const string kBeautyIcon = "sprite_beauty_icon";
    const string kSlider = "Slider";
    const string kMagic = "activity";

    UISprite[] headers;
    UISlider[] sliders;
    Transform[] magics;
    GameObject btnSkip;
    /// <summary>
    /// Set in OnInit and used by the static event handlers; they do nothing while it is null or
    /// destroyed.
    /// </summary>
    private static UIPVPRank ui = null;

    protected override void OnInit()
    {
        // Slot 0 is filled from the enemy node and slot 1 from the ally node, to match SpriteType.
        headers = new UISprite[2];
        sliders = new UISlider[2];
        magics = new Transform[2];
        
        Transform trans = transform.FindChild(kEnemyBeaury);
        Transform slider = trans.FindChild(kSlider);
        headers[0]  = trans.FindChild(kBeautyIcon).GetComponent<UISprite>();
        sliders[0] = slider.GetComponent<UISlider>();
        magics[0] = slider.FindChild(kMagic);

        trans = transform.FindChild(kAllyBeaury);
        slider = trans.FindChild(kSlider);
        headers[1] = trans.FindChild(kBeautyIcon).GetComponent<UISprite>();
        sliders[1] = slider.GetComponent<UISlider>();
        magics[1] = slider.FindChild(kMagic);

        ui = this;

        btnSkip = transform.FindChild("BtnSkip").gameObject;
        // Greys the button for a 3-second cooldown and sets both skip flags that the battle reads.
        UIEventListener.Get(btnSkip).onClick = delegate (GameObject go)
        {
            Utils.CheckCDWithGray(go as GameObject, 3f, false);
            ActionPlayer.IsSkip = true;
            MonoSingleton<PVPDataManager>.instance.isSkip = true;
        };
        NGUITools.SetActive(btnSkip, false);
        // Registered once here and removed in OnDestroy.
        CSystemEventManager.AddListener(ESystemEventType.EnemyCharisma, SetRivalCharm);
        CSystemEventManager.AddListener(ESystemEventType.AllyCharisma, SetAllyCharm);
    }

    protected override void OnOpen(object[] args)
    {
        // Id -1 hides both portraits unless the Beauty table has a row -1; charm is reset to an
        // empty bar.
        SetBeauty(SpriteType.kEnemy, -1);
        SetBeauty(SpriteType.kAlly, -1);
        SetCharm(SpriteType.kEnemy, 0f);
        SetCharm(SpriteType.kAlly, 0f);

        if (MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.vip_level >= 3)
        {
            // The button stays hidden for the first 4 seconds of the battle.
            Invoke("showBtnSkip", 4);
        }
        else
        {
            NGUITools.SetActive(btnSkip, false);
        }
    }

    private void showBtnSkip()
    {
        NGUITools.SetActive(btnSkip, true);
    }

    protected override void OnClose()
    {
    }

    void OnDestroy()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.EnemyCharisma, SetRivalCharm);
        CSystemEventManager.RemoveListener(ESystemEventType.AllyCharisma, SetAllyCharm);
    }

    /// <summary>
    /// The event payload must be a boxed int, or the cast throws.
    /// </summary>
    static void SetRivalCharm(object val)
    {
        if (ui)
        {
            ui.SetCharm(SpriteType.kEnemy, (int)val);
        }
    }

    static void SetAllyCharm(object val)
    {
        if (ui)
        {
            ui.SetCharm(SpriteType.kAlly, (int)val);
        }
    }

    /// <summary>
    /// An id found in the Beauty table shows its BattleResource sprite; any other id clears and
    /// hides the portrait.
    /// </summary>
    public void SetBeauty(SpriteType t, int beauty)
    {
        Dictionary<int, Property> beauties = Config.Instance.GetTable(Config.Table.Beauty);
        Property p;
        if (beauties.TryGetValue(beauty, out p))
        {
            headers[(int)t].gameObject.SetActive(true);
            headers[(int)t].spriteName = p.GetProperty<string>(PID.BattleResource, string.Empty);
        }
        else
        {
            headers[(int)t].spriteName = string.Empty;
            headers[(int)t].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The bar is full at charm 4; charm 2 gives 0.5. The marker is shown when CanGodAttack returns
    /// 0 or more for the charm truncated to int.
    /// </summary>
    void SetCharm(SpriteType t, float charm)
    {
        sliders[(int)t].sliderValue = charm / 4f;
        magics[(int)t].gameObject.SetActive(Battle.Instance.CanGodAttack((int)charm) >= 0);
    }

    /// <summary>
    /// Looks the window up through UIManager; the cast result is used without a null check, so the
    /// window must already exist.
    /// </summary>
    public static void SetAllyBeautyID(int id)
    {
        UIPVPRank win = UIManager.GetUI(WinID.UIPVPRank) as UIPVPRank;
        win.SetBeauty(SpriteType.kAlly, id);
    }

    public static void SetEnemyBeautyID(int id)
    {
        UIPVPRank win = UIManager.GetUI(WinID.UIPVPRank) as UIPVPRank;
        win.SetBeauty(SpriteType.kEnemy, id);
    }
}
