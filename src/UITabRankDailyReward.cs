/*
 * Lists the arena daily reward tiers from the Arenadaily table, one row per table entry. The rows
 * are cloned once at init and refilled with gold, diamond and conquer amounts and a rank label
 * each time the tab opens. InitItem must run before ShowReward, because it sizes the row list and
 * fills the items array that ShowReward indexes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UITabRankDailyReward : WinItem
{
    private Transform rankListTrans;
    private RankDailyRewardItem[] items;
    private Dictionary<int, Property> propery = new Dictionary<int, Property>();
    private int myRank;
    private GameObject btnClose;
    private bool tag = false;


    protected override void OnInit()
    {
        base.OnInit();
        InitItem();
    }

    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        if (args.Length > 0)
        {
            myRank = (int)args[0];
        }
        ShowReward();
        for (int i = 0; i < items.Length; i++)
        {
            items[i].Open(transform.parent.GetComponent<UIWin>());
        }
    }

    private void InitItem()
    {
        btnClose = transform.FindChild("BG2").gameObject;
        UIEventListener.Get(btnClose).onClick = delegate { NGUITools.SetActive(gameObject, false); };
        rankListTrans = transform.FindChild("RankList");
        propery = Config.instance.GetTable(Config.Table.Arenadaily);
        // Clones the row template until the list has one child per table entry. ShowReward then
        // indexes items in the order the dictionary enumerates.
        Utils.CopyFixNumChild(rankListTrans, propery.Count);
        items = GetComponentsInChildren<RankDailyRewardItem>();
        for (int i = 0; i < propery.Count; i++)
        {
            items[i].Init();
        }
        rankListTrans.GetComponent<UIGrid>().Reposition();
    }

    private void ShowReward()
    {
        int idx = 0;
        foreach (var item in propery)
        {
            items[idx].Count[0] = item.Value.GetProperty<int>(PID.Gold);
            items[idx].Count[1] = item.Value.GetProperty<int>(PID.Diamond);
            items[idx].Count[2] = item.Value.GetProperty<int>(PID.Conquer);
            items[idx].transform.parent.name = idx.ToString();
            items[idx].rang = item.Key;
            idx++;
        }

        for (int i = 0; i < items.Length; i++)
        {
            NGUITools.SetActive(items[i].transform.parent.gameObject, true);
            // Ranks below 4 get the single-rank text 37043. From rank 4 on, a row shows a span
            // that ends one before the next row's rank: ranks 4 and 11 give 4 to 10 under text
            // 37044. The last row has no next rank, so it gets the single-rank text and is hidden.
            if (items[i].rang < 4)
            {
                items[i].rangStr = String.Format(Config.instance.GetTextById(37043), items[i].rang);
            }
            else
            {
                if (i == items.Length - 1)
                {
                    items[i].rangStr = String.Format(Config.instance.GetTextById(37043), items[i].rang);
                    NGUITools.SetActive(items[i].transform.parent.gameObject, false);
                }
                else
                {
                    items[i].rangStr = String.Format(Config.instance.GetTextById(37044), items[i].rang, items[i + 1].rang - 1);
                }
            }
        }
    }
}
