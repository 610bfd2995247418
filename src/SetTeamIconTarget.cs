/*
 * Targets the team icon at the first index FormationDataManager reports as outside the formation.
 * With a null or empty list, targetPath is left unchanged.
 */
using UnityEngine;
using EventID;

public class SetTeamIconTarget : SetGuideTarget
{
    protected override void FindTargetPath()
    {
        var indexList = FormationDataManager.instance.GetNotFormationIndex();
        if (indexList != null && indexList.Count > 0)
        {
            string notFormationHero = string.Format("UITeam/Top/Team/TeamIcons/Current/{0}", indexList[0]);
            guideStep.targetPath = notFormationHero;
        }
    }
}
