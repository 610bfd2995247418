/*
 * Points the guide step at the model under the selected team member's node; the trailing '.' makes
 * GuideStep take its Model child.
 */
using UnityEngine;
using EventID;

public class SetCurHeroTarget : SetGuideTarget
{
    protected override void FindTargetPath()
    {        
		string path = string.Format("Models/Team/Team{0}.",
		                            FormationDataManager.instance.SelectMember);
        guideStep.targetPath = path;
    }
}
