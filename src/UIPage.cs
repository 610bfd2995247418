/*
 * Shows a paged list as three UIGrid pages laid side by side: the current page, a previous page to
 * its left and a next page to its right, each showing itemCountPerPage entries from the bound data
 * list. OnInit clones the "Current" grid to build the two side grids, and SetData or GoToPage then
 * fill all three through OnItemLoad. After a drag, UICenterOnChild centers one of the grids, the
 * page index moves by one with wraparound, the three grid references rotate, and Reset moves them
 * back into their fixed slots. UIPageContents forwards press and drag events here, and
 * UIPageIndicator, if present, shows the page number.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class UIPage : WinItem
{
    /// <summary>
    /// These three references rotate after each page switch, so the same grid object can be the
    /// current, next or previous page at different times; only the positions and names set in Reset
    /// tie them to a slot.
    /// </summary>
    UIGrid curPage;
    UIGrid nextPage;
    UIGrid prevPage;
    Vector3 originPos;
    Vector4 originClipPos;
    UIPanel mPanel;
    public int pageWidth = 700;
    public int itemCountPerPage = 5;
    UIPageIndicator indicator;

    /// <summary>
    /// This index is kept across SetData calls, so Refresh redraws the same page. LoopClamp sends
    /// it back to 0 if the data has shrunk past it.
    /// </summary>
    int curPageIndex;
    IList datas;
    public System.Action<Transform, object> OnItemLoad;
    List<WinItem> items = new List<WinItem>();
    public System.Action OnRefresh;
    int pageCount;
 
    protected override void OnInit()
    {
        Transform tIndicator = transform.parent.FindChild("PageIndicator");
        if (tIndicator)
        {
            indicator = tIndicator.GetComponent<UIPageIndicator>();
        }
        if (indicator)
        {
            indicator.Init();
        }
        curPage = transform.FindChild("Current").GetComponent<UIGrid>();
        Transform tCur = curPage.transform;
        // Without a template child, initialisation stops here and the side grids are never
        // created.
        if(tCur.childCount == 0)
        {
            Main.LogError(string.Format("page:{0} must have one item at least!", name));
            return;
        }
        // RefreshPage reads children 0 to itemCountPerPage-1 of every page by index, so the
        // current grid needs at least that many children before it is cloned.
        Utils.CopyFixNumChild(tCur, itemCountPerPage);
        tCur.GetComponent<UIGrid>().Reposition();

        Transform next = transform.FindChild("Next");
        if (next)
        {
            Object.Destroy(next.gameObject);
            // Destroy only takes effect at the end of the frame, so the old child is detached at
            // once so that it no longer sits in the hierarchy beside the new clone.
            next.parent = null;
        }
        nextPage = Object.Instantiate(curPage, tCur.position, Quaternion.identity) as UIGrid;
        nextPage.name = "Next";
        nextPage.transform.parent = tCur.parent;
        nextPage.transform.localScale = tCur.localScale;
        nextPage.gameObject.SetActive(false);

        Transform prev = transform.FindChild("Prev");
        if (prev)
        {
            Object.Destroy(prev.gameObject);
            prev.parent = null;
        }
        prevPage = Object.Instantiate(curPage, tCur.position, Quaternion.identity) as UIGrid;
        prevPage.name = "Prev";
        prevPage.transform.parent = tCur.parent;
        prevPage.transform.localScale = tCur.localScale;
        prevPage.gameObject.SetActive(false);

        // The starting panel position and clip range are the reference that Reset returns to and
        // that updateClip measures drift against.
        originPos = transform.localPosition;
        mPanel = GetComponent<UIPanel>();
        originClipPos = mPanel.clipRange;
    }
    protected override void OnOpen(object[] args)
    {
        UICenterOnChild centerOnChild = transform.GetComponent<UICenterOnChild>();
        centerOnChild.enabled = false;
        // Centering is turned off while positions are reset and turned back on afterwards, then
        // the current page's item animations start.
        transform.localPosition = new Vector3(0, transform.localPosition.y, transform.localPosition.z);
        Reset();
        centerOnChild.enabled = true;
        PlayItemsAnim();
    }
    void Reset()
    {
        transform.localPosition = originPos;
        prevPage.transform.localPosition = new Vector3(-pageWidth, 0, prevPage.transform.localPosition.z);
        // This puts the current grid at x = 0 and the side grids one pageWidth away, for example
        // at -700 and 700 with the default width.
        nextPage.transform.localPosition = new Vector3(pageWidth, 0, prevPage.transform.localPosition.z);
        curPage.transform.localPosition = new Vector3(0, 0, prevPage.transform.localPosition.z);

        prevPage.name = "Prev";
        nextPage.name = "Next";
        curPage.name = "Current";
        updateClip();
    }
    void updateClip()
    {
        // Shifting the clip against the panel's drift keeps the visible window in place. For
        // example, with the origin and clip at x = 0 and the panel at x = 100, clip x becomes
        // -100.
        Vector3 driftV3 = transform.localPosition - originPos;
        mPanel.clipRange = new Vector4(originClipPos.x - driftV3.x, originClipPos.y - driftV3.y, originClipPos.z, originClipPos.w);
    }
    public void Press(bool pressed)
    {
        if (pressed)
        {
            Reset();
        }
    }
    public void DragStart()
    {
        if (!this.enabled)
            return;
        // The side pages get a y equal to the negative of the panel's vertical drift, so they line
        // up with the current page's origin row.
        nextPage.transform.localPosition = new Vector3(nextPage.transform.localPosition.x, originPos.y - transform.localPosition.y, nextPage.transform.localPosition.z);
        prevPage.transform.localPosition = new Vector3(prevPage.transform.localPosition.x, originPos.y - transform.localPosition.y, prevPage.transform.localPosition.z);
    }
    public void DragEnd()
    {
        if (!this.enabled)
            return;
        UICenterOnChild centerOnChild = transform.GetComponent<UICenterOnChild>();
        if(centerOnChild) {
            // SwitchPage runs before the references are swapped, because it refreshes prevPage or
            // nextPage under their old roles. The grid it fills then becomes the new far-side
            // neighbour.
            centerOnChild.OnReCenter = () => {
                if (centerOnChild.centeredObject == prevPage.gameObject )
                {
                    SwitchPage(false);
                    UIGrid pageTemp = curPage;
                    curPage = prevPage;
                    prevPage = nextPage;
                    nextPage = pageTemp;
                }
                else if (centerOnChild.centeredObject == nextPage.gameObject)
                {
                    SwitchPage(true);
                    UIGrid pageTemp = curPage;
                    curPage = nextPage;
                    nextPage = prevPage;
                    prevPage = pageTemp;
                }
            };
            // Once centering finishes, Reset moves the rotated grids back into their slots. The
            // callback clears itself so that it runs once per drag.
            centerOnChild.onFinished = () => {
                Reset();
                centerOnChild.onFinished = null;
            };
        }else
        {
            Main.LogError(string.Format("{0} have no UICenterOnChild!", gameObject.name));
        }
    }
    public int Num
    {
        get 
        {
            if (datas == null)
                return 0;
            return datas.Count;
        }
    }
    //将分页显示的索引，规范化在可显示分页的范围内，并返回规范后的索引
    int GoTo(int pageIndex)
    {
        pageIndex = LoopClamp(pageIndex);
        RefreshPage(curPage, pageIndex);
        if (pageCount > 1)
        {
            // With two or more pages, both neighbours are filled with wrapped indices, so dragging
            // past the last page shows the first.
            RefreshPage(prevPage, LoopClamp(pageIndex - 1));
            RefreshPage(nextPage, LoopClamp(pageIndex + 1));
        }
        else
        {
            nextPage.gameObject.SetActive(false);
            prevPage.gameObject.SetActive(false);
        }
        if (indicator)
        {
            indicator.Current = pageIndex;
        }
        return pageIndex;
    }
    //刷新一个分页
    void RefreshPage(UIGrid pageGrid, int pageIndex)
    {
        Transform pTrans = pageGrid.transform;
        pTrans.gameObject.SetActive(true);
        // For example, page 2 with 5 items per page covers data indices 10 to 14. With 12 items,
        // only slots 0 and 1 stay active.
        int dataIndex = pageIndex * itemCountPerPage;
        for (int i = 0; i < itemCountPerPage; ++i)
        {
            Transform child = pTrans.GetChild(i);

            int iDataIndex = dataIndex + i;
            if (iDataIndex < datas.Count)
            {
                // A child is renamed to its data index only when a loader is set, but it is shown
                // either way.
                if (OnItemLoad != null)
                {
                    //回调，刷新数据
                    child.name = iDataIndex.ToString();
                    OnItemLoad(child, datas[iDataIndex]);
                }
                child.gameObject.SetActive(true);
            }
            else
            {
                child.gameObject.SetActive(false);
            }
        }
        // OnRefresh fires once for each refreshed grid, so a GoTo with several pages calls it
        // three times.
        if (OnRefresh != null)
        {
            OnRefresh();
        }
        pageGrid.Reposition();
    }
    //初始化item动画播放
    void PlayItemsAnim()
    {
        items.Clear();
        for (int i = 0; i < itemCountPerPage; ++i)
        {
            Transform child = curPage.transform.GetChild(i);
            // Slots whose first child is inactive are skipped, but the delay still uses the slot
            // index, so the gaps keep their timing.
            GameObject child0 = child.GetChild(0).gameObject;
            if (!child0.activeSelf)
                continue;
            WinItem item = child.GetComponent<WinItem>();
            item.AnimDelay = Parent.itemAnimInterval * i;
            items.Add(item);
        }
        Parent.ActiveItems = items;
        Parent.PlayItemsAnim(false);
    }
    /// <summary>
    /// Wraps by a single step only: with 3 pages, index 3 becomes 0, index -1 becomes 2, and any
    /// index at all returns 0 when there are fewer than 2 pages.
    /// </summary>
    int LoopClamp(int pageIndex)
    {
        //小于2的分页时，返回0
        if (pageCount < 2)
        {
            return 0;
        }
        //超过循环范围
        if (pageIndex >= pageCount)
        {
            pageIndex = 0;
        }
        //小于0的索引循环至末尾
        else if (pageIndex < 0)
        {
            pageIndex = pageCount - 1;
        }
        return pageIndex;
    }
    void SwitchPage(bool toLeft)
    {
        if (pageCount < 2)
        {
            return;
        }
        UIGrid refreshGrid = null;
        int refreshIndex = 0;
        if(toLeft)
        {
            // Moving forward, the old previous grid is about to become the next page, so it is
            // filled with curPageIndex + 1. For example, with 3 pages and index 2, the index
            // becomes 0 and the grid shows page 1.
            refreshGrid = prevPage;

            ++curPageIndex;
            if (curPageIndex >= pageCount)
            {
                curPageIndex = 0;
            }
            refreshIndex = curPageIndex + 1;
            if (refreshIndex >= pageCount)
            {
                refreshIndex = 0;
            }
        }
        else
        {
            refreshGrid = nextPage;

            --curPageIndex;
            if (curPageIndex < 0)
            {
                curPageIndex = pageCount - 1;
            }
            refreshIndex = curPageIndex - 1;
            if (refreshIndex < 0)
            {
                refreshIndex = pageCount - 1;
            }
        }
        RefreshPage(refreshGrid, refreshIndex);
        if (indicator)
        {
            indicator.Current = curPageIndex;
        }
    }
    //设置分页前先调用里面的OnItemLoad
    public void SetData(IList data)
    {
        if (data == null)
        {
            gameObject.SetActive(false);
            return;
        }
        datas = data;
        // Ceiling division: 12 items at 5 per page gives (11) / 5 + 1 = 3 pages.
        pageCount = (datas.Count - 1) / itemCountPerPage + 1;
        if (indicator)
        {
            indicator.Count = pageCount;
        }
        if (pageCount <= 0)
        {
            gameObject.SetActive(false);
            return;
        }
        curPageIndex = GoTo(curPageIndex);
    }
    public void Refresh()
    {
        SetData(datas);
    }
    //设置分页前先调用里面的OnItemLoad
    public void GoToPage(int index)
    {
        try
        {
            if (datas == null)
                return;
            // Any exception thrown while loading items is logged here and not passed on to the
            // caller.
            curPageIndex = GoTo(index);
        }
        catch(System.Exception e)
        {
            Debug.LogException(e);
        }
    }
}
