/*
 * Shows four investment offers behind tab buttons. Choosing a tab moves a selection marker,
 * refreshes the cost and countdown texts, and rebuilds a grid of reward rows from that offer's
 * RewardList. invType holds the offer now drawn and is reset to Default after a successful invest
 * or fetch, so OnInvestmentSelected, which skips an unchanged type, draws the offer again.
 * Investing and fetching both go through InvestmentManager with a result callback, and the
 * countdown refreshes itself every 60 seconds through Invoke.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

class UIInvestment : UIWin
{
    [SerializeField] private GameObject GridTemplate;

    [SerializeField] private GameObject Diamond;
    [SerializeField] private GameObject Goddess;
    [SerializeField] private GameObject Gems;
    [SerializeField] private GameObject Hero;
    [SerializeField] private Transform Selection;
    [SerializeField] private GameObject Invest;

    [SerializeField] private UILabel FeedbackHints;
    [SerializeField] private UILabel CostHints;
    [SerializeField] private UILabel CutdownHints;
    [SerializeField] private UILabel RemainTimeHints;
    [SerializeField] private GameObject BtnClose;

    /// <summary>
    /// OnInvestmentSelected compares against this, so setting it to Default forces a full redraw.
    /// </summary>
    private Investment.Type invType = Investment.Type.Default;

    /// <summary>
    /// Indexed by (int)type in OnInvestmentSelected, which accepts only 0 to 3, so the order set in
    /// OnInit must follow the enum order.
    /// </summary>
    GameObject[] SelectableObjects = new GameObject[4];

    /// <summary>
    /// Widgets of one reward row: four reward slots, each with an icon, piece marker, quality frame
    /// and count label, plus the row's fetch button.
    /// </summary>
    private struct UIBonusGroup
    {
        public GameObject gameObject;
        public UISprite[] IconSprites;
        public UISprite[] PieceSprites;
        public UISprite[] QualitySprites;
        public UILabel[] Labels;
        public GameObject BtnFetch;
    }

    /// <summary>
    /// OnInvestmentSelected appends each built row here, and its Count is passed to GoToItem.
    /// </summary>
    private readonly List<UIBonusGroup> groups = new List<UIBonusGroup>();

    protected override void OnInit()
    {
        UIEventListener.Get(Invest).onClick = OnInvestClick;
        UIEventListener.Get(Diamond).onClick = _ => { OnInvestmentSelected(Investment.Type.Diamond); };
        UIEventListener.Get(Goddess).onClick = _ => { OnInvestmentSelected(Investment.Type.Goddess); };
        UIEventListener.Get(Gems).onClick = _ => { OnInvestmentSelected(Investment.Type.Gems); };
        UIEventListener.Get(Hero).onClick = _ => { OnInvestmentSelected(Investment.Type.Hero); };
        UIEventListener.Get(BtnClose).onClick = _ =>
        {
            UIManager.Instance().CloseWindow(ID);
        };
        UIEventListener.Get(transform.Find("Center/Info").gameObject).onClick = _ =>
        {
            transform.Find("Center/Helper").GetComponent<WinItem>().Open(this);
        };
        UIEventListener.Get(transform.Find("Center/Helper/Close").gameObject).onClick = _ =>
        {
            transform.Find("Center/Helper").gameObject.SetActive(false);
        };

        SelectableObjects[0] = Diamond;
        SelectableObjects[1] = Goddess;
        SelectableObjects[2] = Gems;
        SelectableObjects[3] = Hero;
    }

    /// <summary>
    /// After a 3-second click cooldown, a confirm tip shows the cost. The balance, open state and
    /// invested state are checked at confirmation time, not at click time.
    /// </summary>
    private void OnInvestClick(GameObject go)
    {
        if (!Utils.Instance.CheckCDTime(go, 3f, true))
        {
            return;
        }

        Investment inv = InvestmentManager.instance.InvestmentGroup[(int)invType];
        UITipManager.Instance().ShowDefinedTip(37148, ok =>
        {
            if (!ok)
            {
                return;
            }

            // CostDiamond only checks the balance (the server takes the diamonds); a negative result
            // means the cost could not be paid and nothing is sent.
            if (0 > CPlayerDataManger.instance.CostDiamond(inv.DiamondCost))
            {
                return;
            }

            if (!inv.IsOpen() || inv.HasInvested)
            {
                return;
            }

            // Copied so the callback redraws the offer that was invested, even if invType changes
            // before the reply.
            Investment.Type invT = invType;
            InvestmentManager.Invest(invT, i =>
            {
                if (i == CGlobleConfig.SERVER_RESULT_SUCCESS)
                {
                    Utils.SetButtonEanble(go, false);

                    // Reset so that OnInvestmentSelected does not return early and draws the offer
                    // again with its new invested state.
                    invType = Investment.Type.Default;
                    OnInvestmentSelected(invT);
                }
                else
                {
                    UITipManager.Instance().ShowDefinedTip(i);
                }
            });
        }, inv.DiamondCost);
    }

    /// <summary>
    /// CancelInvoke drops any pending call, so switching tabs never leaves two timers running. The
    /// texts show the time left to fetch once invested, the time left to invest while open, and
    /// blanks otherwise. A null offer returns before rescheduling, which ends the cycle.
    /// </summary>
    private void UpdateCutdownTime()
    {
        CancelInvoke("UpdateCutdownTime");

        CutdownHints.text = String.Empty;
        RemainTimeHints.text = String.Empty;

        Investment inv = InvestmentManager.instance.GetInvestment(invType);
        if (inv == null)
        {
            return;
        }

        if (inv.HasInvested)
        {
            RemainTimeHints.text = Config.instance.GetTextById(38316);
            CutdownHints.text = inv.RemainFetchSpanString;
        }
        else if (inv.IsOpen())
        {
            RemainTimeHints.text = Config.instance.GetTextById(37130);
            CutdownHints.text = inv.RemainSpanString;
        }

        Invoke("UpdateCutdownTime", 60);
    }

    protected override void OnClose()
    {
        Utils.Instance.CancelRepeat(CutdownHints.gameObject);
    }

    /// <summary>
    /// The click handler is removed at once, so another click cannot send a second fetch. On
    /// success the button shows the fetched state and the offer is redrawn; on failure it stays
    /// without a handler until the next redraw.
    /// </summary>
    private void OnFetchClick(GameObject go)
    {
        if (!Utils.Instance.CheckCDTime(go, 3f, false))
        {
            return;
        }

        UIEventListener.Get(go).onClick = null;

        Investment.Type t = invType;

        InvestmentManager.Fetch(t, i =>
        {
            if (i == CGlobleConfig.SERVER_RESULT_SUCCESS)
            {
                SetFetchState(go.transform, false, true);
                invType = Investment.Type.Default;
                OnInvestmentSelected(t);
            }
        });
    }

    /// <summary>
    /// Always opens on the Diamond tab; if Diamond is already the drawn type, only the marker
    /// moves.
    /// </summary>
    protected override void OnOpen(params object[] args)
    {
        OnInvestmentSelected(Investment.Type.Diamond);
    }

    /// <summary>
    /// State0 and Label show when fetchable, and State1 when fetched; false and false hides all
    /// three for a reward that cannot be fetched yet.
    /// </summary>
    private static void SetFetchState(Transform fetch, bool fetchable, bool fetched)
    {
        fetch.Find("State0").gameObject.SetActive(fetchable);
        fetch.Find("Label").gameObject.SetActive(fetchable);
        fetch.Find("State1").gameObject.SetActive(fetched);
    }

    private void OnInvestmentSelected(Investment.Type type)
    {
        // Rejects values outside 0 to 3, the index range of SelectableObjects.
        if ((int)type >= 4 || (int)type <= -1)
        {
            Main.LogError("Error Selection");
            return;
        }

        GameObject go = SelectableObjects[(int)type];
        Vector3 p = Selection.localPosition;
        p.x = go.transform.localPosition.x;
        Selection.localPosition = p;

        // The marker moves even for the current type, but everything below is skipped.
        if (invType == type)
        {
            return;
        }

        Investment inv = InvestmentManager.instance.InvestmentGroup[(int)type];

        invType = type;

        UpdateInvestInfo(inv);
        UpdateCutdownTime();

        UIGrid grid = GridTemplate.GetComponent<UIGrid>();
        UICenterOnChild centerOnChild = GridTemplate.GetComponent<UICenterOnChild>();

        int cnt = inv.RewardList.Count;
        // The loop below expects at least cnt children under GridTemplate, taken by index and
        // renamed to that index.
        Utils.CopyFixNumChild(GridTemplate.transform, cnt);

        for (int i = 0; i < cnt; i++)
        {
            Transform bodyT = GridTemplate.transform.GetChild(i);
            BonusGroup bg = inv.RewardList[i];

            bodyT.name = i.ToString();
            UIBonusGroup group;
            group.gameObject = bodyT.gameObject;
            group.Labels = new UILabel[4];
            group.IconSprites = new UISprite[4];
            group.QualitySprites = new UISprite[4];
            group.PieceSprites = new UISprite[4];
            group.BtnFetch = bodyT.Find("Fetch").gameObject;

            // Each row has four slots named Reward0 to Reward3, read from bg.Items[0] to [3]; a
            // null entry hides its slot.
            for (int j = 0; j < 4; j++)
            {
                Transform child = bodyT.Find(String.Format("Reward{0}", j));

                group.gameObject = child.gameObject;
                group.Labels[j] = child.Find("Num").GetComponent<UILabel>();
                group.IconSprites[j] = child.Find("Icon").GetComponent<UISprite>();
                group.QualitySprites[j] = child.Find("Quality").GetComponent<UISprite>();
                group.PieceSprites[j] = child.Find("Piece").GetComponent<UISprite>();

                BagGoods goods = bg.Items[j];
                if (goods != null)
                {
                    group.gameObject.SetActive(true);

                    group.Labels[j].text = String.Format("{0}*{1}", goods.name, goods.count);
                    group.QualitySprites[j].spriteName = BagGoods.GetIconOfQualityType(goods.qualityType);
                    // The piece marker shows for Piece and Soul goods only.
                    group.PieceSprites[j].gameObject.SetActive(goods.goodsType == BagGoodsType.Piece ||
                                                               goods.goodsType == BagGoodsType.Soul);
                    DAtlas.SetSprite(group.IconSprites[j], goods.icon);
                    UIDetail.AddListener(group.gameObject, goods.GetInfo);
                }
                else
                {
                    group.gameObject.SetActive(false);
                }
            }

            // An already fetched reward shows the done state with no handler, and a fetchable one
            // binds OnFetchClick. Any other reward shows neither state and cannot be clicked.
            if (bg.IsFetched)
            {
                UIEventListener.Get(group.BtnFetch).onClick = null;
                SetFetchState(group.BtnFetch.transform, false, true);
            }
            else if (inv.CanBeFetched(bg))
            {
                UIEventListener.Get(group.BtnFetch).onClick = OnFetchClick;
                SetFetchState(group.BtnFetch.transform, true, false);
            }
            else
            {
                UIEventListener.Get(group.BtnFetch).onClick = null;
                SetFetchState(group.BtnFetch.transform, false, false);
            }

            groups.Add(group);
        }

        // Lays out the grid after all rows are filled, scrolls to the first row, and recenters
        // when the grid has a UICenterOnChild.
        grid.Reposition();
        grid.GoToItem(UIGrid.Arrangement.Vertical, 0, groups.Count);

        if (centerOnChild)
        {
            centerOnChild.Recenter();
        }
    }

    /// <summary>
    /// MinutesDuration / 1440 uses integer division to give whole days: 10080 minutes gives 7, and
    /// 2000 gives 1. The cost line and the Invest button are enabled only while the offer is open
    /// and not yet invested.
    /// </summary>
    private void UpdateInvestInfo(Investment inv)
    {
        FeedbackHints.text = Config.GetLanguageWithArgs(37129, inv.DiamondCost, inv.MinutesDuration / 1440,
            inv.DiamondFeedBack);

        if (inv.IsOpen() && !inv.HasInvested)
        {
            CostHints.text = Config.GetLanguageWithArgs(16016, inv.DiamondCost);
            Utils.SetButtonEanble(Invest, true);
            CostHints.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            Utils.SetButtonEanble(Invest, false);
            CostHints.transform.parent.gameObject.SetActive(false);
        }
    }
}
