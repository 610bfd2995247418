/*
 * Drives the confirmation window shown before a dungeon battle. It shows the dungeon's type, name
 * and required level, the current five-slot team, the friend helper slot and the team leader
 * skill, plus buttons to start the battle or to instantly pass the dungeon once or ten times.
 * OnInit caches child references (InitItems) and then builds the team grid and button handlers
 * (InitBattleSureView), in that order. OnOpen snapshots the selected dungeon into the public
 * fields, and UpdateDisplay then redraws every section from those fields and from shared
 * singletons. isStartingBattle_ decides whether closing returns to UIBattleStartConfirm.
 */
using System;
using Logic;
using UnityEngine;

public class UIBattleStartFriends : UIWin
{
    private float isStartButtonShowMiddleOfNotShowBeauty_ = 115f;
    public delegate void PressFriendBattle();

    /// <summary>
    /// Sizes heroIcons and the number of grid children, and bounds the formation loop, so
    /// CurrentFormation must hold at least this many entries.
    /// </summary>
    private const int TeamNum = 5;
    private UnityEngine.GameObject battleSurePanelParent_;
    private TweenPosition tweenPosition_;
    private UnityEngine.GameObject battleTeamParent_;
    private UnityEngine.GameObject battleTeamGrid;
    private UILabel labelFriendSkill;
    private UILabel labelFriendSkill_key;
    private UILabel labelTeamSkill;
    private UILabel labelDunType;
    private UILabel labelDunName;
    private UILabel labelDunLevel;
    private UnityEngine.GameObject battleButton_;
    private UnityEngine.GameObject buttonStartBattle_;
    private UnityEngine.GameObject nowPass;
    private UnityEngine.GameObject buttonNowPass_;
    private UnityEngine.GameObject buttonTenPass;
    private UILabel CDTime_;
    private bool isFirst = true;
    /// <summary>
    /// Reset in OnOpen and set just before a battle starts, so OnClose can tell a real start from a
    /// plain close.
    /// </summary>
    private bool isStartingBattle_ = false;
    private HeroIconItem[] heroIcons = new HeroIconItem[TeamNum];

    /// <summary>
    /// dunID, routeID, startNum and dunResID are copied from the selected DunItem in OnOpen; later
    /// lookups and requests read them instead of MapScene.
    /// </summary>
    public int dunID;
    public int routeID;
    public int startNum;
    public string dunResID;
    private UnityEngine.Transform hTransform_;
    private UnityEngine.GameObject friendBattle;
    private UnityEngine.GameObject friendBattleIcon;
    private UnityEngine.GameObject friendBg;
    private UISprite friendIcon;
    private UISprite friendClass;
    private UISprite friendQuality;
    private UILabel friendQualityAdd;
    private UILabel friendLevel;

    public PressFriendBattle delegateFriendBattleEvent;

