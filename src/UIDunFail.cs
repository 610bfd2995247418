/*
 * Handles the dungeon-defeat window, whose buttons lead either back to the league and main screens
 * or to one of three upgrade screens. Both paths close this window and call ExitDunFinishUI, with
 * a different first flag, around opening the next windows.
 */
using UnityEngine;
using DataAccess;

 public class UIDunFail : UIWin {
	private GameObject battleFailPanel_ = null;
	private GameObject buttonFailToEquipUpgrade_ = null;
	private GameObject buttonFailToHeroUpgrade_ = null;
	private GameObject buttonFailToBeautyUpgrade_ = null;
    private GameObject buttonBottomBack_ = null;
	protected override void OnInit ()
	{
		base.OnInit ();
		InitItem(); 
        // Once the opening animation ends, the guide system runs its dungeon check.
        OnPlayOpenAnimEnd = () =>
        {
            MonoSingleton<GuideMgr>.instance.CheckDun();
        };
	}
    private void InitItem()
    {
        GameObject panel = CUtilityFunction.GetGameObjectFindChild(transform, "panel");
        battleFailPanel_ = CUtilityFunction.GetGameObjectFindChild(panel, "battle_fail_panel");

        buttonFailToEquipUpgrade_ = CUtilityFunction.GetGameObjectFindChildren(battleFailPanel_, "equip_button");
        buttonFailToHeroUpgrade_ = CUtilityFunction.GetGameObjectFindChildren(battleFailPanel_, "hero_button");
        buttonFailToBeautyUpgrade_ = CUtilityFunction.GetGameObjectFindChildren(battleFailPanel_, "beauty_button");

        GameObject bottome = CUtilityFunction.GetGameObjectFindChildren(panel, "bottom_bg_button");
        buttonBottomBack_ = CUtilityFunction.GetGameObjectFindChild(bottome, "button");
        UIEventListener.Get(buttonBottomBack_).onClick = OnClickBack;
        // The three upgrade buttons share one handler, which tells them apart by object name.
        UIEventListener.Get(buttonFailToEquipUpgrade_).onClick = OnBattleFailJumpOtherPanelEventHandler;
        UIEventListener.Get(buttonFailToHeroUpgrade_).onClick = OnBattleFailJumpOtherPanelEventHandler;
        UIEventListener.Get(buttonFailToBeautyUpgrade_).onClick = OnBattleFailJumpOtherPanelEventHandler;
    }

	protected override void OnOpen (object[] args)
	{
		base.OnOpen (args);
	}

    void OnClickBack(GameObject go)
	{
		UIManager.Instance().CloseWindow (WinID.UIDunFail);		
				
		UIManager.Instance().OpenWindow (WinID.UILeague);		
		UIManager.Instance().OpenWindow (WinID.UIMain);
        // The guide is advanced with a button-click event after the windows have been switched.
        MonoSingleton<CDungeonFinishDataManager>.instance.ExitDunFinishUI(true, true);
        CSystemEventManager.Invoke(ESystemEventType.OnUIMainOpenWinID, WinID.UIDun);
        MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.ClickButton);
    } 

	void OnBattleFailJumpOtherPanelEventHandler(GameObject go)
	{
		UIManager.Instance().CloseWindow (WinID.UIDunFail); 
        MonoSingleton<CDungeonFinishDataManager>.instance.ExitDunFinishUI(false, true);
        
		// Home, main and league are opened before the chosen upgrade window.
		UIManager.Instance().OpenWindow (WinID.UIHome);
		UIManager.Instance().OpenWindow (WinID.UIMain);
        UIManager.Instance().OpenWindow (WinID.UILeague);
		// Matching is by name, so the three buttons need distinct names. A name that matches none
		// of them opens no upgrade window.
		if (go.name == buttonFailToEquipUpgrade_.name)
        {       
            UIManager.Instance().OpenWindow(WinID.UIBag, null, UIBagType.Equips);
		}
		else if (go.name == buttonFailToHeroUpgrade_.name)
		{
			UIManager.Instance().OpenWindow (WinID.UIHero);
		}
		else if (go.name == buttonFailToBeautyUpgrade_.name)
		{
			UIManager.Instance().OpenWindow (WinID.UIBeauty); 	
		}         
	}
}
