/*
 * Shows one equip and its gem sockets, and turns each socket's value into the actions allowed on
 * it: a locked socket does nothing, a closed socket can be opened for diamonds, an empty socket
 * leads to gem selection, and a filled one offers combine and remove. OnOpen takes the mode and
 * the equip from args, then UpdateEquip and UpdateGems redraw everything. The same pair runs again
 * from UpdateData whenever the UpdateEquip system event fires while the window is visible, so the
 * view follows any change announced through that event.
 */
using UnityEngine;

public class UIEquipInsert : UIWin
{
    /// <summary>
    /// Number of socket widgets; the prefab children Gems/Grid/0 to 2 and the type array in
    /// CanInsert are sized by it.
    /// </summary>
    private const int Num = 3;

    GoodsIconItem[] gemsInfo = new GoodsIconItem[Num];
    GoodsIconItem equipInfo;
    Transform tips;
    /// <summary>
    /// Taken from args[1]; null when args[1] is not an Equip, which shows the add placeholder and
    /// blanks every socket.
    /// </summary>
    Equip equip;
    /// <summary>
    /// Mode from args[0]; only Select lets the equip icon open UIEquipSelect.
    /// </summary>
    UIEquipInsertType type;

    protected override void OnInit()
    {
        base.OnInit();
        // Subscribed once per instance and removed in OnDestroy, so the listener lives as long as
        // the window object, not just while it is open.
        CSystemEventManager.AddListener(ESystemEventType.UpdateEquip, UpdateData);
        InitItem();
        // When the open animation finishes, the tutorial guide is told the icon-click step can
        // proceed.
        OnPlayOpenAnimEnd = () =>
        {
            MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.ClickIcon);
        };
    }

    private void OnDestroy()
    {
        // Unity calls OnDestroy when the object is destroyed; without this removal the event
        // system would keep calling UpdateData on a destroyed window.
        CSystemEventManager.RemoveListener(ESystemEventType.UpdateEquip, UpdateData);
    }

    void InitItem()
    {
        // Widgets are cached by child path, so the prefab needs Equip, Gems/Grid/0 to 2, Tips and
        // BtnClose; a missing child makes the following call throw.
        equipInfo = transform.FindChild("Equip").GetComponent<GoodsIconItem>();
        equipInfo.Init();
        for (int i = 0; i < Num; i++)
        {
            gemsInfo[i] = transform.FindChild(string.Format("Gems/Grid/{0}", i)).GetComponent<GoodsIconItem>();
            gemsInfo[i].Init();
        }
        tips = transform.FindChild("Tips");
        GameObject btnClose = transform.FindChild("BtnClose").gameObject;
        UIEventListener.Get(btnClose).onClick = (go) =>
            {
                UIManager.Instance().CloseWindow(this);
            };
    }

    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        // With fewer than two args nothing is redrawn, and the previous mode, equip and widgets
        // stay as they were.
        if (args == null || args.Length < 2)
        {
            return;
        }
        // args[0] must be a UIEquipInsertType or the cast throws; args[1] becomes null if it is
        // not an Equip.
        type = (UIEquipInsertType)args[0];
        equip = args[1] as Equip;

        UpdateEquip();
        UpdateGems();
    }

    void UpdateEquip()
    {
        equipInfo.Open(this);
        if (equip != null)
        {
            // The Tips hint is shown only when there is no equip, next to the add placeholder
            // icon.
            tips.gameObject.SetActive(false);
            equipInfo.Icon = equip.icon;
            equipInfo.Quality = BagGoods.GetIconOfQualityType(equip.qualityType);
            equipInfo.Name = equip.name;
            equipInfo.Num = equip.GetAttributeInfo();
            equipInfo.Des = equip.GetFormationUnitDesc();
        }
        else
        {
            tips.gameObject.SetActive(true);
            equipInfo.Icon = "icon_gem_add";
            equipInfo.Quality = string.Empty;
            equipInfo.Name = string.Empty;
            equipInfo.Num = string.Empty;
            equipInfo.Des = string.Empty;
        }

        // Only in Select mode (as the strengthen window) can the equip icon be tapped to choose
        // another item; other modes clear the handler so a stale one from an earlier open cannot fire.
        if (type == UIEquipInsertType.Select)
        {
            UIEventListener.Get(equipInfo.gameObject).onClick = (go) =>
            {
                UIManager.Instance().OpenWindow(WinID.UIEquipSelect, (obj) =>
                {
                    if (obj != null)
                    {
                        // The selection is written back into the args array this window was opened
                        // with; OnOpen reads it when this window comes back as UIEquipSelect closes.
                        args[1] = obj;
                    }
                }, UIEquipSelectType.FromInsert, equip);
            };
        }
        else
        {
            UIEventListener.Get(equipInfo.gameObject).onClick = null;
        }
    }

    void UpdateGems()
    {
        // Each socket value is either a GemStatus code or, in the last branch, a gem id that the
        // bag manager turns into a Gem; every branch resets all fields and handlers so nothing
        // from the socket's previous state carries over.
        if (equip != null)
        {
            // Loops over the equip's own socket array rather than Num.
            for (int i = 0; i < equip.Gems.Length; i++)
            {
                gemsInfo[i].Open(this);
                if (equip.Gems[i] == (int)GemStatus.Lock)
                {
                    // Locked socket: lock icon only, no buttons and no tap action.
                    gemsInfo[i].Icon = "icon_gem_suo";
                    gemsInfo[i].Piece = string.Empty;
                    gemsInfo[i].Quality = string.Empty;
                    gemsInfo[i].Name = string.Empty;
                    gemsInfo[i].Des = string.Empty;
                    gemsInfo[i].Mark = false;
                    gemsInfo[i].BtnL.SetActive(false);
                    gemsInfo[i].BtnR.SetActive(false);
                    UIEventListener.Get(gemsInfo[i].gameObject).onClick = null;
                }
                else if (equip.Gems[i] == (int)GemStatus.Disable)
                {
                    // Closed socket that can be opened for diamonds; Piece shows the diamond
                    // sprite and Des shows the price.
                    gemsInfo[i].Icon = string.Empty;
                    gemsInfo[i].Piece = "zhuanshi";
                    gemsInfo[i].Quality = string.Empty;
                    gemsInfo[i].Name = string.Empty;
                    // Price by slot: slot 0 costs 50, slot 1 costs 150, slot 2 costs 300.
                    int price = i == 0 ? 50 : 150 * i;
                    gemsInfo[i].Des = price.ToString();
                    gemsInfo[i].Mark = false;
                    gemsInfo[i].BtnL.SetActive(false);
                    gemsInfo[i].BtnR.SetActive(false);
                    // pos copies i so each tap handler keeps its own slot index instead of the
                    // shared loop variable's final value.
                    int pos = i;
                    UIEventListener.Get(gemsInfo[i].gameObject).onClick = (go) =>
                    {
                        MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.End);
                        // Sockets open in order: for slot 1 or 2 the previous socket's value must
                        // not be below GemStatus.Empty, otherwise tip 37043 is shown and nothing
                        // is sent.
                        if (pos > 0)
                        {
                            if (equip.Gems[pos - 1] < (int)GemStatus.Empty)
                            {
                                UITipManager.Instance().ShowTip(37043);
                                return;
                            }
                        }
                        // Price is checked against the player's diamonds before asking; having
                        // exactly the price is enough.
                        if (price > MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.diamond)
                        {
                            UITipManager.Instance().ShowTip(37041);
                            return;
                        }
                        // Tip 37088 asks for confirmation with the price as its argument; only a
                        // yes sends the open request, which carries the equip id but no slot
                        // index.
                        UITipManager.Instance().ShowTip(37088, (sure) =>
                        {
                            if (sure)
                            {
                                Equip.SendOpenToServer(equip.onlyID);
                            }
                        }, null, null, null, 3f, price);
                    };
                }
                else if (equip.Gems[i] == (int)GemStatus.Empty)
                {
                    // Empty socket: marked, with both buttons shown but disabled since there is
                    // nothing to combine or remove; a tap goes to gem selection once CanInsert
                    // passes.
                    gemsInfo[i].Icon = string.Empty;
                    gemsInfo[i].Piece = string.Empty;
                    gemsInfo[i].Quality = string.Empty;
                    gemsInfo[i].Name = string.Empty;
                    gemsInfo[i].Des = string.Empty;
                    gemsInfo[i].Mark = true;
                    gemsInfo[i].BtnL.SetActive(true);
                    gemsInfo[i].BtnR.SetActive(true);
                    Utils.SetButtonEanble(gemsInfo[i].BtnL, false);
                    Utils.SetButtonEanble(gemsInfo[i].BtnR, false);
                    int pos = i;
                    UIEventListener.Get(gemsInfo[i].gameObject).onClick = (go) =>
                    {
                        if (CanInsert() == false)
                        {
                            return;
                        }
                        // UIGemSelect gets the equip and this slot index; a non-null result is
                        // stored into the inherited args, as with the equip choice in UpdateEquip.
                        UIManager.Instance().OpenWindow(WinID.UIGemSelect, (obj) =>
                        {
                            if (obj != null)
                            {
                                args[1] = obj;
                            }
                        }, equip, pos);
                    };
                }
                else
                {
                    // Any other value is a gem id; if it does not create a Gem the socket is
                    // skipped and keeps whatever it showed before.
                    Gem gem = MonoSingleton<BagDataManager>.instance.Create<BagGoods>(equip.Gems[i]) as Gem;
                    if (gem == null)
                    {
                        continue;
                    }
                    gemsInfo[i].Icon = gem.icon;
                    gemsInfo[i].Piece = string.Empty;
                    gemsInfo[i].Quality = string.Empty;
                    gemsInfo[i].Name = BagGoods.GetColorTextOfQualityType(gem.qualityType) + gem.name;
                    gemsInfo[i].Des = string.Empty;
                    gemsInfo[i].Mark = false;
                    gemsInfo[i].BtnL.SetActive(true);
                    gemsInfo[i].BtnR.SetActive(true);
                    // Combine (left) is enabled only below Red quality; remove (right) is always
                    // enabled.
                    Utils.SetButtonEanble(gemsInfo[i].BtnL, gem.qualityType < QualityType.Red);
                    Utils.SetButtonEanble(gemsInfo[i].BtnR, true);
                    int pos = i;
                    UIEventListener.Get(gemsInfo[i].BtnL).onClick = (go) =>
                    {
                        UIManager.Instance().OpenWindow(WinID.UIGemCombine, null, gem, equip, pos);
                    };
                    UIEventListener.Get(gemsInfo[i].BtnR).onClick = (go) =>
                    {
                        // Removal is refused with tip 37046 when Gem.CheckFull reports full,
                        // before any request is sent.
                        if (Gem.CheckFull())
                        {
                            UITipManager.Instance().ShowTip(37046);
                            return;
                        }
                        Equip.SendRemoveToServer(equip.onlyID, pos);
                    };
                    // A filled socket acts only through its two buttons, so the tile tap is
                    // cleared.
                    UIEventListener.Get(gemsInfo[i].gameObject).onClick = null;
                }
            }
        }
        else
        {
            // No equip: all Num sockets are blanked and made inert.
            foreach (var item in gemsInfo)
            {
                item.Open(this);
                item.Icon = string.Empty;
                item.Piece = string.Empty;
                item.Quality = string.Empty;
                item.Name = string.Empty;
                item.Des = string.Empty;
                item.Mark = false;
                item.BtnL.SetActive(false);
                item.BtnR.SetActive(false);
                UIEventListener.Get(item.gameObject).onClick = null;
            }
        }
    }

    /// <summary>
    /// Returns true when the bag holds at least one gem whose type is not already in this equip;
    /// shows tip 37047 for an empty gem bag and 37048 when every bag gem's type is taken. Example:
    /// sockets hold a type A gem and two non-positive values; a bag with two type A gems gives
    /// count 0 and tip 37048, and adding one type B gem gives count 1 and true.
    /// </summary>
    bool CanInsert()
    {
        var gems = MonoSingleton<BagDataManager>.instance.GetBagGoods(BagGoodsType.Gem);
        if (gems.Count <= 0)
        {
            UITipManager.Instance().ShowTip(37047);
            return false;
        }
        // Types already in the equip; slots without a positive gem id get GemType.Max as a filler
        // value.
        var check = new GemType[Num];
        for (int i = 0; i < equip.Gems.Length; i++)
        {
            if (equip.Gems[i] > 0)
            {
                check[i] = Gem.GetGemType(equip.Gems[i]);
            }
            else
            {
                check[i] = GemType.Max;
            }
        }

        var count = 0;
        foreach (Gem gem in gems)
        {
            var re = false;
            foreach (GemType error in check)
            {
                if (gem.type == error)
                {
                    re = true;
                    break;
                }
            }
            if (!re)
            {
                count++;
            }
        }
        if (count <= 0)
        {
            UITipManager.Instance().ShowTip(37048);
            return false;
        }
        return true;
    }

    private void UpdateData(object obj)
    {
        // Skips the redraw while the window is hidden; OnOpen redraws anyway when the window is
        // shown again.
        if (gameObject.activeInHierarchy)
        {
            UpdateEquip();
            UpdateGems();
        }
    }

    protected override void OnClose()
    {
        base.OnClose();
    }
}
