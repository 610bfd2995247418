/*
 * Shows a list as horizontally swiped pages of itemCountPerPage cells, using three clones of one
 * grid (Prev, Current, Next) whose roles rotate after each swipe. SetData and GoToPage fill all
 * three grids around the current index, wrapping at the ends and calling OnItemLoad for each cell.
 * UISwitchPageContents, placed on the draggable content, forwards press and drag to OnDragStart
 * and OnDragEnd. Those either spring the panel back or tween it a full pageWidth; SwitchPage
 * refills the far grid, and once the tween ends the grid roles swap and Reset restores the layout.
 * During the tween, updateClip moves the clip range against the panel's movement.
 */
using System;
using System.Collections;
using UnityEngine;

public class UISwitchPage : WinItem
{
    /// <summary>
    /// Grid roles. These three Transforms swap after a switch, and Reset renames the objects to
    /// match.
    /// </summary>
    Transform curPage;
    Transform nextPage;
    Transform prevPage;
    /// <summary>
    /// Resting position and clip range captured in OnInit; all drag offsets are measured from them.
    /// </summary>
    Vector3 originPos;
    Vector4 originClipPos;
    UIPanel mPanel;
    /// <summary>
    /// Page shown in curPage, kept within 0..pageCount-1 by LoopClamp and SwitchPage.
    /// </summary>
    int curPageIndex = 0;
    public Action<HeroIconItem, object> OnItemLoad;
    IList datas;
    /// <summary>
    /// Compared with HeroIconItem.ID to set Selected.
    /// </summary>
    long selectItem;
    int pageCount;

    /// <summary>
    /// Distance of the neighbour grids from centre and the full swipe distance; a switch needs a
    /// drag of a quarter of it.
    /// </summary>
    public int pageWidth = 610;
    public int itemCountPerPage = 5;
    /// <summary>
    /// False when there is at most one page, which blocks horizontal dragging.
    /// </summary>
    bool pageDraggable = true;

    protected override void OnInit()
    {
        curPage = transform.FindChild("Current");
        if (curPage.childCount == 0)
        {
            Main.LogError(string.Format("page:{0} must have one item at least!", name));
            return;
        }
        // RefreshPage reads children 0 to itemCountPerPage-1 by index, so Current needs that many
        // cells before it is cloned.
        Utils.CopyFixNumChild(curPage, itemCountPerPage);
        curPage.GetComponent<UIGrid>().Reposition();

        Transform t = transform.FindChild("Next");
        if (t)
        {
            // Destroy is deferred to the end of the frame, so detaching removes the stale node
            // from the hierarchy at once, apart from the new clone of the same name.
            DestroyObject(t.gameObject);
            t.parent = null;
        }
        // Clones the filled Current grid so each neighbour has the same cells.
        nextPage = Instantiate(curPage, curPage.position, Quaternion.identity) as Transform;
        nextPage.name = "Next";
        nextPage.parent = curPage.parent;
        nextPage.localScale = curPage.localScale;
        nextPage.gameObject.SetActive(false);

        t = transform.FindChild("Prev");
        if (t)
        {
            DestroyObject(t.gameObject);
            t.parent = null;
        }
        prevPage = Instantiate(curPage, curPage.position, Quaternion.identity) as Transform;
        prevPage.name = "Prev";
        prevPage.parent = curPage.parent;
        prevPage.localScale = curPage.localScale;
        prevPage.gameObject.SetActive(false);

        originPos = transform.localPosition;
        mPanel = GetComponent<UIPanel>();
        originClipPos = mPanel.clipRange;
    }

    protected override void OnOpen(object[] args)
    {
        Reset();
    }

    public bool PageDraggable { get { return pageDraggable; } }

    public void OnDragStart(Vector2 delta, bool updown)
    {
        if (!updown)
        {
            // Only horizontal drags reveal the neighbours. Their y offsets the panel's vertical
            // drift so they stay level with the current page.
            nextPage.gameObject.SetActive(true);
            prevPage.gameObject.SetActive(true);

            nextPage.transform.localPosition = new Vector3(nextPage.transform.localPosition.x, originPos.y - transform.localPosition.y, nextPage.transform.localPosition.z);
            prevPage.transform.localPosition = new Vector3(prevPage.transform.localPosition.x, originPos.y - transform.localPosition.y, prevPage.transform.localPosition.z);
        }
    }

