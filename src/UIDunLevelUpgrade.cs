/*
 * Shows the league stats before and after a level-up reached in a dungeon, then routes on to the
 * next result window. The before values come from the snapshot kept in CDungeonFinishDataManager
 * and the after values from the current player data. The two columns differ only as far as that
 * snapshot and the current data differ.
 */
using UnityEngine;


 public class UIDunLevelUpgrade : UIWin {
    
    private GameObject leagueUpgradePanel_ = null;
    private GameObject leagueUpgradeEffect_ = null;
    private UILabel preLeagueInfo_ = null;
    private UILabel afterLeagueInfo_ = null;

    private GameObject buttonBottomBack_ = null;
    protected override void OnInit ()
	{
		base.OnInit ();
        InitItem(); 
	}

    private void InitItem()
    {
        GameObject panel = CUtilityFunction.GetGameObjectFindChild(transform, "panel");
        leagueUpgradePanel_ = CUtilityFunction.GetGameObjectFindChild(panel, "league_upgrade_panel");
        leagueUpgradeEffect_ = CUtilityFunction.GetGameObjectFindChild(leagueUpgradePanel_, "upgrade");
        preLeagueInfo_ = CUtilityFunction.GetUILabelFindChild(leagueUpgradePanel_, "label_pre_upgrade");
        afterLeagueInfo_ = CUtilityFunction.GetUILabelFindChild(leagueUpgradePanel_, "label_after_upgrade");

        GameObject bottome = CUtilityFunction.GetGameObjectFindChildren(panel, "bottom_bg_button");
        buttonBottomBack_ = CUtilityFunction.GetGameObjectFindChild(bottome, "button");
        UIEventListener.Get(buttonBottomBack_).onClick = OnClickBack;
    }

    #region 战斗结算点击按钮后触发的事件
 	protected override void OnOpen (object[] args)
	{
		base.OnOpen (args);
        // The congratulate effect is attached under the panel's upgrade child and taken from the
        // UI magic pool.
        Magic.PlayMagic("congratulate", "@", leagueUpgradeEffect_.transform, GamePoolType.UIMagic, 0f, null, null);        
        LeagueUpgradeShowPanel();		
	}

    public void LeagueUpgradeShowPanel()
    {
        string strUpgradeBefore = string.Empty;
        // Each column is five "text:value" lines joined by newlines: league_level, command max,
        // max_hero_number, max_friend_number and pve_energy. The last line has no trailing
        // newline.
        strUpgradeBefore = Config.instance.GetTextById(18106) + ":" + MonoSingleton<CDungeonFinishDataManager>.Instance().preLeagueInfo_.league_level + "\n";
        strUpgradeBefore += Config.instance.GetTextById(18107) + ":" +
                            MonoSingleton<CDungeonFinishDataManager>.Instance().preCommondMax + "\n";
        strUpgradeBefore += Config.instance.GetTextById(18108) + ":" + MonoSingleton<CDungeonFinishDataManager>.Instance().preLeagueInfo_.max_hero_number + "\n";
        strUpgradeBefore += Config.instance.GetTextById(18109) + ":" + MonoSingleton<CDungeonFinishDataManager>.Instance().preLeagueInfo_.max_friend_number + "\n";
        strUpgradeBefore += Config.instance.GetTextById(18110) + ":" + MonoSingleton<CDungeonFinishDataManager>.Instance().preLeagueInfo_.pve_energy;
        preLeagueInfo_.text = strUpgradeBefore;        

        string strUpgradeAfter = string.Empty;
        // The same five text ids are used, so each line sits level with its before value.
        strUpgradeAfter = Config.instance.GetTextById(18106) + ":" + MonoSingleton<CPlayerDataManger>.Instance().leagueBasicInfo.league_level + "\n";
        strUpgradeAfter += Config.instance.GetTextById(18107) + ":" +
                            MonoSingleton<CPlayerDataManger>.Instance().CommandMax + "\n";
        strUpgradeAfter += Config.instance.GetTextById(18108) + ":" + MonoSingleton<CPlayerDataManger>.Instance().leagueBasicInfo.max_hero_number + "\n";
        strUpgradeAfter += Config.instance.GetTextById(18109) + ":" + MonoSingleton<CPlayerDataManger>.Instance().leagueBasicInfo.max_friend_number + "\n";
        strUpgradeAfter += Config.instance.GetTextById(18110) + ":" + MonoSingleton<CPlayerDataManger>.Instance().leagueBasicInfo.pve_energy;
        afterLeagueInfo_.text = strUpgradeAfter;
    }

    void OnClickBack(GameObject go)
    {
        // A helper with a valid friend id sends normal and elite dungeons to the friendship
        // window, which then opens the matching reward window itself. Without one, elite dungeons
        // go to card flipping and all others go to the normal win window.
        DunType dunType = MonoSingleton<DunData>.instance.GetDunType(MapScene.selDunID);
        if (dunType == DunType.EN_EACT_NORMAL_COPY)
        {
            if (MonoSingleton<BattleHelperData>.Instance().IsValidFriendLeagueID)
            {          
                UIManager.Instance().OpenWindow(WinID.UIDunFriendshipCount);
            }
            else
            {
                UIManager.Instance().OpenWindow(WinID.UIDunWin);
            }
        }
        else if (dunType == DunType.EN_EACT_ELITE_COPY)
        {
            if (MonoSingleton<BattleHelperData>.Instance().IsValidFriendLeagueID)
            {
                UIManager.Instance().OpenWindow(WinID.UIDunFriendshipCount);
            }
            else
            {
                UIManager.Instance().OpenWindow(WinID.UIDunEliteReward);
            }
        }
        else
        {
            UIManager.Instance().OpenWindow(WinID.UIDunWin);
        }
    }
    #endregion
}
