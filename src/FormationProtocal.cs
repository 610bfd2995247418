/*
 * Lists the bag equipment that can be put into one equipment slot and sends the chosen item to the
 * server. The window is opened with a DressEquip argument that gives the slot's equipment type and
 * the item already worn. UpdatePage filters the equip bag down to that type, leaves out the worn
 * item, and fills a UIPage with the rest. Each item's button sends a dress request with a slot
 * position built from the selected formation member and the type. When the DressEquip system event
 * arrives while the window is showing, the guide moves on and the window closes.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;


/// <summary>
/// Argument passed as args[0] to UIDress.OnOpen: type picks which bag equipment is listed, and
/// onlyID marks the worn item to leave out.
/// </summary>
public class DressEquip
{
    public EquipType type = EquipType.Weapon;
    public long onlyID = 0;
}

public class UIDress : UIWin
{
    private UILabel tips = null;
    private UILabel count = null;       // 分页显示
    private UIPage page = null;
    private DressEquip dressEquip = null;

    List<BagGoods> equipList = new List<BagGoods>();

    protected override void OnInit()
    {
        base.OnInit();
        InitItem();
        InitPage();
        OnPlayOpenAnimEnd = () =>
        {
            MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.ClickButton);
        };

        // Registered once here and removed in OnDestroy, so the handler never runs on a destroyed
        // window.
        CSystemEventManager.AddListener(ESystemEventType.DressEquip, OnDressEquip);
    }

    private void OnDressEquip(object o)
    {
        // Only reacts while the window is shown, so a dress made from elsewhere does not advance
        // the guide or close a hidden window.
        if (gameObject.activeInHierarchy)
        {
            MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.End);
            UIManager.Instance().CloseWindow(WinID.UIDress);
        }
    }

    private void OnDestroy()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.DressEquip, OnDressEquip);
    }

    private void InitItem()
    {
        // 关闭界面
        GameObject go_Close = transform.FindChild("Close").gameObject;
        UIEventListener.Get(go_Close).onClick = (go) =>
        {
            UIManager.Instance().CloseWindow(this);
        };

        tips = transform.FindChild("Tips").GetComponent<UILabel>();
        count = transform.FindChild("Count").GetComponent<UILabel>();
    }

    // 初始化Page
    private void InitPage()
    {
        page = GetComponentInChildren<UIPage>();
        page.Init();
        page.OnItemLoad = OnItemLoad;
    }

    // 打开页面 注入
    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        // Without a DressEquip argument the page is not refreshed and keeps whatever list it last
        // showed.
        if (null == args || args.Length < 1)
            return;

        dressEquip = args[0] as DressEquip;
        if (null == dressEquip)
            return;

        UpdatePage();
    }

    // 更新Page
    private void UpdatePage()
    {
        equipList.Clear();

        page.Open(this);
        List<BagGoods> bagList = MonoSingleton<BagDataManager>.instance.GetBagGoods(BagGoodsType.Equip);
        bool equipped = false;
        // Each equip-type bag entry is cast to Equip here, so an entry of another class would
        // throw InvalidCastException.
        foreach (Equip equip in bagList)
        {
            // Only the first match is skipped. For example, if the worn item has onlyID 5, that
            // entry is dropped once and every other item of the same type is kept.
            if (!equipped && equip.onlyID == dressEquip.onlyID)
            {
                equipped = true;
                continue;
            }

            if (dressEquip.type == equip.type)
            {
                equipList.Add(equip);
            }
        }

        page.SetData(equipList);
        // The divisor is the whole equip bag, not the filtered list. With 3 matching items out of
        // 10 equips the label reads "text:3/10".
        count.text = string.Format("{0}:{1}/{2}", Config.Instance.GetTextById(22002), equipList.Count, bagList.Count);
        if (equipList.Count > 0)
        {
            tips.text = string.Empty;
        }
        else
        {
            tips.text = Config.instance.GetTextById(29401);
        }

    }

    // 加载Item回调
    private void OnItemLoad(Transform item, System.Object data)
    {
        BagItem cItem = item.GetComponent<BagItem>();
        Equip rEquip = data as Equip;
        LoadItem(rEquip, cItem);
        cItem.onPress = OnItemPress;
    }

    // 加载Item具体信息
    private void LoadItem(Equip equip, BagItem cItem)
    {
        if (equip == null || cItem == null)
            return;

        cItem.Open(this, 0, equip);
        cItem.Icon = equip.icon;
        cItem.Quality = BagGoods.GetIconOfQualityType(equip.qualityType);
        cItem.Name = BagGoods.GetColorTextOfQualityType(equip.qualityType) + equip.name;
        cItem.Level = string.Format("Lv.{0}", equip.lev);
        cItem.Count = equip.GetAttributeInfo();
        cItem.Desc = equip.GetFormationUnitDesc();

        UIEventListener.Get(cItem.GetButton()).onClick = (go) =>
        {
            if (!Utils.CheckCDWithGray(go))
                return;
            // Each member has three slots, so a selected member of 2 and a type whose value is 1
            // give position 2*3+1 = 7.
            int pos = MonoSingleton<FormationDataManager>.Instance().SelectMember * 3 + (int)dressEquip.type;
            Equip.SendDressToServer(equip.onlyID, pos);
        };
    }


    // Item点击事件，重写方法
    private void OnItemPress(GameObject go, int ID, System.Object data)
    {
        // 不做任何处理，防止打开ItemTips
    }
}
