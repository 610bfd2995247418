/*
 * Team formation window: it shows the team page, team command and power, and a detail panel for
 * the current hero that ShowProperty toggles. The mask field says whether the detail panel is
 * shown. HideProperty resets it and runs on open, on formation join or leave events, after setting
 * a header, and on the first press of the close button. Enabling the window closes UILeague and
 * disabling it reopens UILeague. Relation icons are placed with their sprites disabled, and a
 * coroutine enables them one frame later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UITeam : UIWin
{
    Team teamPage;
    HeroProperty heroProperty;

    GameObject btnChange;
    GameObject btnUE;
    UISprite btnBg;
    GameObject Tips;
    GameObject captainMask;

    public  GameObject setHeader { get; private set; }
    public  GameObject headerMark { get; private set; }

    Transform Detail;
    UILabel desc;
    Transform Chances;

    UILabel teamCommand;
    UILabel teamPower;
    UILabel level;
    UILabel life;
    UILabel attack;
    UILabel command;
    UILabel phyDef;
    UILabel magDef;
    /// <summary>
    /// True while the detail panel is shown; the close button and ShowProperty branch on it.
    /// </summary>
    bool mask;

    /// <summary>
    /// Set to this window in OnInit.
    /// </summary>
    public static UITeam instance { get; private set; }

    private void OnEnable()
    {
        UIManager.Instance().CloseWindow(WinID.UILeague);
    }

    private void OnDisable()
    {
        UIManager.Instance().OpenWindow(WinID.UILeague);
    }

    /// <summary>
    /// InitItem and InitList must find their widgets before HideProperty switches them off.
    /// </summary>
    protected override void OnInit()
    {
        base.OnInit();
        instance = this;
        InitItem();
        InitList();
        HideProperty();
        InitListeners();
    }

    private void InitListeners()
    {
        CSystemEventManager.AddListener(ESystemEventType.FormationUpdate, OnFormationUpdate);
        CSystemEventManager.AddListener(ESystemEventType.OnFormation, HideProperty);
        CSystemEventManager.AddListener(ESystemEventType.OutFormation, HideProperty);
    }

    /// <summary>
    /// Ignored while inactive; otherwise redraws the team page and the top info for the current
    /// hero.
    /// </summary>
    void OnFormationUpdate(object o)
    {
        if (gameObject.activeInHierarchy)
        {
            teamPage.Open(this);
            UpdateTopInfo(ModelView.Current.CurHero);
        }
    }

    void OnDestroy()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.FormationUpdate, OnFormationUpdate);
        CSystemEventManager.RemoveListener(ESystemEventType.OnFormation, HideProperty);
        CSystemEventManager.RemoveListener(ESystemEventType.OutFormation, HideProperty);
    }

    private void InitItem()
    {
        // Detail, Tips, Chances, the captain mask and both header buttons all start hidden.
        Detail = transform.FindChild("Bottom/Detail");
        Detail.gameObject.SetActive(false);
        desc = Detail.FindChild("Desc").GetComponent<UILabel>();
        level = Detail.FindChild("Level").GetComponent<UILabel>();
        life = Detail.FindChild("Life").GetComponent<UILabel>();
        attack = Detail.FindChild("Attack").GetComponent<UILabel>();
        command = Detail.FindChild("Command").GetComponent<UILabel>();
        phyDef = Detail.FindChild("PhyDef").GetComponent<UILabel>();
        magDef = Detail.FindChild("MagDef").GetComponent<UILabel>();
        btnChange = Detail.FindChild("BtnChange").gameObject;
        btnUE = Detail.FindChild("BtnUE").gameObject;
        btnBg = Detail.FindChild("BtnUE/BG").GetComponent<UISprite>();
        captainMask = Detail.FindChild("CaptainMask").gameObject;
        captainMask.SetActive(false);

        Transform Buttons = transform.FindChild("Top/Buttons");
        setHeader = Buttons.FindChild("BtnHeader").gameObject;
        setHeader.SetActive(false);
        headerMark = Buttons.FindChild("Header").gameObject;
        headerMark.SetActive(false);

        Tips = transform.FindChild("Bottom/Tips").gameObject;
        Tips.SetActive(false);
        Chances = transform.FindChild("Bottom/Chances");
        Chances.gameObject.SetActive(false);
        UIEventListener.Get(btnChange).onClick = (go) =>
        {
            // Leaves when CheckCDWithGray returns false or no hero is current.
            if (!Utils.CheckCDWithGray(go, 1))
            {
                return;
            }
            if (ModelView.Current.CurHero == null)
            {
                return;
            }
            // Opens the change window with the index of the selected formation member.
            UIManager.Instance().OpenWindow(WinID.UITeamChange, null, MonoSingleton<FormationDataManager>.instance.SelectMember);
        };

        UIEventListener.Get(setHeader).onClick = OnButton;
        UIEventListener.Get(btnUE).onClick = OnButton;

        teamCommand = transform.FindChild("Top/TeamCommand").GetComponent<UILabel>();
        teamPower = transform.FindChild("Top/TeamPower").GetComponent<UILabel>();

        GameObject BtnClose = transform.FindChild("Top/BtnClose").gameObject;
        UIEventListener.Get(BtnClose).onClick = (go) =>
        {
            // With the detail panel shown the first press only collapses it; otherwise it opens
            // UIHome.
            if (mask)
            {
                HideProperty();
            }
            else
            {
                UIManager.Instance().OpenWindow(WinID.UIHome);
            }
        };
    }

    private void InitList()
    {
        teamPage = transform.GetComponentInChildren<Team>();
        teamPage.Init();
        heroProperty = transform.GetComponentInChildren<HeroProperty>();
        heroProperty.Init();
        heroProperty.gameObject.SetActive(false);
    }

    protected override void OnOpen(params object[] args)
    {
        base.OnOpen(args);
        // On a fresh open with no selected formation unit, member 0 is selected before the page
        // draws.
        if (FromOpen && MonoSingleton<FormationDataManager>.instance.GetSelectedFormationUnit() == null)
        {
            MonoSingleton<FormationDataManager>.instance.SelectMember = 0;
        }
        teamPage.Open(this);
        teamCommand.text = string.Format("{0}/{1}", MonoSingleton<FormationDataManager>.instance.TeamCommand,
            MonoSingleton<CPlayerDataManger>.instance.CommandMax);
        teamPower.text = string.Format("{0}", MonoSingleton<FormationDataManager>.instance.TeamPower);

        if (FromOpen)
        {
            HideProperty();
        }
    }

    void OnButton(GameObject go)
    {
        // The header request is sent only if the check passes, the player meets the SystemLev
        // table's level, and the hero is not already the header; HideProperty runs after the
        // check, except on the early return.
        if (go == setHeader)
        {
            if (Utils.CheckCDWithGray(setHeader, 2))
            {
                var level = Config.Instance.GetColumn<int>(Config.Table.SystemLev, SystemSwitch.UntradeMissing, PID.Level);
                if (MonoSingleton<CPlayerDataManger>.instance.CheckLevel(level))
                {
                    var hero = ModelView.Current.CurHero;
                    FormationUnit currentHeader = MonoSingleton<FormationDataManager>.instance.GetFormationHeader();
                    if (hero == null || hero.onlyID == currentHeader.onlyID)
                    {
                        return;
                    }

                    MonoSingleton<FormationDataManager>.instance.SendSetHeaderReq(hero.onlyID);
                }
            }

            HideProperty();
        }
        else if (go == btnUE)
        {
            var info = ModelView.Current.CurHero;
            if (info == null)
            {
                return;
            }
            // Below max level the hero goes to the upgrade screen, otherwise to evolve; the
            // matching selection in HeroDataManager is cleared first.
            if (info.lev < info.MaxLev)
            {
                MonoSingleton<HeroDataManager>.instance.ClearUpgradeHero();
                UIManager.Instance().OpenWindow(WinID.UIHeroUE, null, ModelView.Current.CurHero, UIHeroUEType.Upgrade);
            }
            else
            {
                MonoSingleton<HeroDataManager>.instance.ClearEvolveHero();
                UIManager.Instance().OpenWindow(WinID.UIHeroUE, null, ModelView.Current.CurHero, UIHeroUEType.Evolve);
            }
        }
    }

    private void UpdateTopInfo(Hero hero)
    {
        // Any exception here is logged and not rethrown to the event or toggle that called it.
        try
        {
            teamCommand.text = string.Format("{0}/{1}", MonoSingleton<FormationDataManager>.instance.TeamCommand,
                MonoSingleton<CPlayerDataManger>.instance.CommandMax);
            teamPower.text = string.Format("{0}", MonoSingleton<FormationDataManager>.instance.TeamPower);

            // With no hero only the button sprite is reset; the stat labels keep their earlier
            // values.
            if (hero == null)
            {
                btnBg.spriteName = "shengji";
                return;
            }

            btnBg.spriteName = hero.lev < hero.MaxLev ? "shengji" : "jinghua";
            FormationUnit unit = MonoSingleton<FormationDataManager>.instance.GetFormationUnit(hero.onlyID);
            // The captain mask shows when the selected member index is 0.
            captainMask.SetActive(MonoSingleton<FormationDataManager>.instance.SelectMember == 0);
            life.text = string.Format("{0}", MonoSingleton<HeroDataManager>.instance.GetHP(hero, unit));
            phyDef.text = string.Format("{0}", MonoSingleton<HeroDataManager>.instance.GetPhyDefence(hero, unit));
            attack.text = string.Format("{0}", MonoSingleton<HeroDataManager>.instance.GetAttack(hero, unit));
            magDef.text = string.Format("{0}", MonoSingleton<HeroDataManager>.instance.GetMagDefence(hero, unit));
            level.text = string.Format("{0}：{1}", Config.Instance.GetTextById(13006), hero.lev);
            command.text = string.Format("{0}：{1}", Config.Instance.GetTextById(18107), hero.Command);
        }
        catch (System.Exception e)
        {
            Main.LogException(e);
        }
    }

    public void ShowProperty()
    {
        // Flips the panel state; a second call closes what the first opened.
        mask = mask ? false : true;
        Hero hero = ModelView.Current.CurHero;

        // With no current hero only mask flips and the panels are left as they were.
        if (hero != null)
        {
            UpdateTopInfo(hero);
            heroProperty.gameObject.SetActive(mask);
            Detail.gameObject.SetActive(mask);
            Chances.gameObject.SetActive(mask);
            if (mask)
            {
                if (ModelView.Current != null)
                {
                    // The model view shows a single hero while details are open and all heroes
                    // again when they close.
                    ModelView.Current.ShowSingle();
                }
                Tips.SetActive(false);
                heroProperty.Open(this, hero);
                desc.text = string.Format("{0}", Config.instance.GetTextById(hero.ProfessionDesID));
                ShowHeroRelation(hero);
            }
            else
            {
                if (ModelView.Current != null)
                {
                    ModelView.Current.ShowAll();
                }
                Tips.SetActive(true);
            }
        }
    }

    /// <summary>
    /// The object parameter lets this method serve directly as an event listener.
    /// </summary>
    public void HideProperty(object o = null)
    {
        mask = false;
        heroProperty.gameObject.SetActive(mask);
        Detail.gameObject.SetActive(mask);
        Chances.gameObject.SetActive(mask);
        if (ModelView.Current != null)
        {
            ModelView.Current.ShowAll();
        }
        Tips.SetActive(true);
    }

    void ShowHeroRelation(Hero hero)
    {
        MonoSingleton<HeroRelationData>.instance.UpdateRelationData(hero);
        List<HeroRelationData.RelationData> listRelationData = MonoSingleton<HeroRelationData>.instance.listRelationData;

        // Every relation item is hidden first, then one is shown per relation entry, so unused
        // items stay hidden.
        for (int i = 0; i < Chances.childCount; i++)
        {
            Chances.GetChild(i).gameObject.SetActive(false);
        }

        for (int i = 0; i < listRelationData.Count; i++)
        {
            // If there are more relations than child items, the extra entries are logged and
            // dropped.
            if (i >= Chances.childCount)
            {
                Main.LogError("No enough item");
                break;
            }

            Chances.GetChild(i).gameObject.SetActive(true);
            UISprite iconSprite = Chances.GetChild(i).Find("Icon").GetComponent<UISprite>();
            // The atlas is picked by relation type; other types keep the atlas already set.
            if (listRelationData[i].type == ChanceType.Hero)
            {
                iconSprite.atlas = DAtlas.GetAtlas("AtlasHeroChance");
            }
            else if (listRelationData[i].type == ChanceType.Equip)
            {
                iconSprite.atlas = DAtlas.GetAtlas("AtlasEquip");
            }
            iconSprite.spriteName = listRelationData[i].icon;
            // Disabled here and enabled by RefreshIcons one frame later.
            iconSprite.enabled = false;
            Utils.SetButtonColor(Chances.GetChild(i).gameObject, listRelationData[i].isActive);

            UIEventListener.Get(Chances.GetChild(i).gameObject).onClick = go =>
            {
                int index = 0;
                // The index is parsed from the clicked child's name; a non-numeric name gives 0.
                int.TryParse(go.name, out index);
                UIManager.Instance().OpenWindow(WinID.UIHeroRelation, null, hero, index);
            };
        }

        StartCoroutine(RefreshIcons());
    }

    IEnumerator RefreshIcons()
    {
        // Waits one frame, then reads the relation list again and enables the icon of each
        // matching child.
        yield return null;
        List<HeroRelationData.RelationData> listRelationData = MonoSingleton<HeroRelationData>.instance.listRelationData;

        for (int i = 0; i < listRelationData.Count; i++)
        {
            if (i >= Chances.childCount)
            {
                Main.LogError("No enough item");
                break;
            }

            Chances.GetChild(i).gameObject.SetActive(true);
            UISprite iconSprite = Chances.GetChild(i).Find("Icon").GetComponent<UISprite>();
            iconSprite.enabled = true;
        }
    }
}
