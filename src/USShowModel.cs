/*
 * Sequencer event that loads a battle team member's model and stages it under this event's object.
 * SetTarget turns a role ID into a model ID and spawns the model from the pool. It makes the model
 * the timeline's affected object, resets its local transform to face 180 degrees around y, moves
 * it to the UI layer and sets its material color to white. FireEvent then enables the Animation
 * found under the affected object, and PauseEvent destroys every child of this object.
 */
using System;
using UnityEngine;

[USequencerFriendlyName("USShowModel")]
[USequencerEvent("ShowModel/USShowModel")]
public class USShowModel : USEventBase
{
      //显示的模型所挂的父节点
	public void SetTarget(string roleID)
    {
		
			int modelID = GetTargetModel (roleID);
			if (modelID < 0) {
				return;
			}

			ResourceMgr.Instance.SpawnByPool (modelID.ToString (), "@", (go) => {
				if (go == null)
					return;

				//变回原来的颜色
				SkinnedMeshRenderer skinnedMeshRenderer = Utils.GetChild<SkinnedMeshRenderer>(go.transform);
				if(skinnedMeshRenderer && skinnedMeshRenderer.material)
				{
					skinnedMeshRenderer.material.SetColor("_Color", Color.white);
				}
				TimelineContainer.AffectedObject = go.transform;
				go.transform.parent = transform;
				go.transform.localPosition = Vector3.zero;
				go.transform.localScale = Vector3.one;
				go.transform.localEulerAngles = new Vector3 (0, 180, 0);
				Utils.SetLayer (go, Utils.LayerUI);
			}, GamePoolType.Temp, true);	
    }

	public override void FireEvent()
	{
		Animation anim = AffectedObject.GetComponentInChildren<Animation>();
		if(anim != null)
		{
			anim.enabled = true;
		}
	}

    int GetTargetModel(string strID)
    {
        if (string.IsNullOrEmpty(strID))
            return -1;

        int playerID;
        if (int.TryParse(strID, out playerID))
        {
			HeroEraProto.CampType campID = HeroEraProto.CampType.camp_type_My_Army;
            // Positive IDs map to the own-army camp and negative ones to the enemy camp with the
            // sign dropped, e.g. -3 looks up enemy member 3; 0 only logs and is then looked up
            // as-is in the own camp.
            if (playerID == 0)
            {
                Main.Log("TODO: SUPPORT 旁白对象!!!");
            }
            //--敌方
            else if (playerID < 0)
            {
                playerID = -playerID;
				campID = HeroEraProto.CampType.camp_type_Enemy;
            }
			return Battle.Instance.GetTeamMemberModelID(playerID, campID);
        }
		else
			Main.LogWarning(string.Format("the targetID:{0} is not support now!!!", strID));

		return -1;
    }

	public override void ProcessEvent( float deltaTime )
	{
	}

	public override void PauseEvent()
	{
		for(int i = 0; i < transform.childCount; ++i)
		{
			UnityEngine.Object.Destroy(transform.GetChild(i).gameObject);
		}
	}

	public static void SetTarget(USSequencer retSeq, string roleID)
	{
		// The static overload drives the first USShowModel found under the sequencer and does
		// nothing if there is none.
		USShowModel showCmp = retSeq.GetComponentInChildren<USShowModel>();
		if(showCmp)
		{
			showCmp.SetTarget(roleID);
		}
	}
}
