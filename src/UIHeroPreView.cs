/*
 * Sets up a Back button that closes the window and one child HeroPreviewItem, which is initialized
 * once and opened with this window on each OnOpen.
 */
using UnityEngine;

public class UIHeroPreView : UIWin
{
    GameObject btnClose;

    HeroPreviewItem heroPreviewItem;

    protected override void OnInit()
    {
        base.OnInit();
        InitItem();
    }

    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);

        heroPreviewItem.Open(this);
    }

    void InitItem()
    {
        btnClose = transform.FindChild("Back").gameObject;
        UIEventListener.Get(btnClose).onClick = (GameObject go) =>
        {
            UIManager.Instance().CloseWindow(this);
        };

        // Takes the first HeroPreviewItem found under this object; Init throws if there is none.
        heroPreviewItem = this.GetComponentInChildren<HeroPreviewItem>();
        heroPreviewItem.Init();
    }
}