    protected override void OnInit()
    {
        InitItems();
        InitBattleSureView();
        // After the open animation finishes, the tutorial guide is advanced with the ClickIcon
        // event.
        OnPlayOpenAnimEnd = () =>
        {
            MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.ClickIcon);
        };
        // Paired with the RemoveListener in OnDestroy; each helper update redraws only the friend
        // slot.
        CSystemEventManager.AddListener(ESystemEventType.EN_BATTLE_HELPER_UPDATE, OnFriendUpdated);
    }

    private void OnDestroy()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.EN_BATTLE_HELPER_UPDATE, OnFriendUpdated);
    }

    void OnFriendUpdated(object param)
    {
        SetFriendBattleInfo();
    }

    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        // Cleared on every open so an earlier start attempt does not suppress the confirm window
        // on the next close.
        isStartingBattle_ = false;

        UIDunBar uiDunBar = UIManager.GetUI(WinID.UIDunBar) as UIDunBar;
        if (uiDunBar != null)
        {
            uiDunBar.EnableZoneName(false);
        }

        // The dungeon is looked up by MapScene.selDunID, so that id must already be set and
        // present in dictDunID2Data before the window opens.
        DunItem dun = MonoSingleton<DunData>.instance.dictDunID2Data[MapScene.selDunID];
        dunID = dun.dunID;
        routeID = dun.routeID;
        startNum = dun.starNum;
        dunResID = dun.sceneResID;

        UpdateDisplay();
    }

    protected override void OnClose()
    {
        base.OnClose();

        UIDunBar uiDunBar = UIManager.GetUI(WinID.UIDunBar) as UIDunBar;
        if (MapScene.CurrentScene != null && uiDunBar)
        {
            // Zone-name visibility is restored to match whether the "zone" camera controller's
            // object is active.
            uiDunBar.EnableZoneName(SceneManager.CurrentScene.CameraCtrls["zone"].gameObject.activeSelf);
        }

        // A plain close goes back to UIBattleStartConfirm; starting a battle sets the flag first,
        // so the CloseAll it triggers does not reopen that window.
        if (!isStartingBattle_)
        {
            UIManager.Instance().OpenWindow(WinID.UIBattleStartConfirm);
        }
    }

    /// <summary>
    /// Every lookup here uses a fixed child path, so these paths must match the window's hierarchy;
    /// InitBattleSureView depends on battleTeamGrid and the three buttons found here.
    /// </summary>
    void InitItems()
    {
        hTransform_ = transform;
        var dunInfo = CUtilityFunction.GetGameObjectFindChild(hTransform_, "dunInfo");

        labelDunType = CUtilityFunction.GetGameObjectFindChild(dunInfo, "DunType").GetComponent<UILabel>();
        labelDunName = CUtilityFunction.GetGameObjectFindChild(dunInfo, "DunName").GetComponent<UILabel>();
        labelDunLevel = CUtilityFunction.GetGameObjectFindChild(dunInfo, "Level").GetComponent<UILabel>();

        labelFriendSkill_key = CUtilityFunction.GetGameObjectFindChild(hTransform_, "skill/friendSkill/label_leader").GetComponent<UILabel>();
        labelFriendSkill = CUtilityFunction.GetGameObjectFindChild(hTransform_, "skill/friendSkill/label_skill_info").GetComponent<UILabel>();
        labelTeamSkill = CUtilityFunction.GetGameObjectFindChild(hTransform_, "skill/ourSkill/label_skill_info").GetComponent<UILabel>();

        tweenPosition_ = Utils.SafeGetComponent(gameObject, typeof(TweenPosition)) as TweenPosition;
        battleTeamParent_ = CUtilityFunction.GetGameObjectFindChild(hTransform_, "battleTeam");
        battleTeamGrid = CUtilityFunction.GetGameObjectFindChild(battleTeamParent_, "TeamGrid");

        battleButton_ = CUtilityFunction.GetGameObjectFindChild(hTransform_, "start_battle_btn");
        buttonStartBattle_ = CUtilityFunction.GetGameObjectFindChild(battleButton_, "btnStart");
        nowPass = CUtilityFunction.GetGameObjectFindChild(battleButton_, "btnNowPass");
        buttonNowPass_ = CUtilityFunction.GetGameObjectFindChild(nowPass, "btn");
        buttonTenPass = CUtilityFunction.GetGameObjectFindChild(battleButton_, "btnTenPass/btn");
        CDTime_ = CUtilityFunction.GetUILabelFindChild(nowPass, "label_down_time");

        friendBattle = CUtilityFunction.GetGameObjectFindChild(battleTeamParent_, "heroIcon");
        // Tapping the friend slot only opens the friend selection window; the slot itself is
        // redrawn by SetFriendBattleInfo.
        UIEventListener.Get(friendBattle).onClick = (go) =>
        {
            UIManager.Instance().OpenWindow(WinID.UIFriendSelect);
        };
        friendBattleIcon = CUtilityFunction.GetGameObjectFindChild(friendBattle, "friendBattle");
        friendBg = CUtilityFunction.GetGameObjectFindChild(battleTeamParent_, "bkg");
        friendIcon = friendBattleIcon.transform.FindChild("Background").GetComponent<UISprite>();
        friendClass = friendBattleIcon.transform.FindChild("UISprite_Class").GetComponent<UISprite>();
        friendQualityAdd = friendBattleIcon.transform.FindChild("UILabel_QualityLevel").GetComponent<UILabel>();
        friendQuality = friendBattleIcon.transform.FindChild("UISprite_Quality").GetComponent<UISprite>();
        friendLevel = friendBattleIcon.transform.FindChild("label_level").GetComponent<UILabel>();

        UIEventListener.Get(transform.Find("Close").gameObject).onClick = (obj) =>
        {
            UIManager.Instance().CloseWindow(this);
        };
    }

    private void InitBattleSureView()
    {
        // The grid has to end up with TeamNum children because the loop below reads children 0 to
        // 4 by index, names each by its index and caches its HeroIconItem.
        Utils.CopyFixNumChild(battleTeamGrid.transform, TeamNum);
        for (int i = 0; i < TeamNum; i++)
        {
            var bonesTransform = battleTeamGrid.transform.GetChild(i);
            bonesTransform.name = i.ToString();
            heroIcons[i] = bonesTransform.GetComponent<HeroIconItem>();
            heroIcons[i].Init();
        }
        // Reposition re-lays out the grid once all children exist and are renamed.
        battleTeamGrid.GetComponent<UIGrid>().Reposition();

        UIEventListener.Get(buttonStartBattle_).onClick = OnClickStartBattleEventHandler;
        UIEventListener.Get(buttonNowPass_).onClick = OnClickNowPassEventHandler;
        UIEventListener.Get(buttonTenPass).onClick = OnClickTenPassEventHandler;
    }
    /// <summary>
    /// The steps run in order inside one try, so an exception in an early step is logged and the
    /// later sections are not refreshed.
    /// </summary>
    public void UpdateDisplay()
    {
        try
        {
            InitCDTime();
            UpdateDunInfo();
            UpdateBattleSureLeagueHeroTeamView();
            UpdateBattleSureBattleButtonView();
            UpdateSkill();
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }
    }

    private void InitCDTime()
    {
        // The callback on DunData is replaced on every refresh. With more than 1800 seconds left
        // the time is prefixed by the NGUI red colour tag, from 1 to 1800 it is plain, and at 0 or
        // below the label is hidden. For example, 2000 shows red text, 600 shows plain text and 0
        // hides the label. The 1800 limit matches the point above which a one-time pass asks for
        // diamonds.
        MonoSingleton<DunData>.instance.OnFastDunCD = (leftTime, strLeftTime) =>
        {
            CDTime_.gameObject.SetActive(true);
            if (leftTime > 1800)
            {
                CDTime_.text = Config.instance.GetTextById(18132) + "：[ff0000]" + strLeftTime;
            }
            else if (leftTime > 0)
            {
                CDTime_.text = Config.instance.GetTextById(18132) + "：" + strLeftTime;
            }
            else
            {
                CDTime_.gameObject.SetActive(false);
            }
        };

        // The label's initial visibility comes from the current cooldown length, before any
        // callback fires.
        CDTime_.gameObject.SetActive(MonoSingleton<DunData>.Instance().FastDunCD.len > 0);
    }

    private void UpdateBattleSureLeagueHeroTeamView()
    {
        FormationUnit[] formations = MonoSingleton<FormationDataManager>.instance.CurrentFormation;
        // A null formation returns early, which also skips the friend slot update at the end.
        if (formations == null)
        {
            return;
        }

        for (int i = 0; i < TeamNum; i++)
        {
            heroIcons[i].Open(this);

            if (formations[i] != null)
            {
                heroIcons[i].EnableIcon = true;
                heroIcons[i].EnableQuality = true;
                heroIcons[i].EnableProfession = true;

                heroIcons[i].Icon = formations[i].ResID.ToString();
                // A QualityPerformance of 2 shows "+2"; 0 or less shows nothing.
                heroIcons[i].QualityNum = (formations[i].QualityPerformance > 0
                    ? string.Format("+{0}", formations[i].QualityPerformance) : string.Empty);
                heroIcons[i].Quality = BagGoods.GetIconOfQualityType(formations[i].qualityType);
                heroIcons[i].Profession = BagGoods.GetProfessionIcon(formations[i].Profession);
                heroIcons[i].Level = string.Format("Lv:{0}", formations[i].lev);
            }
            else
            {
                // An empty slot hides its icon, quality and profession and blanks its text, so no
                // values are left over from a previous formation.
                heroIcons[i].EnableIcon = false;
                heroIcons[i].EnableQuality = false;
                heroIcons[i].EnableProfession = false;

                heroIcons[i].QualityNum = string.Empty;
                heroIcons[i].Level = string.Empty;
            }
        }

        SetFriendBattleInfo();
    }

    private void UpdateDunInfo()
    {
        DunItem dun = MonoSingleton<DunData>.instance.dictDunID2Data[dunID];
        // listDun[0] is the route's first dungeon, so the route must contain at least one dungeon.
        DunItem firstDun = MonoSingleton<DunData>.instance.FindRoute(dun.zoneID, dun.routeID).listDun[0];
        var dunTypeString = string.Empty;
        // set the type of dun
        if (dun.dunType == DunType.EN_EACT_NORMAL_COPY)
        {
            dunTypeString = Config.instance.GetTextById(18004);
        }
        else if (dun.dunType == DunType.EN_EACT_ELITE_COPY)
        {
            dunTypeString = Config.instance.GetTextById(18005);
        }
        else if (dun.dunType == DunType.EN_EACT_ACTIVE_COPY)
        {
            dunTypeString = Config.instance.GetTextById(18003);
        }
        // A dungeon type other than the three handled ones shows as "[]".
        dunTypeString = "[" + dunTypeString + "]";

        labelDunType.text = dunTypeString;
        //Show dunName
        if (dun.dunIndex == 1 || dun.dunType == DunType.EN_EACT_ACTIVE_COPY)
        {
            labelDunName.text = dun.dunName;
        }
        else
        {
            labelDunName.text = firstDun.dunName + dun.dunName;
        }

        labelDunLevel.text = Config.instance.GetTextById(13006) + MonoSingleton<DunData>.instance.GetNeedLevel(dun);
    }

    private void UpdateSkill()
    {
        // The friend skill labels are always hidden. The team skill falls back to text 35006
        // unless both a formation header and its skill row exist, in which case it shows "[name]
        // description".
        labelFriendSkill_key.gameObject.SetActive(false);
        labelFriendSkill.gameObject.SetActive(false);
        labelTeamSkill.text = Config.Instance.GetTextById(35006);

        var header = MonoSingleton<FormationDataManager>.instance.GetFormationHeader();
        if (header != null)
        {
            var headerSkill = header.headerSkill;
            var prop = Config.instance.GetRow(Config.Table.Skill, headerSkill);
            if (prop != null)
            {
                var skillName = Config.Instance.GetTextById(prop.GetProperty<int>(PID.Name));
                var skilLDescription = Config.Instance.GetTextById(prop.GetProperty<int>(PID.Des));

                labelTeamSkill.text = string.Format("[{0}] {1}",
                    skillName, skilLDescription);
            }
        }
    }

    private void SetFriendBattleInfo()
    {
        var friend = MonoSingleton<BattleHelperData>.Instance().GetCurFriendBattle();
        // With no helper chosen, the background placeholder is shown and becomes the button colour
        // tween target; otherwise the hero icon is shown and takes that role.
        if (friend == null)
        {
            friendBattleIcon.SetActive(false);
            friendBg.SetActive(true);
            friendBattle.GetComponent<UIButtonColor>().tweenTarget = friendBg;
            return;
        }

        friendBattleIcon.SetActive(true);
        friendBg.SetActive(false);
        friendBattle.GetComponent<UIButtonColor>().tweenTarget = friendIcon.gameObject;
        var heroTemp = Config.Instance.GetRow(Config.Table.HeroTemplate, friend.heroTemplateID);


        SetIcon(friendIcon, friend.heroTemplateID);
        // A missing hero template row passes class 0 to SetClass.
        SetClass(friendClass, heroTemp == null ? 0 : heroTemp.GetProperty<int>(PID.Class));
        SetQuality(friendQualityAdd, friendQuality, friend.qualityShow, friend.heroQualityType);
        friendLevel.text = "LV." + friend.heroLevel;
    }

    private void SetIcon(UISprite sprite, int templateId)
    {
        var icon = Config.Instance.GetColumn<int>(Config.Table.HeroTemplate, templateId, PID.Resource);
        // A resource id of 0 leaves the sprite unchanged.
        if (icon == 0)
        {
            return;
        }
        if (sprite == null)
        {
            return;
        }
        sprite.spriteName = icon.ToString();
    }

    private void SetQuality(UILabel qualityLV_, UISprite quality_, int qualityPerformance, QualityType quality)
    {
        SetQualityLV(qualityLV_, qualityPerformance);

        try
        {
            // Failures while resolving the quality sprite are logged and do not stop the caller.
            var spriteName = BagGoods.GetIconOfQualityType(quality);
            if (spriteName != null)
            {
                quality_.spriteName = spriteName;
            }
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }
    }

    /// <summary>
    /// A value of 0 hides the label. Any other value shows it as "+ 4" for 4, with a space, unlike
    /// the "+4" format used in the team slots.
    /// </summary>
    private void SetQualityLV(UILabel qualityLV_, int qualityPerformance)
    {
        if (qualityPerformance == 0)
        {
            if (qualityLV_.enabled)
            {
                qualityLV_.enabled = false;
            }
        }
        else
        {
            if (!qualityLV_.enabled)
            {
                qualityLV_.enabled = true;
            }

            qualityLV_.text = "+ " + qualityPerformance;
        }
    }

    private void SetClass(UISprite class_, int iClass)
    {
        string professionIcon = BagGoods.GetProfessionIcon((HeroProfession)iClass);
        // An empty icon name hides the class sprite; a null name keeps it visible with its
        // previous sprite.
        if (professionIcon == string.Empty)
        {
            class_.gameObject.SetActive(false);
            return;
        }
        class_.gameObject.SetActive(true);
        if (professionIcon != null)
        {
            class_.spriteName = professionIcon;
        }
    }

    /// <summary>
    /// A dungeon with stars shows both pass buttons. After that, activity dungeons hide both and
    /// elite dungeons hide only the ten-pass button, so an elite dungeon with stars offers only the
    /// one-time pass.
    /// </summary>
    private void UpdateBattleSureBattleButtonView()
    {
        if (startNum != 0)
        {
            if (!NGUITools.GetActive(nowPass))
            {
                NGUITools.SetActive(nowPass, true);
            }
            buttonTenPass.SetActive(true);
        }
        else
        {
            if (NGUITools.GetActive(nowPass))
            {
                NGUITools.SetActive(nowPass, false);
            }
            buttonTenPass.SetActive(false);
        }

        DunItem curDun = MonoSingleton<DunData>.instance.dictDunID2Data[dunID];
        if (curDun.dunType == DunType.EN_EACT_ACTIVE_COPY)
        {
            NGUITools.SetActive(nowPass, false);
            buttonTenPass.SetActive(false);
        }
        if (curDun.dunType == DunType.EN_EACT_ELITE_COPY)
        {
            buttonTenPass.SetActive(false);
        }
    }

    private void OnClickStartBattleEventHandler(GameObject go)
    {
        // The button is throttled with a 1.5-second grey cooldown; a false result means it is
        // still cooling down.
        if (!Utils.CheckCDWithGray(go, 1.5f)) return;
        MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.End);

        DunItem curDun = MonoSingleton<DunData>.instance.dictDunID2Data[dunID];
        // 活动副本中的一场战斗
        if (curDun.dunType == DunType.EN_EACT_ACTIVE_COPY)
        {
            MonoSingleton<DunData>.instance.UpdateActiveDunState(curDun);
        }
        else
        {
            MonoSingleton<DunData>.instance.UpdateDunState(curDun);
        }
        if (curDun.state != DunState.EN_CSDS_OPEN)
        {
            BattlePath.DealCanNotComeInScene(curDun);
            return;
        }

        // The flag is set before CloseAll so OnClose does not reopen the confirm window; if the
        // scene resource is not loaded, the tip is shown with the windows already closed.
        isStartingBattle_ = true;
        UIManager.Instance().CloseAll();
        if (ResourceMgr.Instance.GetResourceIsLoaded(dunResID))
        {
            // The server calls are chained: the friend battle request runs first, and its callback
            // ends the cooldown, refreshes the apply list, clears the finish panel type and
            // requests entry. The entry callback then marks a return to the map and starts the
            // fight.
            MonoSingleton<BattleHelperData>.Instance().SendQuestFriendBattlToServer(() =>
            {
                Utils.StopCDWithGray(go);
                MonoSingleton<FriendDataManager>.Instance().RequstApplyList();
                MonoSingleton<CDungeonFinishDataManager>.instance.currentBattleFinishShowType_ = EBattleWinShowPanelType.EN_INVALID;
                MonoSingleton<DunData>.instance.RequestEnterDun(routeID, dunID, () =>
                {
                    MapScene.isBackMapScene = true;
                    MapScene.Fight();
                });
            });
        }
        else
        {
            UITipManager.Instance().ShowTip(37001);
        }
    }
    private void OnClickNowPassEventHandler(GameObject go)
    {
        DunItem curDun = MonoSingleton<DunData>.instance.dictDunID2Data[dunID];
        // A one-time pass needs all 3 stars. Stars are checked before the cooldown, so the tip
        // shows without greying the button.
        if (curDun.starNum != 3)
        {
            UITipManager.Instance().ShowTip(37152);
            return;
        }
        if (!Utils.CheckCDWithGray(go, 1.5f)) return;
        var fastDunCD = (int)MonoSingleton<DunData>.Instance().FastDunCD.len;
        // Above 1800 seconds the cooldown must be bought off with diamonds. The cost is price
        // (Price row 106) times (seconds / 60 + 1); for example, 1900 seconds gives 31 × price.
        // Confirming only sends the request to delete the cooldown; it does not pass the dungeon.
        if (fastDunCD > 1800)
        {
            int price = Config.Instance.GetColumn<int>(Config.Table.Price, 106, 0, PID.Price);
            int count = fastDunCD / 60 + 1;
            UITipManager.Instance().ShowTip(1107, (isSure) =>
            {
                if (!isSure)
                {
                    return;
                }

                if (MonoSingleton<CPlayerDataManger>.Instance().leagueBasicInfo.diamond >= count * price)
                {
                    MonoSingleton<DunData>.Instance().SendRequestDeleteCDTimeToServer();
                }
                else
                {
                    UITipManager.Instance().ShowTip(15009);
                }
            }, null, null, null, 3f, count * price);
        }
        else
        {
            MonoSingleton<DunData>.instance.UpdateDunState(curDun);
            if (curDun.state != DunState.EN_CSDS_OPEN)
            {
                BattlePath.DealCanNotComeInScene(curDun);
                return;
            }

            MonoSingleton<DunData>.Instance().RequestPassDunByCD(routeID, dunID, () =>
            {
                Utils.Instance.PlayPassDunEffect(() =>
                {
                    UIManager.Instance().OpenWindow(WinID.UIDunPassFight, null, PassFightType.ONE_PASS);
                });
                // The display is redrawn after a successful pass so that the cooldown label and
                // buttons reflect the new state.
                UpdateDisplay();
            });
        }
    }

    /// <summary>
    /// A ten-time pass needs 3 stars, a finished button cooldown, VIP level 3 or higher and an open
    /// dungeon state, and these are checked in that order. The request reads MapScene's selected
    /// route and dungeon ids rather than the fields.
    /// </summary>
    private void OnClickTenPassEventHandler(GameObject go)
    {
        DunItem curDun = MonoSingleton<DunData>.instance.dictDunID2Data[dunID];
        if (curDun.starNum != 3)
        {
            UITipManager.Instance().ShowTip(37152);
            return;
        }

        if (!Utils.CheckCDWithGray(go, 1.5f)) return;

        if (MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.vip_level < 3)
        {
            UITipManager.Instance().ShowTip(37056, null, null, null, null, 3f, 3);
            return;
        }

        MonoSingleton<DunData>.instance.UpdateDunState(curDun);
        if (curDun.state != DunState.EN_CSDS_OPEN)
        {
            BattlePath.DealCanNotComeInScene(curDun);
            return;
        }

        MonoSingleton<DunData>.Instance().RequestTenPassDun(MapScene.selRouteID, MapScene.selDunID, () =>
        {
            Utils.Instance.PlayPassDunEffect(() =>
            {
                UIManager.Instance().OpenWindow(WinID.UIDunPassFight, null, PassFightType.TEN_PASS);
            });
        });
    }
}
