/*
 * Draws a battle map path along a spline and keeps one spawned node object for each entry in
 * nodeNames, loading each as a prefab whose variant depends on its State. Init must run first: it
 * loads the fallback template, clears and re-sizes listNodes under the "_Nodes" child, and samples
 * the spline into the LineRenderer. CreateNodes and SetState then fill those slots. Walking goes
 * through the FightPath base (GoTo, NextStep, OnReachStep), and pressing a node stores the chosen
 * dungeon in MapScene's static selection and enters it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using HeroEraProto;

/// <summary>
/// With ExecuteInEditMode, Start also runs in the editor; nodes are removed with DestroyImmediate,
/// which works in both edit and play mode.
/// </summary>
[ExecuteInEditMode]
public class BattlePath : FightPath
{
    /// <summary>
    /// Index of the chosen node, written by Begin and PressDunNode.
    /// </summary>
    private int curSelMapIndex;
    private LineRenderer line;
    private BattleNode nodeTDef;
    /// <summary>
    /// Prefab base names, one per node slot; SetState adds "_Lock" or "_Current" to a name
    /// depending on the state.
    /// </summary>
    public List<string> nodeNames;
    private Transform nodesParent;
    /// <summary>
    /// Spline samples stored as boxed Vector3 values, rebuilt each time InitPathRenderer runs.
    /// </summary>
    private ArrayList points = new ArrayList();
    /// <summary>
    /// Holds one slot per nodeNames entry after InitNodes; a slot stays null until SetState fills
    /// it.
    /// </summary>
    private List<BattleNode> listNodes = new List<BattleNode>();
    /// <summary>
    /// Set by Init, so later calls without reenter do nothing.
    /// </summary>
    private bool bInited;
    /// <summary>
    /// Distance along the spline between line samples; with a spline 35 long and a step of 10,
    /// samples fall at 0, 10, 20 and 30.
    /// </summary>
    public float PathStep = 10.0f;
    public float PathWidth = 1.0f;

    /// <summary>
    /// 是否是首次进入场景
    /// </summary>
    private bool isLoadingScene = false;

    public void SetTargets(Component target)
    {
        if (!target)
            return;

        SetTargets(new Component[] { target });

        // debug usage, if it ain't manual from server
        JumpTo(0);
    }

    void InitNodes()
    {
        // ClearNodes destroys the old node objects and empties listNodes, so the early return
        // below leaves no slots at all.
        Transform parent = ClearNodes();
        if (!parent || nodeNames == null || nodeNames.Count == 0)
        {
            return;
        }

        // Slots are sized to match nodeNames, so SetState's bounds checks against both lists
        // agree.
        for (int i = 0; i < nodeNames.Count; i++)
        {
            listNodes.Add(null);
        }
    }

    /// <summary>
    /// Init must run first: before InitNodes the slot list is empty, so every SetState call returns
    /// null. The default Invalid gives each node its _Lock prefab.
    /// </summary>
    public void CreateNodes(State initState = State.Invalid)
    {
        for (int i = 0; i < nodeNames.Count; i++)
        {
            SetState(i, initState);
        }
    }


    public Transform ClearNodes()
    {
        // Reuses an existing "_Nodes" child or creates one with an identity local transform.
        nodesParent = transform.FindChild("_Nodes");
        if (!nodesParent)
        {
            nodesParent = new GameObject("_Nodes").transform;
            nodesParent.parent = transform;
            nodesParent.localPosition = Vector3.zero;
            nodesParent.localScale = Vector3.one;
            nodesParent.localEulerAngles = Vector3.zero;
        }
        else
        {
            // Only objects still referenced by listNodes are destroyed; other children of _Nodes
            // stay.
            foreach (var item in listNodes)
            {
                if (item)
                {
                    DestroyImmediate(item.gameObject);
                }
            }
        }

        listNodes.Clear();

        return nodesParent;
    }

    /// <summary>
    /// Replaces slot i with a freshly instantiated prefab for the state and returns it, or returns
    /// null when i is out of range, the state is Hide, or no object results.
    /// </summary>
    public BattleNode SetState(int i, State state)
    {
        if (i >= listNodes.Count || i >= nodeNames.Count)
        {
            return null;
        }
        BattleNode node = listNodes[i];
        if (node)
        {
            // The old object is destroyed before the state is checked, so Hide just removes the
            // node; its slot keeps the destroyed object, which tests false.
            DestroyImmediate(node.gameObject);
        }

        string nodeName = nodeNames[i];
        string path;
        // Example: nodeNames[2] = "B3" with Conquering loads "ZonePath/B3_Current" and names the
        // copy "Node3"; Conquered or any unlisted value loads "ZonePath/B3".
        switch (state)
        {
            case State.Invalid:
                path = string.Format("{0}_Lock", nodeName);
                break;
            case State.Conquering:
                path = string.Format("{0}_Current", nodeName);
                break;
            case State.Hide:
                return null;
            case State.Conquered:
            default:
                path = nodeName;
                break;
        }
        BattleNode tmp = Resources.Load<BattleNode>(string.Format("ZonePath/{0}", path));
        // Falls back to the ZonePath/B1 template that Init loads; before Init this is null.
        if (!tmp)
        {
            tmp = nodeTDef;
        }

        node = Instantiate(tmp) as BattleNode;
        if (node)
        {
            // World position is set before parenting, and assigning transform.parent keeps the
            // world position, so the node stays on the path point for its index.
            node.transform.position = GetNodePos(i);
            node.transform.parent = nodesParent;
            node.name = string.Format("Node{0}", i+1);
            listNodes[i] = node;
        }

        return node;
    }

    public BattleNode GetNode(int i)
    {
        // Only the upper bound is checked, and a slot can still hold null if SetState has not
        // filled it.
        if (i >= listNodes.Count)
        {
            return null;
        }

        return listNodes[i];
    }

    public void Init(bool reenter = false)
    {
        // Without reenter a second call is ignored; with reenter the nodes are cleared and the
        // line is resampled.
        if (!reenter && bInited)
        {
            return;
        }

        bInited = true;
        nodeTDef = Resources.Load<BattleNode>("ZonePath/B1");

        InitNodes();

        InitPathRenderer();
        // Assigning replaces any earlier OnStep handler; the handler reads the DunID of the node
        // at the reached step, so that slot must be filled.
        OnStep = (step, finish) =>
        {
            int dunID = listNodes[step].DunID;
        };
    }

    void InitPathRenderer()
    {
        if (!line)
        {
            line = GetComponent<LineRenderer>();
        }

        line.SetWidth(PathWidth, PathWidth);

        points.Clear();
        // set path render
        for (float i = 0; i < shape.splines[0].length; i += PathStep)
        {
            points.Add(GetPosDist(i));
        }

        // With fewer than two samples, the LineRenderer keeps whatever vertices it already had.
        if (points.Count >= 2)
        {
            line.SetVertexCount(points.Count);
            for (int i = 0; i < points.Count; i++)
            {
                line.SetPosition(i, (Vector3)points[i]);
            }
        }
    }

    /// <summary>
    /// Selecting and entering the dungeon happens first; then the loading UI is hidden and the
    /// walker advances one step.
    /// </summary>
    public void PressDunNode(BattleNode node)
    {
        curSelMapIndex = node.Index;
        OnPressAreaMapEvent(node.DunID);
        UISceneLoading.Show(false);
        NextStep();
    }

	void Start ()
    {
        // Runs only when Main exists and reports Local; a missing _walker child makes SetTargets
        // return without jumping.
        if (Main.instance && Main.instance.Local)
        {
            Transform srcTarget = transform.FindChild("_walker");
            SetTargets(srcTarget);
        }
	}

    /// <summary>
    /// 走到当前node
    /// </summary>
    /// <param name="index"></param>
    public void Begin(int index)
    {
        // Indices that are negative or past the slot count are ignored.
        if (index >= listNodes.Count || index < 0)
        {
            return;
        }
        curSelMapIndex = index;

        isLoadingScene = true;
        // When already standing on the node, the arrival logic fires directly instead of walking,
        // and the camera is not moved.
        if (Step == curSelMapIndex)
        {
            OnReachStep();
            return;
        }
        GoTo(curSelMapIndex, -1);


        // The camera's parent snaps to the target node while the walker travels there.
        Main.instance.CameraCtrl.transform.parent.position = GetNodePos(index);
    }

    /// <summary>
    /// Shows the prompt that matches the dungeon's state; states without a case do nothing.
    /// </summary>
    public static void DealCanNotComeInScene(DunItem dunItem)
    {
        DunState state = dunItem.state;
        switch (state)
        {
            // 购买体力
            case DunState.EN_CSDS_NO_PVE:
                {
                    // Only TimesIsUP and Yes produce a dialog; other check results show nothing.
                    CheckResult check = ShopDataManager.instance.CheckBuy(5001, 1);
                    if (check == CheckResult.TimesIsUP)
                    {
                        UITipManager.Instance().ShowTip(1105);
                    }
                    else if (check == CheckResult.Yes)
                    {
                        // The second entry of the price list is the amount passed to the tip; the
                        // purchase is sent only if the player confirms.
                        int money = ShopDataManager.instance.GetPrices(5001)[1];
                        UITipManager.Instance().ShowTip(1101, delegate(bool isSure)
                        {
                            if (isSure)
                            {
                                ShopDataManager.Instance().RequstBuyGood(5001, 1);
                            }
                        }, null, null, null, 3.0f, money);
                    }
                }
                break;
            // 精英副本进入次数不足
            case DunState.EN_CSDS_DUN_TIMES:
                {
                    int vipLevel = CPlayerDataManger.instance.leagueBasicInfo.vip_level;

                    // The purchase cap comes from the VIP privilege table at the player's level,
                    // defaulting to 0.
                    int maxBuyTimes = Config.instance.GetColumn<int>(Config.Table.VipPrivileges,
                        vipLevel,
                        PID.FBLimit,
                        0);
                    int boughtTimes = DunData.Instance().FindDunItem(dunItem.zoneID, dunItem.routeIndex, dunItem.dunID).boughtNum;
                    // The price depends on the purchase count: with 2 already bought, the price
                    // for the 3rd purchase is read.
                    int needBuyTimes = boughtTimes + 1;

                    int goodId = Config.instance.GetColumn<int>(Config.Table.Store, 6001,
                        PID.Price,
                        0);
                    int money = (int)Config.instance.GetColumn<int>(Config.Table.Price, goodId,
                        needBuyTimes, PID.Price,
                        0);

                    // At the cap, the tip depends on VIP level: 0, 1 to 5, or above 5.
                    if (boughtTimes >= maxBuyTimes)
                    {
                        if (vipLevel == 0)
                        {
                            UITipManager.Instance().ShowTip(37109);
                        }
                        else if (vipLevel >= 1 && vipLevel <= 5)
                        {
                            UITipManager.Instance().ShowTip(37110);
                        }
                        else
                        {
                            UITipManager.Instance().ShowTip(37111);
                        }
                    }
                    else
                    {
                        UITipManager.Instance().ShowTip(15003, delegate(bool isSure)
                        {
                            if (isSure)
                            {
                                // After the server accepts the purchase, an open
                                // UIBattleStartConfirm window refreshes its display.
                                DunData.Instance().SendShopEliteTimesToServer(dunItem.zoneID, dunItem.routeID, dunItem.dunID, delegate()
                                {
                                    if (UIManager.Instance().IsOpen(WinID.UIBattleStartConfirm))
                                    {
                                        (UIManager.GetUI(WinID.UIBattleStartConfirm) as UIBattleStartConfirm).UpdateDisplay();
                                    }
                                });
                            }
                        }, null, null, null, 3.0f, money);
                    }
                }
                break;
            // 美女已满
            case DunState.EN_CSDS_HERO_FULL:
                {
                    CheckResult check = ShopDataManager.instance.CheckBuy(2001, 1);
                    if (check == CheckResult.TimesIsUP)
                    {
                        UITipManager.Instance().ShowTip(12003, delegate(bool isSure)
                        {
                            if (isSure)
                            {
                                // Confirming leaves the map and opens the league, main and team
                                // windows in that order.
                                MapScene.Close();
                                UIManager.Instance().OpenWindow(WinID.UILeague);
                                UIManager.Instance().OpenWindow(WinID.UIMain);
                                UIManager.Instance().OpenWindow(WinID.UITeam);
                            }
                        });
                    }
                    else if (check == CheckResult.Yes)
                    {
                        // The dialog takes two callbacks: the first buys one of good 2001, and the
                        // second leaves the map for the same windows as the branch above.
                        UITipManager.Instance().ShowCustomizeDialog(37112,
                            Config.instance.GetTextById(30502), Config.instance.GetTextById(13147),
                            null, delegate()
                        {
                            ShopDataManager.instance.RequstBuyGood(2001, 1);
                        }, delegate()
                        {
                            MapScene.Close();
                            UIManager.Instance().OpenWindow(WinID.UILeague);
                            UIManager.Instance().OpenWindow(WinID.UIMain);
                            UIManager.Instance().OpenWindow(WinID.UITeam);
                        });
                    }
                }
                break;
            // 副本未开启
            case DunState.EN_CSDS_NO_OPEN:
                {
                    UITipManager.Instance().ShowTip(15012);
                }
                break;
            // 装备已满
            case DunState.EN_CSDS_EQUIP_FULL:
                {
                    UITipManager.Instance().ShowTip(16001);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Copies the dungeon's route and zone into MapScene's static selection; an unknown id logs an
    /// error and leaves the previous selection in place.
    /// </summary>
    private void SetSelectDunData(int dunID)
    {
        DunItem dunItem;
        if (!DunData.instance.dictDunID2Data.TryGetValue(dunID, out dunItem))
        {
            Debug.LogError("Can't find dunID");
            return;
        }

        MapScene.selDunID = dunID;
        MapScene.selRouteID = dunItem.routeID;
        MapScene.selZoneID = dunItem.zoneID;
        MapScene.selRouteIndex = dunItem.routeIndex;
    }

    /// <summary>
    /// 地图上选择难度
    /// </summary>
    /// <param name="dunID"></param>
    private void OnPressAreaMapEvent(int dunID)
    {
        SetSelectDunData(dunID);

        // EnterDun runs even if the lookup failed, using whatever selection MapScene already held.
        MapScene.CurrentScene.EnterDun();
    }

    protected override  void OnReachStep()
    {
        base.OnReachStep();
        // The loading UI is shown only when a current scene exists, after the base arrival
        // handling.
        if (SceneManager.instance.Current)
            UISceneLoading.Show(true);
    }

    public enum State
    {
        /// <summary>
        /// Hide is the first value and therefore the default of State; SetState spawns nothing for
        /// it.
        /// </summary>
        Hide,
        Invalid,
        Conquering,
        Conquered,
        // The names MapScene uses: a reachable node still to take, and a node already passed.
        Valid = Conquering,
        Passed = Conquered,
    }
}
