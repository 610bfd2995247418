/*
 * Fills a harem info popup from an int array passed on open. The level selects a BeautyHarem
 * config row, whose speed and PVP attack and defence values go into the Add labels. A text id
 * fills the detail label, and two skill ids drive two optional skill slots. OnInit caches the
 * child widgets once, so OnOpen can run on every open without looking them up again, and the close
 * button hands the window back to UIManager.
 */
using UnityEngine;

public class UIBeautyInfo : UIWin
{
    private UILabel addTitle;
    private UILabel lev;
    private UILabel speed;
    private UILabel add;
    private UILabel cut;
    private UILabel infoTitle;
    private UILabel infoDetail;

    private UISprite icon2;
    private UILabel name2;
    private GameObject skill2;

    private UISprite icon4;
    private UILabel name4;
    private GameObject skill4;

    protected override void OnInit()
    {
        base.OnInit();

        InitItem();
    }

    void InitItem()
    {
        // Child paths are fixed, so renaming a child in the prefab leaves FindChild with nothing
        // to return and makes the chained GetComponent call fail during init.
        addTitle = transform.FindChild("Add/Title").GetComponent<UILabel>();
        lev = transform.FindChild("Add/Lev").GetComponent<UILabel>();
        speed = transform.FindChild("Add/Speed").GetComponent<UILabel>();
        add = transform.FindChild("Add/Add").GetComponent<UILabel>();
        cut = transform.FindChild("Add/Cut").GetComponent<UILabel>();

        infoTitle = transform.FindChild("Info/Title").GetComponent<UILabel>();
        infoDetail = transform.FindChild("Info/Detail").GetComponent<UILabel>();

        skill2 = transform.FindChild("Skill2").gameObject;
        icon2 = transform.FindChild("Skill2/Icon").GetComponent<UISprite>();
        name2 = transform.FindChild("Skill2/Name").GetComponent<UILabel>();

        skill4 = transform.FindChild("Skill4").gameObject;
        icon4 = transform.FindChild("Skill4/Icon").GetComponent<UISprite>();
        name4 = transform.FindChild("Skill4/Name").GetComponent<UILabel>();

        var btnClose = transform.FindChild("BtnClose").gameObject;
        UIEventListener.Get(btnClose).onClick = (go) =>
        {
            UIManager.Instance().CloseWindow(this);
        };
    }

    protected override void OnOpen(params object[] args)
    {
        base.OnOpen(args);
        // args[0] must be an int[] with at least four entries: the level, the detail text id, then
        // the skill ids for slot 2 and slot 4. A shorter array throws IndexOutOfRangeException.
        int[] info = (int[])args[0];
        int level = info[0];
        int iSpeed = Config.Instance.GetColumn<int>(Config.Table.BeautyHarem, level, PID.Speed);
        int iAdd = Config.Instance.GetColumn<int>(Config.Table.BeautyHarem, level, PID.PVPAttack);
        int iCut = Config.Instance.GetColumn<int>(Config.Table.BeautyHarem, level, PID.PVPDef);
        lev.text = level.ToString();
        speed.text = iSpeed.ToString();
        // Attack and defence are stored scaled by 100 and shown rounded up. For example, 250
        // becomes 2.5 and displays 3, while 200 displays 2.
        add.text = Mathf.CeilToInt(iAdd / 100.0f).ToString();
        cut.text = Mathf.CeilToInt(iCut / 100.0f).ToString();

        int textID;
        textID = info[1];
        infoDetail.text = Config.instance.GetTextById(textID);

        int skillID;
        ESkillType skillType;

        skillID = info[2];
        // The slot is hidden before the check, so a slot shown on an earlier open does not stay
        // visible when this open has no skill (id 0 or below) or no Skill table row.
        skill2.SetActive(false);
        if (skillID > 0)
        {
            Property skill = Config.instance.GetRow(Config.Table.Skill, skillID);
            if (skill != null)
            {
                skill2.SetActive(true);
                skillType = (ESkillType)(skillID / 10000);
                icon2.spriteName = skill.GetProperty<string>(PID.Icon, string.Empty);
                name2.text = Config.Instance.GetTextById(skill.GetProperty<int>(PID.Name));

                // The tooltip callback runs when the icon is inspected. It reads the current name
                // label and looks up the description, and returns both as a two-element array.
                UIDetail.AddListener(icon2.gameObject, () =>
                {
                    return new string[] { name2.text, Config.Instance.GetTextById(skill.GetProperty<int>(PID.Des)) };
                });
            }
        }


        // Slot 4 follows the same steps as slot 2, using info[3].
        skillID = info[3];
        skill4.SetActive(false);
        if (skillID > 0)
        {
            Property skill = Config.instance.GetRow(Config.Table.Skill, skillID);
            if (skill != null)
            {
                skill4.SetActive(true);
                skillType = (ESkillType)(skillID / 10000);

                icon4.spriteName = skill.GetProperty<string>(PID.Icon, string.Empty);
                name4.text = Config.Instance.GetTextById(skill.GetProperty<int>(PID.Name));

                UIDetail.AddListener(icon4.gameObject, () =>
                {
                    return new string[] { name4.text, Config.Instance.GetTextById(skill.GetProperty<int>(PID.Des)) };
                });
            }
        }
    }
}