    public void OnDragEnd(bool updown)
    {
        if (!updown)
        {
            float deltaX = transform.localPosition.x - originPos.x;
            // Integer division: with pageWidth 610 the threshold is 152, so a 200 drag switches
            // and a 100 drag springs back.
            bool switched = Math.Abs(deltaX) > pageWidth / 4;
            if (switched)
            {
                // The tween covers the rest of one page: deltaX -200 gives left 410 and offset
                // -410, for -610 in total.
                float left = pageWidth - Math.Abs(deltaX);
                Vector3 offset = new Vector3(deltaX > 0 ? left : -left, 0.0f, 0.0f);
                TweenPosition.Begin(gameObject, 0.2f, transform.localPosition + offset).onUpdate = delegate(bool finished)
                {
                    if (finished)
                    {
                        UIDraggablePanel draggablePanel = GetComponent<UIDraggablePanel>();
                        draggablePanel.DisableSpring();
                        // A positive deltaX brings Prev into view: Prev becomes current, the old
                        // current becomes Next, and the old Next becomes Prev.
                        if (deltaX > 0)
                        {
                            Transform temp = curPage;
                            curPage = prevPage;
                            prevPage = nextPage;
                            nextPage = temp;
                        }
                        else
                        {
                            Transform temp = curPage;
                            curPage = nextPage;
                            nextPage = prevPage;
                            prevPage = temp;
                        }
                        Reset();
                    }
                    else
                    {
                        updateClip();
                    }
                };
                // Runs before the roles rotate. It refills the far grid (old Prev when moving
                // left, old Next when moving right), which the rotation turns into the new outer
                // neighbour, and it moves curPageIndex.
                SwitchPage(deltaX < 0);
            }
            else
            {
                Vector3 offset = new Vector3(originPos.x - transform.localPosition.x, 0.0f, 0.0f);
                // Springs back to the resting x with strength 30.
                SpringPanel.Begin(gameObject, transform.localPosition + offset, 30.0f);
            }
        }
    }

    void updateClip()
    {
        Vector3 offset = transform.localPosition - originPos;
        // If the panel sits at x -200 from its origin, the clip centre moves +200, so the visible
        // window stays fixed.
        mPanel.clipRange = new Vector4(originClipPos.x - offset.x, originClipPos.y - offset.y, originClipPos.z, originClipPos.w);
    }

    void Reset()
    {
        transform.localPosition = originPos;
        // All three grids take prevPage's current z.
        prevPage.transform.localPosition = new Vector3(-pageWidth, 0f, prevPage.transform.localPosition.z);
        nextPage.transform.localPosition = new Vector3(pageWidth, 0f, prevPage.transform.localPosition.z);
        curPage.transform.localPosition = new Vector3(0f, 0f, prevPage.transform.localPosition.z);

        prevPage.name = "Prev";
        nextPage.name = "Next";
        curPage.name = "Current";

        updateClip();

        // Neighbours stay hidden until the next horizontal drag.
        nextPage.gameObject.SetActive(false);
        prevPage.gameObject.SetActive(false);
        curPage.gameObject.SetActive(true);
    }

    int GoTo(int pageIndex)
    {
        pageIndex = LoopClamp(pageIndex);
        RefreshPage(curPage, pageIndex);
        RefreshPage(prevPage, LoopClamp(pageIndex - 1));
        RefreshPage(nextPage, LoopClamp(pageIndex + 1));
        return pageIndex;
    }

    void RefreshPage(Transform pageGrid, int pageIndex)
    {
        pageGrid.gameObject.SetActive(true);
        // Page 2 with 5 cells per page covers items 10 to 14. Cells past the end hide their first
        // child but stay in place for the grid layout.
        int offsetIndex = pageIndex * itemCountPerPage;
        for (int i = 0; i < itemCountPerPage; i++)
        {
            Transform cell = pageGrid.GetChild(i);
            HeroIconItem heroItem = cell.GetComponent<HeroIconItem>();
            int dIndex = offsetIndex + i;
            if (dIndex < datas.Count)
            {
                if (OnItemLoad != null)
                {
                    OnItemLoad.Invoke(heroItem, datas[dIndex]);
                    // Name and selection are only updated when OnItemLoad is set.
                    heroItem.name = dIndex.ToString();
                    heroItem.Selected = selectItem == heroItem.ID;
                }
                heroItem.transform.GetChild(0).gameObject.SetActive(true);
            }
            else
            {
                heroItem.transform.GetChild(0).gameObject.SetActive(false);
            }
        }
        pageGrid.GetComponent<UIGrid>().Reposition();
    }

    int LoopClamp(int pageIndex)
    {
        // Wraps by one step only: with pageCount 3, index 3 becomes 0 and -1 becomes 2.
        if (pageCount < 2)
        {
            return 0;
        }
        if (pageIndex >= pageCount)
        {
            pageIndex = 0;
        }
        else if (pageIndex < 0)
        {
            pageIndex = pageCount - 1;
        }
        return pageIndex;
    }

