/*
 * Shows a first-recharge reward window with four parts: goods icons read from row 1 of the
 * Recharge table, a state sprite, a claim button, and a spawned model the player spins by
 * dragging. OnInit wires the buttons and drag input, subscribes RwdState to the recharge update
 * event and builds the icon slots once. OnOpen fills the icons, refreshes the state and spawns the
 * model, and OnClose or OnDestroy despawns it. The claim button checks the bag against the reward
 * lists filled by UpdateRwds before sending the request.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIFirstCharge : UIWin
{
    /// <summary>
    /// Config ID passed to Model.Spawn in AttachModel.
    /// </summary>
    public int ModelID = 10030;
    GameObject btnCharge;
    GameObject btnColse;
    GameObject btnReward;
    GameObject btnAction;

    Transform modelNode;
    Model model;
    /// <summary>
    /// Yaw in degrees applied to the model each FixedUpdate; set by drag and reset to zero on
    /// release.
    /// </summary>
    float y;
    private List<WinItem> ItemsList = new List<WinItem>();
    
    GoodsIconItem[] rwds;
    UISprite state;
    /// <summary>
    /// Goods IDs and amounts, matched by index.
    /// </summary>
    private List<int> reward = new List<int>();
    private List<int> rewardCount = new List<int>();

    Dictionary<int, Property> rechargeCfg;

    protected override void OnInit()
    {
        CSystemEventManager.AddListener(ESystemEventType.EN_First_Recharge_Update, RwdState);
        btnCharge = transform.FindChild("btnCharge").gameObject;
        UIEventListener.Get(btnCharge.gameObject).onClick = (GameObject go) =>
        {
            UIManager.Instance().OpenWindow(WinID.UICharge);
        };

        btnColse = transform.FindChild("btnClose").gameObject;
        UIEventListener.Get(btnColse).onClick = (GameObject go) =>
        {
            UIManager.Instance().CloseWindow(WinID.UIFirstCharge);
        };

        btnReward = transform.FindChild("btnReward").gameObject;
        UIEventListener.Get(btnReward).onClick = (GameObject go) =>
        {
            // If the bag cannot hold every reward, the click does nothing and no request is sent.
            if (MonoSingleton<BagDataManager>.instance.IsBagFull(reward, rewardCount))
            {
              
                return;
            }
            // 领取奖励
            MonoSingleton<ActDataManager>.instance.FirstRechargeReq();
        };

        btnAction = transform.FindChild("btnAction").gameObject;
        UIEventListener.Get(btnAction).onClick = (GameObject go) =>
        {
            // 跳转到充值有礼页面
            UIManager.Instance().OpenWindow(WinID.UIChargeReward);
        };

       
        modelNode = transform.Find("ModelNode");
        UIEventListener.Get(modelNode.gameObject).onDrag = (GameObject go, Vector2 delta) =>
        {
            // Horizontal drag sets the spin rate. A delta.x of 10 gives y = -4, so the model turns
            // -4 degrees about its own Y axis each FixedUpdate until the next drag event or
            // release.
            y = -delta.x * 0.4f;
        };
        UIEventListener.Get(modelNode.gameObject).onPress = (GameObject go, bool down) =>
        {
            if (!down)
            {
                // Releasing the press stops the spin.
                y = 0;
            }
        };

        FirstCharge();
    }

    void FixedUpdate()
    {
        if (model)
        {
            // Rotation runs per physics step, so its speed follows the fixed timestep rather than
            // frame rate.
            model.transform.Rotate(0, y, 0, Space.Self);
        }
    }

    void OnDestroy()
    {
        // Undoes the subscription made in OnInit.
        CSystemEventManager.RemoveListener(ESystemEventType.EN_First_Recharge_Update, RwdState);
        DetachModel();
    }

    protected override void OnClose()
    {
        // The model is destroyed on close and respawned by AttachModel on the next open.
        DetachModel();
    }

    /// <summary>
    /// Fills an HTML-like template with the name centered on top and the config text for desID
    /// below it.
    /// </summary>
    string GetInfo(string name, int desID)
    {
        string s = string.Empty;
        string desc = @"<p align=center><font face=Arial size=30 >{0}</p>
                        <br>
                        <p align=left><font size=24><font color=white>{1}</font></font></p>";
        s = string.Format(desc, name, Config.instance.GetTextById(desID));
        return s;
    }

    void FirstCharge()
    {
        state = transform.FindChild("State/state").GetComponent<UISprite>();
        Transform rwdContainer = transform.FindChild("Top/Grid");
        rechargeCfg = Config.instance.GetTable(Config.Table.Recharge);
        if (rechargeCfg == null)
        {
            Main.LogError("read Config : Recharge fail!");
            return;
        }

        // Row key 1 supplies the reward goods. The container gets one child per ID, each named by
        // its index and holding the GoodsIconItem that UpdateRwds fills.
        int[] ids = rechargeCfg[1].GetProperty<int[]>(PID.GoodsID);

        if (ids != null)
        {
            Utils.CopyFixNumChild(rwdContainer, ids.Length);
            rwds = new GoodsIconItem[ids.Length];
            for (int i = 0; i < ids.Length; i++)
            {
                Transform rwd = rwdContainer.GetChild(i);
                rwd.name = i.ToString();
                rwds[i] = rwd.GetComponent<GoodsIconItem>();
            }
            // Re-lays out the grid after its child count was set.
            rwdContainer.GetComponent<UIGrid>().Reposition();
        }

    }



    protected override void OnOpen(params object[] args)
    {
        // Icons are filled first. RwdState returns without changes unless the window is active in
        // the hierarchy.
        UpdateRwds();
        RwdState();
        AttachModel();
    }

    void DetachModel()
    {
        if (model != null)
        {
            Destroy(model.gameObject);
            model = null;
        }
    }

    void AttachModel()
    {
        if (modelNode != null)
        {
            // Keeps an existing model instead of spawning a second one.
            if (this.model != null)
                return;
            Model.Spawn(ModelID, modelNode, GamePoolType.Temp, (Model model) =>
            {
                // When the spawn callback runs, any model already held is destroyed, so only the
                // newest one stays.
                if (this.model != null)
                {
                    Destroy(this.model.gameObject);
                    this.model = null;
                }
                this.model = model;
                model.SetLayer(Utils.LayerUI);
            });

        }
    }

    void UpdateRwds()
    {
        int[] ids = rechargeCfg[1].GetProperty<int[]>(PID.GoodsID);
        int[] nums = rechargeCfg[1].GetProperty<int[]>(PID.Number);
        // Clearing first keeps repeated opens from stacking old entries. ids and nums are read as
        // pairs by index, and the loop covers the slots created in FirstCharge.
        reward.Clear();
        rewardCount.Clear();
        reward.AddRange(ids);
        rewardCount.AddRange(nums);
        for (int i = 0; i < rwds.Length; i++)
        {
            SetIcons(rwds[i], ids[i], nums[i]);
        }
    }

    void SetIcons(GoodsIconItem Item, int goodsID, int count)
    {
        Item.Open(this);
        string icon = null;
        string quality = null;
        var goods = MonoSingleton<BagDataManager>.instance.Create<BagGoods>(goodsID);
        icon = goods.icon;
        quality = BagGoods.GetIconOfQualityType(goods.qualityType);

        // Shows the count after a multiplication sign; for example, 5 becomes ×5.
        Item.Num = string.Format("×{0}", count);
        Item.Icon = icon;
        Item.Quality = quality;

        // Pieces and souls get an overlay sprite. Other goods clear it, so a reused slot shows
        // none.
        if (goods.goodsType == BagGoodsType.Piece)
        {
            Item.Piece = "ui_common_piece";
        }
        else if (goods.goodsType == BagGoodsType.Soul)
        {
            Item.Piece = "ui_common_soul";
        }
        else
        {
            Item.Piece = string.Empty;
        }
        // A lambda is passed so goods.GetInfo runs only when UIDetail calls it.
        UIDetail.AddListener(Item.gameObject, () => goods.GetInfo());



    }

    void RwdState(object o = null)
    {
        // Update events arriving while the window is hidden are ignored; OnOpen calls this again
        // when the window is shown.
        if (!gameObject.activeInHierarchy)
            return;
        // The claim button is hidden first and is shown again only in the claimable branch.
        NGUITools.SetActive(btnReward, false);
        // Without recharge data the state sprite is hidden. Otherwise FirstFetch shows the lingqu
        // sprite. Failing that, a positive pay_diamond shows kelingqu2 and enables the claim
        // button, and with neither the sprite is hidden.
        if (!MonoSingleton<ActDataManager>.instance.GetRechargeData)
        {
            state.enabled = false;
            return;
        }

        if (MonoSingleton<ActDataManager>.instance.FirstFetch)
        {
            state.enabled = true;
            state.spriteName = "lingqu";
        }
        else if (MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.pay_diamond > 0)
        {
            state.enabled = true;
            state.spriteName = "kelingqu2";
            NGUITools.SetActive(btnReward, true);
        }
        else
        {
            state.enabled = false;
        }
    }
}
