/*
 * Shows the series-kill reward tiers from the Beheaded table as one cloned row per table entry.
 * Each row gets its gold amount, its title id and a label built from the row's ID column. InitItem
 * sizes the rows once at init, and ShowReward refills and opens them every time the window opens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UITabSeriesReward : UIWin
{
    private SeriesRewardItem[] items;
    private GameObject btnClose;
    private Transform rankListTrans;
    private Dictionary<int, Property> propery = new Dictionary<int, Property>();

    protected override void OnInit()
    {
        InitItem();
    }

    protected override void OnOpen(object[] args)
    {
        ShowReward();
    }

    private void InitItem()
    {
        btnClose = transform.FindChild("BG2").gameObject;
        // The close button only deactivates the GameObject; it does not close the window through
        // UIManager.
        UIEventListener.Get(btnClose).onClick = delegate { NGUITools.SetActive(this.gameObject, false); };
        rankListTrans = transform.FindChild("RankList");
        propery = Config.instance.GetTable(Config.Table.Beheaded);
        Utils.CopyFixNumChild(rankListTrans, propery.Count);
        items = GetComponentsInChildren<SeriesRewardItem>();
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
            items[idx].Count[1] = item.Value.GetProperty<int>(PID.Title);
            items[idx].transform.parent.name = idx.ToString();
            items[idx].rang = item.Key;
            // The label is the row's ID number followed by a fixed text suffix.
            items[idx].rangStr = item.Value.GetProperty<int>(PID.ID) + "连斩";
            items[idx].Open(this);
            idx++;
        }
    }
}
