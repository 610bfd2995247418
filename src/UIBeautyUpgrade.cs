/*
 * Shows the harem stats before and after a level-up. OnOpen takes the number of levels gained and
 * reads the current HaremLevel from BeautyDataManager. It formats both levels through ShowText,
 * which puts the BeautyHarem row for a level into a configured text template. Both close controls
 * close the window and, when the level is 2, show an extra tip.
 */
using UnityEngine;

public class UIBeautyUpgrade : UIWin
{
    private UILabel before;
    private UILabel after;

    protected override void OnInit()
    {
        base.OnInit();

        InitItem();
    }

    void InitItem()
    {
        before = transform.FindChild("Info/Before").GetComponent<UILabel>();
        after = transform.FindChild("Info/After").GetComponent<UILabel>();

        var btnClose = transform.FindChild("BtnClose").gameObject;
        UIEventListener.Get(btnClose).onClick = (go) =>
        {
            UIManager.Instance().CloseWindow(this);
            if (MonoSingleton<BeautyDataManager>.Instance().HaremLevel == 2)
            {
                UITipManager.Instance().ShowTip(13007);
            }
        };
        var btnCloseUI = transform.FindChild("CloseUI").gameObject;
        UIEventListener.Get(btnCloseUI).onClick = (go) =>
        {
            UIManager.Instance().CloseWindow(this);
            if (MonoSingleton<BeautyDataManager>.Instance().HaremLevel == 2)
            {
                UITipManager.Instance().ShowTip(13007);
            }
        };
    }

    protected override void OnOpen(params object[] args)
    {
        base.OnOpen(args);
        if (args == null || args.Length < 1)
        {
            return;
        }
        if (ModelView.Current != null && ModelView.Current.CurModel != null)
        {
            // The congratulation effect plays only when a model view with a loaded model exists.
            Magic.PlayMagic("congratulate", "@", this.transform, GamePoolType.UIMagic);
        }

        int lev = MonoSingleton<BeautyDataManager>.Instance().HaremLevel;
        // args[0] must be a boxed int holding the number of levels gained. For example, HaremLevel
        // 5 with args[0] of 1 shows level 4 as before and level 5 as after.
        before.text = ShowText(lev - (int)args[0]);
        after.text = ShowText(lev);
    }

    private string ShowText(int haramLV)
    {
        int speed = Config.Instance.GetColumn<int>(Config.Table.BeautyHarem, haramLV, PID.Speed);
        int attack = Config.Instance.GetColumn<int>(Config.Table.BeautyHarem, haramLV, PID.PVPAttack);
        int def = Config.Instance.GetColumn<int>(Config.Table.BeautyHarem, haramLV, PID.PVPDef);
        string textStr = Config.instance.GetTextById(33014);

        if (!string.IsNullOrEmpty(textStr))
        {
            // The template placeholders are filled in order: level, speed, then attack and defence
            // divided by 100 and rounded up, so an attack of 150 shows as 2.
            return string.Format(textStr, haramLV, speed, Mathf.CeilToInt(attack / 100.0f), Mathf.CeilToInt(def / 100.0f));
        }

        // Without a template, a message naming text id 33014 is shown in place of the stats.
        return string.Format("字符模板{0}未配置", 33014);
    }

    protected override void OnClose()
    {
        base.OnClose();
    }
}
