/*
 * Holds what a bag-open display needs: a goods list of int arrays, title, description and button
 * text IDs, plus an optional goods ID, only-ID and click flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShowBagOpenInfo
{
    public List<int[]> goodsList;
    public int titleID;
    public int descID;
    public int btnNameID;
    public int goodsID; 
    public long onlyID;
    public bool canClick;
    public bool showButton = true;

    public int[] titleInfoParam;

    public ShowBagOpenInfo(List<int[]> list, int titleID, int titleInfoID, int btnWordID, int goodsID = 0, long goodsOnlyID = 0, bool bCanClick = true)
    {
        this.goodsList = list;
        this.titleID = titleID;
        // The titleInfoID argument is stored as descID. Goods ID and only-ID default to 0, and
        // canClick defaults to true.
        this.descID = titleInfoID;
        this.btnNameID = btnWordID;
        this.goodsID = goodsID;
        this.onlyID = goodsOnlyID;
        this.canClick = bCanClick;
    }
}
