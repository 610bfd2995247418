/*
 * Sits on each draggable content item, finds the enclosing UIDraggablePanel and UIPage when it
 * starts, and forwards press, drag-start and drag-end events to that page so it can reset and
 * rotate its grids.
 */
using UnityEngine;

public class UIPageContents : UIDragPanelContents
{
    UIPage page;
    void Start()
    {
        draggablePanel = Utils.GetComponentInParent<UIDraggablePanel>(transform);
        page = Utils.GetComponentInParent<UIPage>(transform);
        if (!page)
        {
            Main.LogError("there is no page parent!!!");
        }
    }
    public override void OnPress(bool pressed)
    {
        base.OnPress(pressed);
        // The base drag handling runs first, and then the page moves its grids back into place on
        // press.
        page.Press(pressed);
    }
    void OnDragStart()
    {
        if (!this.enabled)
            return;
        Vector2 deltaV2 = UICamera.currentTouch.totalDelta;
        page.DragStart();
    }
    void OnDragEnd()
    {
        if (!this.enabled)
            return;
        Vector2 deltaV2 = UICamera.currentTouch.totalDelta;
        page.DragEnd();
    }
}
