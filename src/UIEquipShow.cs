/*
 * Detail view for one equip: icon, level, attributes, description and the gems it holds, with
 * buttons to strengthen, change, or insert gems. Each action closes this window first and then
 * opens the matching window with this equip. Unlike the insert and strengthen windows, this one
 * expects the equip in args[0] and the mode in args[1].
 */
using UnityEngine;

public class UIEquipShow : UIWin
{
    private const int Num = 3;

    GameObject btnInsert;
    GameObject btnChange;
    GoodsIconItem[] gemsInfo = new GoodsIconItem[Num];
    GoodsIconItem equipInfo;
    UILabel level;
    UILabel attribute;
    UILabel info;
    Equip equip;
    UIEquipShowType type;

    protected override void OnInit()
    {
        base.OnInit();
        InitItem();
        InitGems();
        OnPlayOpenAnimEnd = () =>
        {
            MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.ClickButton);
        };
    }

    void InitItem()
    {
        Transform equipRoot = transform.FindChild("Equip");
        equipInfo = equipRoot.FindChild("Item").GetComponent<GoodsIconItem>();
        equipInfo.Init();

        level = equipRoot.FindChild("Lev").GetComponent<UILabel>();
        attribute = equipRoot.FindChild("Attribute").GetComponent<UILabel>();
        GameObject btnClose = transform.FindChild("BtnClose").gameObject;
        GameObject btnStreng = transform.FindChild("BtnStreng").gameObject;
        btnChange = transform.FindChild("BtnChange").gameObject;
        btnInsert = transform.FindChild("BtnInsert").gameObject;

        UIEventListener.Get(btnClose).onClick = (go) =>
        {
            UIManager.Instance().CloseWindow(this);
        };
        UIEventListener.Get(btnStreng).onClick = (go) =>
        {
            UIManager.Instance().CloseWindow(this);
            // Opens the strengthen window in Select mode, so the equip can be swapped there.
            UIManager.Instance().OpenWindow(WinID.UIEquipStength, null, UIEquipStengthType.Select, equip);
        };
        UIEventListener.Get(btnChange).onClick = (go) =>
        {
            // UIDress receives only the equip's type and unique id, wrapped in a DressEquip.
            DressEquip target = new DressEquip();
            target.type = equip.type;
            target.onlyID = equip.onlyID;
            UIManager.Instance().CloseWindow(this);
            UIManager.Instance().OpenWindow(WinID.UIDress, null, target);
        };
        UIEventListener.Get(btnInsert).onClick = (go) =>
        {
            // The required league level comes from the SystemLev table row for SystemEquipInSer,
            // defaulting to 0; below it, tip 11103 shows that level and the window stays open.
            int condition = Config.instance.GetColumn<int>(Config.Table.SystemLev, (int)SystemLevel.SystemEquipInSer, PID.Level, 0);
            if (MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.league_level < condition)
            {
                UITipManager.Instance().ShowTip(11103, null, null, null, null, 3f, condition);
                return;
            }
            UIManager.Instance().CloseWindow(this);
            // NoSelect mode keeps the insert window's equip icon inert.
            UIManager.Instance().OpenWindow(WinID.UIEquipInsert, null, UIEquipInsertType.NoSelect, equip);
        };
    }
    void InitGems()
    {
        Transform gems = transform.FindChild("Gems");
        for (int i = 0; i < 3; i++)
        {
            Transform gem = gems.FindChild(i.ToString());
            gemsInfo[i] = gem.GetComponent<GoodsIconItem>();
            gemsInfo[i].Init();
        }
    }
    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        if (args == null || args.Length < 2)
        {
            return;
        }
        equip = args[0] as Equip;
        type = (UIEquipShowType)args[1];
        // A non-Equip args[0] leaves every widget from the previous open untouched.
        if (equip == null)
        {
            return;
        }
        ShowButtons();
        UpdateEquip();
        UpdateGems();
        // Gem insertion is offered only for Blue quality or higher.
        if (equip.qualityType >= QualityType.Blue)
        {
            Utils.SetButtonEanble(btnInsert, true);
        }
        else
        {
            Utils.SetButtonEanble(btnInsert, false);
        }
    }

    void ShowButtons()
    {
        // FromEquip hides the change button and FromDressEquip shows it; any other type keeps its
        // last state.
        switch (type)
        {
            case UIEquipShowType.FromEquip:
                btnChange.SetActive(false);
                break;
            case UIEquipShowType.FromDressEquip:
                btnChange.SetActive(true);
                break;
            default:
                break;
        }
    }

    void UpdateEquip()
    {
        equipInfo.Open(this);
        equipInfo.Icon = equip.icon;
        equipInfo.Quality = BagGoods.GetIconOfQualityType(equip.qualityType);
        equipInfo.Name = equip.name;
        equipInfo.Des = Config.instance.GetTextById(equip.desID);
        level.text = string.Format("Lv: {0}", equip.lev);
        attribute.text = equip.GetAttributeInfo();
    }

    void UpdateGems()
    {
        // Reads the first Num socket values; a positive value is a gem id, anything else hides the
        // slot. When a gem id does not create a Gem, the slot keeps its previous visibility and
        // content.
        int[] gems = equip.Gems;
        for (int i = 0; i < Num; i++)
        {
            if (gems[i] > 0)
            {
                Gem gem = MonoSingleton<BagDataManager>.instance.Create<BagGoods>(gems[i]) as Gem;
                if (gem == null)
                {
                    continue;
                }
                gemsInfo[i].gameObject.SetActive(true);
                gemsInfo[i].Open(this);
                gemsInfo[i].Icon = gem.icon;
                gemsInfo[i].Quality = BagGoods.GetIconOfQualityType(gem.qualityType);
                gemsInfo[i].Name = gem.name;
                gemsInfo[i].Des = gem.GetAttributeInfo();
            }
            else
            {
                gemsInfo[i].gameObject.SetActive(false);
            }
        }
    }

    protected override void OnClose()
    {
        base.OnClose();
    }
}
