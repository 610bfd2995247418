/*
 * Victory panel for a dungeon battle. It shows the stars earned, the bonus percentage for that
 * star count, the gold and prestige rewards, and an optional three-star tip. Child widgets are
 * found on the first call to either public method, and the tip label is hidden at that point.
 */
using UnityEngine;
using cmd;
using HeroEraProto;

public class CDungeonBattleSuccessUIPnael : MonoBehaviour 
{
    private CStar getStar;
    private System.Collections.Generic.List<GameObject> getStarList_;
    private UILabel labelGetStarAdd_;
    private UILabel labelRewardGetGold_;
    private UILabel labelRewardGetPrestige_;

    private UILabel labelFirstGetThreeTip_;

    private Transform hTransform;

    private bool isRead = false;
    private void Init()
    {
        if(isRead)
        {
            return;
        }
        isRead = true;
        hTransform = this.transform;

        GameObject goImageParent = CUtilityFunction.FindLastLayerChildren(hTransform, "star", 3);
        getStar = Utils.SafeGetComponent(goImageParent, typeof(CStar)) as CStar;

        labelGetStarAdd_ = CUtilityFunction.GetUILabelFindChildren(hTransform.gameObject, "label_add_precent");
        labelRewardGetGold_ = CUtilityFunction.GetUILabelFindChildren(hTransform.gameObject, "goldCount");
        labelRewardGetPrestige_ = CUtilityFunction.GetUILabelFindChildren(hTransform.gameObject, "presCount");
        labelFirstGetThreeTip_ = CUtilityFunction.GetUILabelFindChildren(hTransform.gameObject, "label_info");
        labelFirstGetThreeTip_.enabled = false; 
    }

    
	/// <summary>
	/// Sets the stars and shows the bonus label only when the star count carries a nonzero bonus; a
	/// bonus of 15 reads as the configured text, a colon and 15%. A zero bonus hides the label.
	/// </summary>
	public void SetShowGetStarCount(int getStarCount)
	{
        this.Init();
        getStar.SetStar(getStarCount);
        // 显示星星数对应的加成信息
        int precentStarAdd = MonoSingleton<CDungeonFinishDataManager>.Instance().GetAddPrecentCountByStar(getStarCount);
        if (precentStarAdd != 0)
        {
            if (!this.labelGetStarAdd_.enabled)
                labelGetStarAdd_.enabled = true;

            labelGetStarAdd_.text = Config.Instance.GetTextById(18114) + "：" + precentStarAdd + "%";
        }
        else if (labelGetStarAdd_.enabled)
        {
            labelGetStarAdd_.enabled = false;
        }
        
	}

    /// <summary>
    /// Writes both reward counts, shows the three-star tip only when asked, and hides it otherwise.
    /// </summary>
    public void SetGetReward(int getPrestigeCount, int getGoldCount, bool isShowThreeStarTip)
    {
        this.Init();
        labelRewardGetPrestige_.text = getPrestigeCount.ToString();
        labelRewardGetGold_.text = getGoldCount.ToString();

        if(isShowThreeStarTip)
        {
            labelFirstGetThreeTip_.enabled = true;
        }else
        {
            labelFirstGetThreeTip_.enabled = false;
        }
    }
}
