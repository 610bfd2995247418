/*
 * Top bar showing league level, gold, diamonds, energy against its VIP cap, and a prestige
 * progress bar, plus an optional back button. It listens for league attribute changes from Awake
 * until OnDestroy. It refreshes on each change and on each enable, and finds its child widgets
 * once through Init. A back-button click is forwarded to delegatePressTopBack when one is set.
 */
using UnityEngine;
using HeroEraProto;
public class CDunTopLeague : MonoBehaviour
{
    private UILabel labelLeagueLevel_;
    private UILabel labelDiamond_;
    private UILabel labelGold_;
    private UILabel labelPveEn_;
    private UISprite spriteUpdatePrestige_;
    private UISprite spriteUpdatePrestigeBg_;

    /// <summary>
    /// Can be assigned beforehand; otherwise InitLeague looks for a child named buttonBack.
    /// </summary>
    [HideInInspector]
    public GameObject buttonBack_;
    public PressTopBack delegatePressTopBack;

    private bool isRead = false;
    /// <summary>
    /// Wanted back-button visibility, reapplied on each refresh.
    /// </summary>
    private bool isShowBack = true;
    public delegate void PressTopBack(GameObject go);
    private void Awake()
    {
        CSystemEventManager.AddListener(ESystemEventType.EN_LEAGUE_ATTRIBUTE_CHANGE, OnTopTitleInfoEventHandler);
    }
    private void Init()
    {
        if(isRead)
        {
            return;
        }
        isRead = true;
        this.InitLeague();
    }
    void  OnDestroy ()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.EN_LEAGUE_ATTRIBUTE_CHANGE, OnTopTitleInfoEventHandler);
    }

    private void InitLeague()
    {
        GameObject goB = this.gameObject;
        labelLeagueLevel_ = CUtilityFunction.GetUILabelFindChildren(goB, "label_level");
        labelDiamond_ = CUtilityFunction.GetUILabelFindChildren(goB, "label_diamond");
        labelGold_ = CUtilityFunction.GetUILabelFindChildren(goB, "label_gold");
        labelPveEn_ = CUtilityFunction.GetUILabelFindChildren(goB, "label_pveEnergy");
        spriteUpdatePrestige_ = CUtilityFunction.GetUISpriteFindChildren(goB, "sprite_fg");
        spriteUpdatePrestigeBg_ = CUtilityFunction.GetUISpriteFindChildren(goB, "sprite_bg");

        if (buttonBack_ == null)
        {
            buttonBack_ = CUtilityFunction.GetGameObjectFindChild(goB, "buttonBack");
        }
        if (buttonBack_ != null)
        {
            UIEventListener.Get(buttonBack_).onClick = OnPressTopBack;
        }
    }

    private void OnPressTopBack(GameObject go)
    {
        if(delegatePressTopBack != null)
        {
            delegatePressTopBack(go);
        }
    }

    private void OnTopTitleInfoEventHandler(object obj)
    {
        //每次刷新都获取一下vip等级
        int vip = MonoSingleton<CPlayerDataManger>.Instance().leagueBasicInfo.vip_level;
        // While the object is inactive, changes are skipped; OnEnable refreshes the bar once it is
        // shown again.
        if (!gameObject.activeInHierarchy)
        {
            //info not update
            return;
        }
        // Brings the button in line with isShowBack; the block below refreshes the labels either
        // way.
        if (buttonBack_ != null && buttonBack_.activeSelf != isShowBack)
            buttonBack_.SetActive(isShowBack);
        {
            LeagueBasicInfo leagueInfo = MonoSingleton<CPlayerDataManger>.Instance().leagueBasicInfo;
            labelLeagueLevel_.text = leagueInfo.league_level.ToString();
            labelGold_.text = leagueInfo.gold.ToString();
            labelDiamond_.text = leagueInfo.diamond.ToString();
            // The energy cap comes from the VIP privileges row for the current VIP level, or -1
            // when that value is missing.
            labelPveEn_.text = leagueInfo.pve_energy + "/" + Config.Instance.GetColumn<int>(Config.Table.VipPrivileges, vip, PID.TiliMax, -1);
            int leaPrestige = Config.Instance.GetColumn<int>(Config.Table.LeaguePrestige, leagueInfo.league_level, PID.LevelUpPrestige, 0);
            // Zero means no prestige target was found for this level, so the bar keeps its current
            // scale and no division by zero occurs.
            if (leaPrestige != 0)
            {
                // The bar's width is the prestige fraction of the background width: 300 of 600
                // prestige with a background x-scale of 200 gives 100.
                float scalePresX = (float)leagueInfo.prestige / (float)leaPrestige * spriteUpdatePrestigeBg_.transform.localScale.x;
                spriteUpdatePrestige_.transform.localScale = new Vector3(scalePresX, spriteUpdatePrestige_.transform.localScale.y,
                spriteUpdatePrestige_.transform.localScale.z);
            }
        }
    }

    void OnEnable()
    {
        Init();
        // Init runs first so the labels exist before the refresh fills them.
        OnTopTitleInfoEventHandler(null);
    }

    /// <summary>
    /// Stores the choice so later refreshes keep it, and calls Init first so buttonBack_ can be
    /// found.
    /// </summary>
    public void SetShowBack(bool mark)
    {
        isShowBack = mark;
        Init();
        buttonBack_.SetActive(mark);
    }
}
