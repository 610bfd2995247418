/*
 * Lists bag equipment in a paged list so another window can pick one; picking an entry closes this
 * window and hands the equip to CloseWindow. OnOpen reads the caller type and current equip,
 * UpdatePage filters the bag equips into equipList and gives it to the page, and the page calls
 * OnItemLoad for each shown entry, which fills it through LoadItem.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIEquipSelect : UIWin
{
    /// <summary>
    /// Filtered list handed to the page; cleared and rebuilt on each open.
    /// </summary>
    List<BagGoods> equipList = new List<BagGoods>();

    UILabel tips;
    UILabel count;
    UIPage page;
    UIEquipSelectType type;
    Equip curEquip;

    protected override void OnInit()
    {
        base.OnInit();
        InitItem();
        InitPage();
        OnPlayOpenAnimEnd = () =>
        {
            MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.ClickButton);
        };
    }

    void InitItem()
    {
        GameObject btnClose = transform.FindChild("Close").gameObject;
        UIEventListener.Get(btnClose).onClick = (go) =>
            {
                UIManager.Instance().CloseWindow(this);
            };
        tips = transform.FindChild("Tips").GetComponent<UILabel>();
        count = transform.FindChild("Count").GetComponent<UILabel>();
    }
    void InitPage()
    {
        page = transform.GetComponentInChildren<UIPage>();
        page.Init();
        page.OnItemLoad = OnItemLoad;
    }

    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        if (args == null || args.Length < 2)
        {
            return;
        }
        type = (UIEquipSelectType)args[0];
        curEquip = args[1] as Equip;
        UpdatePage();
    }

    void UpdatePage()
    {
        equipList.Clear();
        page.Open(this);
        var data = MonoSingleton<BagDataManager>.instance.GetBagGoods(BagGoodsType.Equip);

        switch (type)
        {
            case UIEquipSelectType.FromStength:
                equipList.AddRange(data);
                if (equipList.Count > 0)
                {
                    tips.text = string.Empty;
                }
                else
                {
                    tips.text = Config.instance.GetTextById(29401);
                }
                break;
            // For gem insertion, the equip already being edited and any equip of Green quality or
            // lower are left out.
            case UIEquipSelectType.FromInsert:
                foreach (Equip tmp in data)
                {
                    if (tmp == curEquip)
                    {
                        continue;
                    }
                    if (tmp.qualityType <= QualityType.Green)
                    {
                        continue;
                    }
                    equipList.Add(tmp);
                }
                if (equipList.Count > 0)
                {
                    tips.text = string.Empty;
                }
                else
                {
                    tips.text = Config.instance.GetTextById(36981);
                }
                break;
            // Any other type leaves the list empty and the tips text as it was.
            default:
                break;
        }

        page.SetData(equipList);

        // Counter shows shown/total: 10 bag equips with 3 of Green or lower and the current one
        // excluded gives 6/10.
        count.text = string.Format("{0}:{1}/{2}", Config.Instance.GetTextById(22002), equipList.Count, data.Count);
    }

    void OnItemLoad(Transform item, object data)
    {
        BagItem cItem = item.GetComponent<BagItem>();
        // An entry that is not an Equip is left unfilled by LoadItem.
        Equip equip = data as Equip;
        LoadItem(equip, cItem);
        cItem.onPress = OnItemPress;
    }

    void LoadItem(Equip equip, BagItem cItem)
    {
        if (equip == null || cItem == null)
        {
            return;
        }
        cItem.Open(this, 0, equip);
        cItem.Icon = equip.icon;
        cItem.Quality = BagGoods.GetIconOfQualityType(equip.qualityType);
        cItem.Name = BagGoods.GetColorTextOfQualityType(equip.qualityType) + equip.name;
        cItem.Level = string.Format("Lv.{0}", equip.lev);
        cItem.Count = equip.GetAttributeInfo();
        cItem.Desc = equip.GetFormationUnitDesc();
        // The handler is reassigned each time the item widget is filled, so it always closes with
        // the equip currently shown.
        UIEventListener.Get(cItem.GetButton()).onClick = (go) =>
        {
            UIManager.Instance().CloseWindow(this, equip);
        };
    }

    void OnItemPress(GameObject go, int ID, object data)
    {

    }
}
