/*
 * Shows a text passed in args[0] in the Info label of a popup that closes with its button.
 */
using UnityEngine;

public class UIExplain : UIWin {

    UILabel topic;
    UILabel info;

    protected override void OnInit()
    {
        base.OnInit();
        InitItem();
    }

    void InitItem()
    {
        topic = transform.FindChild("Topic").GetComponent<UILabel>();
        info = transform.FindChild("Info").GetComponent<UILabel>();
        GameObject btnClose = transform.FindChild("BtnClose").gameObject;
        UIEventListener.Get(btnClose).onClick = (go) =>
        {
            UIManager.Instance().CloseWindow(this);
        };
    }
    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        if (args == null || args.Length < 1)
        {
            return;
        }
        // args[0] must be a string or null, otherwise the cast throws.
        string strInfo = (string)args[0];
        UpdateData(strInfo);
    }

    void UpdateData(string strInfo)
    {
        info.text = strInfo;
    }
}
