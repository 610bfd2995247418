/*
 * Credits window: on init it wires the close button and fills one label with the credits text from
 * the config table.
 */
using UnityEngine;

public class UICredits : UIWin
{  
    protected override void OnInit()
    {
        base.OnInit();
        GameObject closeBtn = transform.FindChild("Close").gameObject;
        UIEventListener.Get(closeBtn).onClick = OnClickBackHandler;
        InitCreditsInfo();
    }

    void InitCreditsInfo()
    {
        var lbl= this.transform.FindChild("drag_panel").FindChild("grid").FindChild("lbl_Credits").GetComponent<UILabel>();
        // The label is named "item00" and placed at a fixed spot before the parent grid
        // repositions its children.
        lbl.transform.name = string.Format("item{0:D2}", 0);
        lbl.transform.localPosition = new Vector3(-190, 100, -1);
        lbl.text = Config.Instance.GetTextById(29301);
        lbl.transform.parent.GetComponent<UIGrid>().Reposition();
    }

    void OnClickBackHandler(GameObject obj)
    {
        // Back
        UIManager.Instance().CloseWindow(this);
    }
}
