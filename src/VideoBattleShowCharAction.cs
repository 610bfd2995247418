/*
 * Battle actions that replay a recorded battle. Each one is a CBattleActionBase whose DoExecute
 * receives a continuation cb. Some set battle state directly (round count, charm, goddess) or
 * bring the shown characters in line with a wanted list and continue at once. Others call cb only
 * after a UI event, a matching player move, a delay or a plot finishes, so the sequence pauses
 * until then.
 */
using UnityEngine;
using System.Collections.Generic;

public class VideoBattleShowCharAction : CBattleActionBase {

    List<int> listNew;
    int camp;

	public VideoBattleShowCharAction(int camp,List<int> listNew)
    {
        this.listNew = listNew;
        this.camp = camp;
    }

    /// <summary>
    /// Compares the team indices on the camp's grids with listNew, where camp 1 means the player's
    /// army and anything else the enemy. For example, current {0,1,2} and new {1,2,3} add 3 and
    /// remove 0. Each index is used as a position in the camp's character data, and out-of-range
    /// indices are logged and skipped.
    /// </summary>
    protected override void DoExecute(VoidCallback cb)
    {
        Grid[] grids = null;

        if (camp == 1)
        {
            grids = Battle.Instance.GetGrids(HeroEraProto.CampType.camp_type_My_Army);
        }
        else
        {
            grids = Battle.Instance.GetGrids(HeroEraProto.CampType.camp_type_Enemy);
        }
            
        List<int> addList = new List<int>();
        List<int> removeList = new List<int>();
        List<int> curList = new List<int>();
        //get cur list
        for (int i = 0; i < 9; i++)
        {
            var entity = grids[i].Entity;
            if (entity == null)
                continue;
            
            curList.Add(entity.TeamIndex);
        }

        //get remove list
        foreach (var item in curList)
        {
            if (!this.listNew.Contains(item))
            {
                removeList.Add(item);
            }
        }

        //get add list
        foreach (var item in this.listNew)
        {
            if (!curList.Contains(item))
            {
                addList.Add(item);
            }
        }

        //begin add
        var cfg = MonoSingleton<BattleVideo>.instance.GetCharacterData(this.camp);

        foreach (var item in addList)
        {
            if (item >= cfg.Count)
            {
                Debug.LogError("wrong data num");
                continue;
            }
            var v = cfg[item];
                
			MonoSingleton<BattleVideo>.instance.AddCharacter(this.camp, v.teamIndex, v.templateID, v.hp, v.quality, v.gridIndex);
        }

        //begin remove
        foreach (var item in removeList)
        {
            if (item >= cfg.Count)
            {
                Debug.LogError("wrong data num");
                continue;
            }
            var v = cfg[item];

            if (v == null)
            {
                Debug.LogError("data is null");
                continue;
            }

            MonoSingleton<BattleVideo>.instance.RemoveCharacter(this.camp, v.teamIndex);
        }

        if (cb != null)
            cb();
    }
}

public class VideoBattleRoundAction : CBattleActionBase 
{
    float delay;
    int round;

    public VideoBattleRoundAction(int round,float delay)
    {
        this.delay = delay;
        this.round = round;
    }

    protected override void DoExecute(VoidCallback cb)
    {
        // The round counter is advanced before OnRoundStart, and cb runs only after the delay
        // passed to OnEnd.
        Battle.Instance.FightRoundNum += 1;
        Battle.Instance.OnRoundStart();
        OnEnd(delay, () =>
            {
                if (cb != null)
                    cb();
            });
    }
}

public class VideoBattleBeautyAction : CBattleActionBase
{
    int charm;
    int beauty;

    public VideoBattleBeautyAction(int beauty,int charm)
    {
        this.beauty = beauty;
        this.charm = charm;
    }

    protected override void DoExecute(VoidCallback cb)
    {
        // Only charm is applied; beauty is stored but not used here.
        Battle.Instance.CharismaValue = charm;
        if (cb != null)
            cb();
    }
}

public class VideoBattleSetBeautyAction : CBattleActionBase
{
    int camp;
    int templateID;

    public VideoBattleSetBeautyAction(int camp, int templateID)
    {
        this.camp = camp;
        this.templateID = templateID;
    }

    protected override void DoExecute(VoidCallback cb)
    {
        Battle.Instance.SetVideoGoddess((HeroEraProto.CampType)camp, templateID);
        if (cb != null)
            cb();
    }
}

public class VideoBattleWaitForGoddessAttack : CBattleActionBase 
{
    public VideoBattleWaitForGoddessAttack(int time)
    {
            
    }

    protected override void DoExecute(VoidCallback cb)
    {
        Callback<object> goddessAttackUI = null;
        // The handler removes itself before continuing, so cb runs once for the first
        // GoddessAttackUI event.
        goddessAttackUI = o =>
            {
                CSystemEventManager.RemoveListener(ESystemEventType.GoddessAttackUI, goddessAttackUI);
                if (cb != null)
                    cb();
            };
        CSystemEventManager.AddListener(ESystemEventType.GoddessAttackUI, goddessAttackUI);
        // The sequence object handed to the delegate is destroyed there.
        SequencerPlay.PlaySysSeq("SeqWaitForGodAtk", null, UICamera.currentCamera.transform, null, sequencer =>
            {
                if (sequencer)
                {
                    Object.Destroy(sequencer);
                }
            }, false);
    }
}

public class VideoBattleWaitForMove : CBattleActionBase
{
    int camp = 0;
    int from = 0;
    int to = 0;

    public VideoBattleWaitForMove(int c, int from, int to)
    {
        this.camp = c;
        this.from = from;
        this.to = to;
    }

    protected override void DoExecute(VoidCallback cb)
    {
        // After the wait sequence starts, input is unlocked and a MoveValidator is installed. Only
        // a move whose from, to and camp match ftc[0..2] relocks the battle, destroys the
        // sequence, clears the validator and continues; any other move is rejected.
        SequencerPlay.PlaySysSeq("SeqWaitForMove", null, UICamera.currentCamera.transform, null,
        sequencer =>
            {
                Battle.Instance.UnLocked();
                Battle.Instance.MoveValidator = ftc =>
                    {
                        if (from == ftc[0] && to == ftc[1] && camp == ftc[2])
                        {
                            Battle.Instance.Locked();
                            if (sequencer)
                            {
                                Object.Destroy(sequencer);
                            }
                            Battle.Instance.MoveValidator = null;
                            if (cb != null)
                                cb();
                            return true;
                        }
                        return false;
                    };
            },false);
    }
}

public class VideoBattlePlotPlayAction : CBattleActionBase
{
    int plotID = 0;
    public VideoBattlePlotPlayAction(int plotID)
    {
        this.plotID = plotID;
    }

    protected override void DoExecute(VoidCallback cb)
    {
        // cb is handed to the plot player, so the action ends when the plot calls back.
        UIStoryMode.PlayPlot(plotID, cb);
    }
}
