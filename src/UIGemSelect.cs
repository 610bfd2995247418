/*
 * Lists the bag gems that can go into one socket of an equip and sends an insert request when one
 * is clicked. Gems whose type matches any gem already in the equip are excluded. OnOpen needs the
 * equip and the socket position. UpdatePage filters the gems into the page, whose OnItemLoad
 * callback draws each entry. When the EquipInsert event fires while the window is active, it
 * reloads the equip and closes, passing the refreshed equip to CloseWindow.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UIGemSelect : UIWin
{
    UILabel tips, count;
    UIPage page;

    Equip curEquip;
    int pos;
    List<BagGoods> gemList = new List<BagGoods>();

    protected override void OnInit()
    {
        base.OnInit();
        InitItem();
        InitPage();

        CSystemEventManager.AddListener(ESystemEventType.EquipInsert, InsertCallBack);
    }

    void OnDestroy()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.EquipInsert, InsertCallBack);
    }

    void InitItem()
    {
        var btnClose = transform.FindChild("BtnClose").gameObject;
        UIEventListener.Get(btnClose).onClick = (GameObject go) =>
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

    protected override void OnOpen(params object[] args)
    {
        base.OnOpen(args);

        if (args == null || args.Length < 2) return;

        curEquip = args[0] as Equip;
        pos = (int)args[1];
        UpdatePage();
    }

    void UpdatePage()
    {
        gemList.Clear();
        page.Open(this);

        var equipedGemType = new GemType[3];
        for (int i = 0; i < curEquip.Gems.Length; i++)
        {
            // Sockets holding an ID above 0 contribute their gem's type to the exclusion list.
            if (curEquip.Gems[i] > 0) equipedGemType[i] = Gem.GetGemType(curEquip.Gems[i]);
            else equipedGemType[i] = GemType.Max;      //保证数组元素非空
        }

        var all = BagDataManager.instance.GetBagGoods(BagGoodsType.Gem);
        foreach (Gem g in all)
        {
            var canAdd = true;
            foreach (var item in equipedGemType)
            {
                if (g.type == item)
                {
                    canAdd = false;
                    break;
                }
            }

            // For example, an equip holding a gem of one type hides every bag gem of that type,
            // whatever its quality.
            if (canAdd == false) continue;

            gemList.Add(g);
        }

        page.SetData(gemList);
        // Shows the number of insertable gems over the number of all gems in the bag.
        count.text = string.Format("{0}:{1}/{2}", Config.Instance.GetTextById(36208), gemList.Count, all.Count);

        // Tip 36203 appears only when no gem can be inserted.
        if (gemList.Count > 0) tips.text = string.Empty;
        else tips.text = Config.instance.GetTextById(36203);
    }

    void OnItemLoad(Transform item, object data)
    {
        var cItem = item.GetComponent<BagItem>();

        var info = data as Gem;

        LoadItem(info, cItem);

        cItem.onPress = OnItemPress;
    }

    void LoadItem(Gem gem, BagItem cItem)
    {
        // Entries that aren't a Gem, or that lack a BagItem, are left undrawn.
        if (gem == null || cItem == null) return;

        cItem.Open(this, 0, gem);
        cItem.Icon = gem.icon;
        cItem.Quality = BagGoods.GetIconOfQualityType(gem.qualityType);
        cItem.Name = BagGoods.GetColorTextOfQualityType(gem.qualityType) + gem.name;
        cItem.Count = gem.GetAttributeInfo();

        UIEventListener.Get(cItem.GetButton()).onClick = (go) =>
        {
            // Sends the equip's onlyID, the gem's onlyID and the socket pos that was set at open.
            Equip.SendInsertToServer(curEquip.onlyID, gem.onlyID, pos);
        };
    }

    /// <summary>
    /// Press events on entries have no effect.
    /// </summary>
    void OnItemPress(GameObject go, int ID, object data)
    {

    }

    void InsertCallBack(object obj)
    {
        if (gameObject.activeInHierarchy)
        {
            // The equip is re-fetched by onlyID so the caller receives its updated gems.
            curEquip = Equip.GetEquip(curEquip.onlyID);
            UIManager.Instance().CloseWindow(this, curEquip);
        }
    }

}
