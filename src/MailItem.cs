/*
 * One row of the mail list UI. OnInit finds the row's labels, button and check mark under the
 * "Objs" child by fixed paths, and the properties read and write those widgets directly.
 */
using UnityEngine;
using Sellelio.Common;

public class MailItem : WinItem
{
    UILabel time = null;         // 时间

    UILabel content = null;      // 内容

    GameObject btnCharge = null; // 充值 或者 领取
    UILabel btnChargeName = null; // 按钮显示文字

    GameObject check = null;     // 可删除选中按钮 
    UISprite mark = null;        // 可删除选中按钮被选中后是否显示 √

    [HideInInspector]
    public MailUnitType type = MailUnitType.EN_MAIL_UNIT_NONE;

    public string Time { set { time.text = value; } }
    public string Content { set { content.text = value; } }
    public GameObject BtnCharge { get { return btnCharge; } }
    public string BtnChargeName { set { btnChargeName.text = value; } }
    public GameObject Check { get { return check; } }
    /// <summary>
    /// Reads and writes whether the check-mark sprite is drawn, which is the row's
    /// selected-for-deletion display.
    /// </summary>
    public bool Mark { set { mark.enabled = value; } get { return mark.enabled; } }

    protected override void OnInit()
    {
        base.OnInit();
        // If any of these paths is missing, FindChild returns null and the call chained onto it
        // throws, so renaming a child in the prefab breaks initialization.
        Transform objs = transform.FindChild("Objs");
        time = objs.FindChild("Time").GetComponent<UILabel>();
        content = objs.FindChild("Content").GetComponent<UILabel>();
        btnCharge = objs.FindChild("BtnCharge").gameObject;
        btnChargeName = objs.FindChild("BtnCharge/Label").GetComponent<UILabel>();
        check = objs.FindChild("Check").gameObject;
        mark = objs.FindChild("Check/Mark").GetComponent<UISprite>();
    }
}
