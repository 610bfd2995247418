/*
 * Turns a list of server battle records into a queue of battle actions and plays them one after
 * another, with each action calling back when it is done so the next one can start. Play rebuilds
 * the shared static queue. While a battle video is playing, VerifyBattleVideoPlaying can swap
 * records for replay-only actions. Play then starts PlayNext. All state is static, so only one
 * playback runs at a time, and a new Play call raises a generation counter that makes callbacks
 * from the previous run do nothing. Playback ends through the onFinish callback when the queue
 * empties, a skip is requested or an action throws.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class ActionPlayer
{
    //  所有action对应的数据
    private static List<CBattleActionBase> actionList = new List<CBattleActionBase>();
    /// <summary>
    /// Called when the queue runs out, when IsSkip is set, and after an exception in PlayNext; each
    /// Play call replaces it.
    /// </summary>
    private static VoidCallback onFinished;
    private static IEnumerator<CBattleActionBase> actionItr;
    private static uint CurrendRound = 0;
    /// <summary>
    /// Raised by every Play. Each Execute callback captures the value current at dispatch and only
    /// advances if no later Play has started, so an action from an old run that finishes late
    /// cannot drive the new queue.
    /// </summary>
    private static int playGeneration = 0;

    public static bool IsSkip { private get; set; }
    public static System.Action SkipCallback { private get; set; }
    /// <summary>
    /// Set to the number of queued actions and lowered by one after each action is dispatched, so
    /// it counts the actions not yet started.
    /// </summary>
    public static int testServerDataCount = 0;

    public static void Play(List<HeroEraProto.WarData> fightData, VoidCallback onFinish)
    {   
        playGeneration++;
        onFinished = onFinish;
        actionList.Clear();
        IsSkip = false;
        SkipCallback = null;
        CBattleActionBase aciton = null;

        // One record can yield up to two actions: a move when the grid changes, then either a
        // skill or, if there is no skill but data entries exist, a special effect. A record with
        // none of these adds nothing.
        for (int i = 0; i < fightData.Count; i++)
        {
            HeroEraProto.WarData warData = fightData[i];
            // 在播放战斗录像的时候会额外播放一些动画，例如：男神出场动画，剧情动画...
            if (VerifyBattleVideoPlaying(warData, i))
            {
                continue;
            }

            // 移动action数据创建
            if (warData.new_grid_id != warData.old_grid_id)
            {
                aciton = new CBattleMoveAction((HeroEraProto.CampType)warData.camp_id, warData.old_grid_id, warData.new_grid_id);
                actionList.Add(aciton);
            }
            // 技能攻击action数据的创建
            if (warData.skill_id > 0)
            {
                aciton = new CBattlePlaySkillAction((HeroEraProto.CampType)warData.camp_id, warData.new_grid_id,
                    warData.skill_id, warData.data, warData.anger_value);
                actionList.Add(aciton);   
            }
            // 特效action数据创建
            else if (warData.data.Count > 0)
            {
                aciton = new CBattleSpecialEffectAction((HeroEraProto.CampType)warData.camp_id ,warData.new_grid_id, 
                    warData.data, warData.anger_value);
                actionList.Add(aciton);  
            }
        }
        testServerDataCount = actionList.Count;
        // PlayNext pulls one action at a time from this enumerator over the shared list.
        actionItr = actionList.GetEnumerator();
        actionItr.Reset();
        PlayNext();
    }

    /// <summary>
    /// Returns true when the record has been handled by the replay layer and must not become normal
    /// actions; outside replay it always returns false. The record's fields are reused per special
    /// action: old_grid_id carries a round number, a grid, a previous damage value or a plot index,
    /// and new_grid_id carries a new damage value.
    /// </summary>
    private static bool VerifyBattleVideoPlaying(HeroEraProto.WarData warData, int index)
    {
        if (MonoSingleton<BattleVideo>.instance.PlayingStatus)
        {
            BattleVideo.WarRoundData roundData = MonoSingleton<BattleVideo>.instance.GetWarRoundData(index);
			// A missing round record drops the entry entirely rather than playing it as a normal
			// action.
			if(roundData == null)
			{
				Debug.LogError("wrong index");
				return true;
			}
			
            if (roundData.specialAction == BattleVideo.SpecialAction.None)
            {
                return false;
            }

            if (roundData.specialAction == BattleVideo.SpecialAction.CharacterChange)
            {
                ShowAndHideCharacter(index, warData);
                return true;
            }

            if (roundData.specialAction == BattleVideo.SpecialAction.Round)
            {
                int round = warData.old_grid_id;
                actionList.Add(new VideoBattleRoundAction(round, MonoSingleton<BattleVideo>.instance.RoundWaitingTime));
                return true;
            }

            if (roundData.specialAction == BattleVideo.SpecialAction.SetBeauty)
            {
                int campType = warData.camp_id;
                int gridID = warData.old_grid_id;
                actionList.Add(new VideoBattleSetBeautyAction(campType, gridID));

                return true;
            }

            if (roundData.specialAction == BattleVideo.SpecialAction.UpdateBeauty)
            {
                int oldDamage = warData.old_grid_id;
                int newDamage = warData.new_grid_id;
                actionList.Add(new VideoBattleBeautyAction(oldDamage, newDamage));

                return true;
            }

			if(roundData.specialAction == BattleVideo.SpecialAction.Plot)
			{
				int randomIndex = warData.old_grid_id;
				actionList.Add(new VideoBattlePlotPlayAction(randomIndex));
				return true;
			}
			
			if (roundData.specialAction == BattleVideo.SpecialAction.WaitForGoddess)
			{
				actionList.Add(new VideoBattleWaitForGoddessAttack(-1));
				return true;
			}

            if (roundData.specialAction == BattleVideo.SpecialAction.WaitForMove)
            {
                actionList.Add(new VideoBattleWaitForMove(warData.camp_id, warData.old_grid_id, warData.new_grid_id));
                return true;
            }
        }

        return false;
    }

    static void ShowAndHideCharacter(int index, HeroEraProto.WarData warData)
    {
        //由于manager处理的是AI信息，而并不是unity3d的gameobject，所以无法知道当前角色实际位置的信息
        //因此从视频数据结构中直接找信息
        BattleVideo.WarRoundData roundData = MonoSingleton<BattleVideo>.instance.GetWarRoundData(index);

        if (roundData == null)
        {
            return;
        }

        // Each set bit of the mask becomes a character slot index, e.g. mask 6 gives slots [1, 2].
        List<int> heroIDList = MaskToList(roundData.characterMask);
        actionList.Add(new VideoBattleShowCharAction(warData.camp_id, heroIDList));
    }

    /// <summary>
    /// Returns the zero-based positions of the set bits in ascending order, e.g. mask 5 (binary
    /// 101) gives [0, 2]. A zero or negative mask gives an empty list because the condition bit
    /// &lt;= mask fails at once.
    /// </summary>
    static List<int> MaskToList(int mask)
    {
        List<int> list = new List<int>();
        int position = 0;
        for (int bit = 1; bit <= mask; bit <<= 1)
        {
            if ((bit & mask) > 0)
            {
                list.Add(position);
            }
            position++;
        }

        return list;
    }

    /// <summary>
    /// Advances the queue by one action. The action's Execute gets a callback that re-enters
    /// PlayNext when it completes, so playback is a chain of callbacks rather than a loop. IsSkip
    /// is checked before each action and ends playback through onFinished. A set SkipCallback is
    /// called instead of advancing, and onFinished is not called in that case.
    /// </summary>
    private static void PlayNext()
    {
        try
        {
            if (IsSkip)
            {
                OnFinished();
                return;
            }

            if (SkipCallback != null)
            {
                SkipCallback();
                return;
            }

            if (!actionItr.MoveNext())
            {
                OnFinished();
                return;
            }

            int generation = playGeneration;
            actionItr.Current.Execute(() => { if (generation == playGeneration) PlayNext(); });
            testServerDataCount--;
        }
        catch (System.Exception ex)
        {
            // An exception ends playback through onFinished before it is logged, so the caller is
            // not left waiting for a finish that never comes.
            OnFinished();
            Main.LogException(ex);
        }
      
    }

    private static void OnFinished()
    {
        if (onFinished != null)
        {
            onFinished();
        }
    }

}
