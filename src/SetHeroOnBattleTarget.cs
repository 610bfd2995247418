/*
 * Sets the step's target to the battle button of the team-change slot whose index is the formation
 * number from FormationDataManager.
 */
using UnityEngine;
using EventID;

public class SetHeroOnBattleTarget : SetGuideTarget
{
    protected override void FindTargetPath()
    {
        int index = FormationDataManager.instance.GetFormationNum();
		string formationHero = string.Format("UITeamChange/ChangeHero/Current/{0}/Objs/BtnBattle", index);
        guideStep.targetPath = formationHero;
    }
}
