/*
 * Lists up to nine learned goddess talent skills, each with its level and effect description.
 * InitilizeComs binds nine fixed rows, whose children are named 0 to 8 under Properties/Content.
 * OnOpen hands the n-th learned skill to the n-th row and hides rows that get no skill, so any
 * skill after the ninth is not shown.
 */
using System.Linq;
using UnityEngine;

public class UITalentProperty : UIWin
{
    private const int kCount = 9;
    private const string kClose = "Close";
    private const string kProperties = "Properties/Content";
    private const string kName = "Name";
    private const string kDesc = "Desc";
    private Transform close;
    private readonly Row[] rows = new Row[kCount];

    protected override void OnInit()
    {
        InitilizeComs();
        InitilizeComEvents();
        InitilizeUIEvents();
    }

    protected override void OnOpen(object[] args)
    {
        var skills = GoddessTalent.Instance.GetLearnedSkills().ToList();
        int count = skills.Count;
	    for (int i = 0; i < kCount; i++)
	    {
	        rows[i].SetNode(i < count ? skills[i] : null);
	    }
    }

    void InitilizeComs()
    {
        close = transform.FindChild(kClose);
        var properties = transform.FindChild(kProperties);
        for (int i = 0; i < kCount; i++)
        {
            // Each numbered child needs Name and Desc children, or init throws.
            var child = properties.FindChild(i.ToString());
            rows[i] = new Row();
            rows[i].gameObject = child.gameObject;
            rows[i].Name = child.FindChild(kName).GetComponent<UILabel>();
            rows[i].Desc = child.FindChild(kDesc).GetComponent<UILabel>();
        }
    }

    void InitilizeComEvents()
    {
        if (close != null)
        {
            UIEventListener.Get(close.gameObject).onClick = go =>
            {
                UIManager.Instance().CloseWindow(this);
            };
        }
    }

    void InitilizeUIEvents()
    {
    }

    class Row
    {
        public GameObject gameObject;
        public UILabel Name;
        public UILabel Desc;

        public void SetActive(bool active)
        {
            gameObject.SetActive(active);
        }

        /// <summary>
        /// A null skill hides the row. A skill with no config property also hides it and logs an
        /// error. The name colour comes from Utils.kQualityColor by level only when the level is a
        /// valid index; otherwise the label keeps the colour it had before.
        /// </summary>
        public void SetNode(GoddessTalent.TalentSkill skill)
        {
            if (skill == null)
            {
                SetActive(false);
                return;
            }
            Property property = skill.GetProperty();
            if (property == null)
            {
                SetActive(false);
                Main.LogError("Missing property. ");
                return;
            }
            SetActive(true);
            Name.text = string.Format("{0} LV {1} ", Config.instance.GetTextById(property.GetProperty<int>(PID.Name, 0)), skill.Level);
            Desc.text = Config.GetLanguageWithArgs(property.GetProperty<int>(PID.Des), BuffHelper.GetEffectDesc(property.GetProperty<int>(PID.ID)));
            if (skill.Level < Utils.kQualityColor.Length)
            {
                Name.color = Utils.kQualityColor[skill.Level];
            }
        }
    }
}
