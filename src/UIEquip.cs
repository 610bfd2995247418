/*
 * Shows the equipment hub, whose buttons lead to forging, inlaying, combining pieces or closing.
 * Forge and combine close this window and open their own. Inlay does the same only when the league
 * level meets a level read from a config row, and shows a tip otherwise. Wash only shows a tip,
 * and its button is greyed at setup.
 */
using UnityEngine;

public class UIEquip : UIWin
{
    protected override void OnInit()
    {
        base.OnInit();
        InitItem();
        // Moves the guide on with a button-click event once the open animation ends.
        OnPlayOpenAnimEnd = (() =>
        {
            GuideMgr.instance.Next(GuideMgr.Evt.ClickButton);
        });
    }

	private void InitItem()
    {
        GameObject goBtnStreng = transform.FindChild("BtnStreng").gameObject;        // 锻造
        GameObject goBtnInsert = transform.FindChild("BtnInsert").gameObject;        // 镶嵌
        GameObject goBtnWash = transform.FindChild("BtnWash").gameObject;            // 洗炼
        // Shown greyed, and its click only shows tip 37089.
        Utils.SetButtonColor(goBtnWash, false);
        GameObject goBtnCombine = transform.FindChild("BtnCombine").gameObject;      // 混合
        

        UIEventListener.Get(goBtnStreng).onClick = (GameObject go) =>
        {
            UIManager.Instance().CloseWindow(this);
            UIManager.Instance().OpenWindow(WinID.UIEquipStength, null, UIEquipStengthType.Select, null);
        };
        UIEventListener.Get(goBtnInsert).onClick = (GameObject go) =>
        {
            // The required level comes from row 30 of the SystemLev table. It is passed to tip
            // 11103 when the player's league level is too low.
            int needLvl = Config.Instance.GetColumn<int>(Config.Table.SystemLev, 30, PID.Level, 0);
            if (CPlayerDataManger.instance.leagueBasicInfo.league_level < needLvl)
            {
                UITipManager.Instance().ShowTip(11103, null, null, null, null, 3f, needLvl);
                return;
            }
            UIManager.Instance().CloseWindow(this);
            UIManager.Instance().OpenWindow(WinID.UIEquipInsert, null, UIEquipInsertType.Select, null);
        };
        UIEventListener.Get(goBtnWash).onClick = (GameObject go) =>
        {
            UITipManager.Instance().ShowTip(37089);
        };
        UIEventListener.Get(goBtnCombine).onClick = (GameObject go) =>
        {
            UIManager.Instance().CloseWindow(this);
            // Opens the bag on its pieces view.
            UIManager.Instance().OpenWindow(WinID.UIBag, null, UIBagType.Pieces);
        };
        UIEventListener.Get(transform.FindChild("BtnClose").gameObject).onClick = (GameObject go) =>
        {
            UIManager.Instance().CloseWindow(this);
        };
        
	}
	protected override void OnOpen(object[] args)
	{
		base.OnOpen(args);	
	}
    protected override void OnClose()
    {
        base.OnClose();
    }
}