    void SwitchPage(bool left)
    {
        if (pageCount < 2)
        {
            return;
        }

        Transform nPage = null;
        int targetIndex = 0;
        if (left)
        {
            nPage = prevPage;
            curPageIndex++;
            if (curPageIndex >= pageCount)
            {
                curPageIndex = 0;
            }
            // With pageCount 3 and curPageIndex 2, the index wraps to 0 and page 1 is loaded into
            // the grid that becomes Next.
            targetIndex = curPageIndex + 1;
            if (targetIndex >= pageCount)
            {
                targetIndex = 0;
            }
        }
        else
        {
            nPage = nextPage;
            curPageIndex--;
            if (curPageIndex < 0)
            {
                curPageIndex = pageCount - 1;
            }
            targetIndex = curPageIndex - 1;
            if (targetIndex < 0)
            {
                targetIndex = pageCount - 1;
            }
        }

        RefreshPage(nPage, targetIndex);
    }

    public long SelectItem
    {
        set
        {
            selectItem = value;

            // GetComponentsInChildren skips inactive objects, so the neighbours are briefly
            // activated to reach all three grids under their shared parent, then restored.
            bool prevActive = prevPage.gameObject.activeSelf;
            prevPage.gameObject.SetActive(true);

            bool nextActive = nextPage.gameObject.activeSelf;
            nextPage.gameObject.SetActive(true);

            HeroIconItem[] allItems = curPage.transform.parent.GetComponentsInChildren<HeroIconItem>();
            foreach (HeroIconItem item in allItems)
            {
                item.Selected = item.ID == value;
            }

            prevPage.gameObject.SetActive(prevActive);
            nextPage.gameObject.SetActive(nextActive);
        }
    }

    public void SetData(IList data)
    {
        if (data == null)
        {
            return;
        }
        datas = data;
        // Rounds up: 12 items at 5 per page gives 11/5+1 = 3. With 0 items, -1/5 truncates to 0,
        // which gives 1 page.
        pageCount = (datas.Count - 1) / itemCountPerPage + 1;
        if (pageCount <= 0)
        {
            gameObject.SetActive(false);
            return;
        }
        pageDraggable = pageCount > 1;
        // Keeps the current page across data changes, wrapped one step if it is now out of range.
        curPageIndex = GoTo(curPageIndex);
    }

    public void Refresh()
    {
        try 
        {
            // Reapplies the stored list; exceptions are logged, not rethrown.
            SetData(datas);
        }
        catch(Exception ex) 
        {
            Debug.LogException(ex);        
        }
    }

    public void GoToPage(int index)
    {
        try 
        {
            // Before SetData there is nothing to show.
            if (datas == null)
            {
                return;
            }

            curPageIndex = GoTo(index);
        }
        catch(Exception ex) 
        {
            Debug.LogException(ex);        
        }
    }
}

/// <summary>
/// Sits on the draggable content. On each press it decides from the first drag whether the gesture
/// is a horizontal page swipe or vertical, and lets the base drag run only for allowed horizontal
/// swipes.
/// </summary>
public class UISwitchPageContents : UIDragPanelContents
{
    UISwitchPage page;

    /// <summary>
    /// pressDownTrigger marks the first drag after a press; isUpdown keeps the direction decided
    /// then.
    /// </summary>
    bool pressDownTrigger = false;
    bool isUpdown = false;

    void Start()
    {
        draggablePanel = Utils.GetComponentInParent<UIDraggablePanel>(transform);
        page = Utils.GetComponentInParent<UISwitchPage>(transform);
        if (!page)
        {
            Main.LogError("there is no page parent!!!");
        }
    }

    public override void OnPress(bool pressed)
    {
        base.OnPress(pressed);
        if (pressed)
        {
            pressDownTrigger = true;
        }
        else
        {
            if (page != null)
            {
                // Release ends the gesture with its decided direction; OnDragEnd ignores vertical
                // gestures.
                page.OnDragEnd(isUpdown);
            }
        }
    }

    public override void OnDrag(Vector2 delta)
    {
		if (pressDownTrigger)
		{
			pressDownTrigger = false;
			
            // The direction comes from the first delta only: (3, 10) is vertical and (10, 3) is
            // horizontal.
            isUpdown = Math.Abs(delta.y) > Math.Abs(delta.x);
            // Zero scale keeps the panel still on vertical drags; (1,0,0) limits movement to x.
            draggablePanel.scale = isUpdown ? new Vector3(0.0f, 0.0f, 0.0f) : new Vector3(1.0f, 0.0f, 0.0f);
            bool draggable = isUpdown ? false : page.PageDraggable;
            if (page != null)
            {
                page.OnDragStart(delta, isUpdown);
            }
            if (!draggable)
                return;
		
			base.OnDrag(delta);
		}
		else
		{
			bool draggable = isUpdown? false : page.PageDraggable;
			
			if (draggable)
				base.OnDrag(delta);
		}
    }
}
