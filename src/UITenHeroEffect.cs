/*
 * Plays the ten-hero summon reveal: ten icons fly into the five slots of the summon window's hero
 * grid in three staggered waves, then the window closes and a caller callback runs. InitItem reads
 * the five slot positions, plus a matching set moved to the x of RightTarget. OnOpen fills the
 * icons, hides the real grid and starts wave one. Each wave method starts one tween, schedules
 * itself again by name with Invoke and advances currentMoveIndex until five have started. The
 * onComplete of the last icon started calls a delegate that resets the index and starts the next
 * wave.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class UITenHeroEffect : UIWin
{
    #region 参数
    /// <summary>
    /// Ten icons share five slots. Items 6 to 10 take the slots first and then slide to the right
    /// targets, and items 1 to 5 then take the same slots.
    /// </summary>
    private const int itemNum = 10;
    private const int targetNum = 5;
    private const int itemPreLen = 4;
    /// <summary>
    /// Delay between starting two icons' tweens. Every tween lasts MoveDuration, so icons finish in
    /// the order they started.
    /// </summary>
    private float MoveDelay = 0.2f;
    private float MoveDelayRight = 0.1f;
    private float MoveDuration = 0.4f;
    #endregion
    #region 控件
    private HeroIconItem[] heroIcons = new HeroIconItem[itemNum];
    Transform heroIconParent;
    #endregion
    #region 逻辑
    private Vector3[] transMoveTargetsDown = new Vector3[targetNum];
    private Vector3[] transMoveTargetsRight = new Vector3[targetNum];

    //first 5
    private int currentMoveIndex = 0;

    /// <summary>
    /// Links of the chain: each is set in OnOpen and fires from the last tween of one wave to reset
    /// currentMoveIndex and start the next.
    /// </summary>
    private Action moveDownForFirst5Finish;
    private Action moveRightForFirst5Finish;
    private Action moveDownForLast5Finish;

    //回调
    private Action recallFinish;
    #endregion

    protected override void OnInit()
    {
        base.OnInit();

        InitItem();
    }

    private void InitItem()
    {
        for (int i = 0; i < itemNum; i++)
        {
            heroIcons[i] = transform.Find("Root/Item" + (i + 1).ToString()).GetComponent<HeroIconItem>();
        }
        //召唤界面
        UIHeroSummon win = (UIHeroSummon)UIManager.GetUI(WinID.UIHeroSummon);
        // The slot positions are the world positions of this node's first five children; if the
        // node is missing, all targets stay at Vector3.zero.
        Transform tet = win.transform.Find("Bottom/HeroIcons/Content/Current");
        if (tet)
        {
            for (int i = 0; i < targetNum; i++)
            {
                transMoveTargetsDown[i] = tet.GetChild(i).position;
            }
            Transform target = transform.Find("RightTarget");
            for (int i = 0; i < targetNum; ++i)
            {
                Vector3 v = this.transMoveTargetsDown[i];
                // Right targets keep each slot's y and z and take only the x of RightTarget, so
                // icons slide horizontally.
                transMoveTargetsRight[i] = new Vector3(target.position.x, v.y, v.z);
            }
        }

        heroIconParent = win.transform.Find("Panel/Bottom/HeroIcons/Content");
    }

    protected override void OnOpen(object[] args)
    {
        //清除图标缩放
        for (int i = 0; i < itemNum; i++)
        {
            // Zero scale hides every icon until its ValueTo tween grows it to one.
            heroIcons[i].transform.localPosition = Vector3.zero;
            heroIcons[i].transform.localScale = Vector3.zero;
        }
        //隐藏召唤界面hero grid
        heroIconParent.gameObject.SetActive(false);

        // args must be exactly the hero list and the finish callback, and the list must hold
        // exactly ten heroes; otherwise an error is logged and no animation starts.
        if (args.Length != 2)
        {
            Main.LogError("wrong param");
            return;
        }
        List<Hero> heroList = (List<Hero>)args[0];
        recallFinish = (Action)args[1];
        if (heroList.Count != heroIcons.Length)
        {
            Main.LogError("wrong length");
            return;
        }
        for (int i = 0; i < heroList.Count; i++)
        {
            heroIcons[i].Open(this, heroList[i].templateID, heroList[i]);
            heroIcons[i].Icon = heroList[i].icon;
            heroIcons[i].EnableIcon = true;
            heroIcons[i].EnableQuality = true;
            heroIcons[i].QualityNum = heroList[i].QualityPerformance > 0 ? string.Format("+{0}", heroList[i].QualityPerformance) : string.Empty;
            heroIcons[i].Quality = BagGoods.GetIconOfQualityType(heroList[i].qualityType);
            heroIcons[i].Profession = BagGoods.GetProfessionIcon(heroList[i].baseHero.profession);
        }

        currentMoveIndex = 0;

        moveDownForFirst5Finish = delegate()
        {
            currentMoveIndex = 0;
            MoveRightForFirst5();
        };

        moveRightForFirst5Finish = delegate()
        {
            currentMoveIndex = 0;
            MoveDownForLast5();
        };

        moveDownForLast5Finish = delegate()
        {
            currentMoveIndex = 0;
            AnimFinish();
        };

        MoveDownForFirst5();
    }

    private void MoveDownForFirst5()
    {
        if (currentMoveIndex >= targetNum)
        {
            return;
        }
        DoMoveDownForFirst5();
        // Invoke by method name runs this again after MoveDelay. The increment below runs first,
        // so the next run animates the next index, and the check above stops after five.
        Invoke("MoveDownForFirst5", MoveDelay);
        currentMoveIndex++;
    }

    private void DoMoveDownForFirst5()
    {
        Action<iTween, object> onComplete = delegate(iTween it, object obj)
        {
            // it.name is the GameObject's name, Item1 to Item10 as looked up in InitItem, so
            // Substring(4) leaves its number; Item10 gives 10.
            int current = int.Parse(it.name.Substring(4));
            // Wave one moves indices 5 to 9, which are Item6 to Item10. Item10 starts last, so its
            // completion means the wave is done.
            if (current == itemNum && moveDownForFirst5Finish != null)
            {
                moveDownForFirst5Finish();
            }
        };

        Action<iTween, object> onUpdate = delegate(iTween it, object obj)
        {
            GameObject go = it.gameObject;
            // ValueTo's onupdate passes the current interpolated Vector3, which is applied as
            // scale so the icon grows from zero to full size during its move.
            go.transform.localScale = (Vector3)obj;
        };

        iTween.MoveTo(heroIcons[currentMoveIndex + targetNum].gameObject, iTween.Hash(
            "position", transMoveTargetsDown[currentMoveIndex],
            "time", MoveDuration,
            "oncomplete", onComplete,
            "easetype", iTween.EaseType.easeInOutQuad));

        iTween.ValueTo(heroIcons[currentMoveIndex + targetNum].gameObject, iTween.Hash(
            "from", Vector3.zero,
            "to", Vector3.one,
            "time", MoveDuration,
            "onupdate", onUpdate,
            "easetype", iTween.EaseType.linear
          )
       );
    }

    private void MoveRightForFirst5()
    {
        if (currentMoveIndex >= targetNum)
        {
            return;
        }
        DoMoveRightForFirst5();
        Invoke("MoveRightForFirst5", MoveDelayRight);
        currentMoveIndex++;
    }

    private void DoMoveRightForFirst5()
    {
        Action<iTween, object> onComplete = delegate(iTween it, object obj)
        {
            int current = int.Parse(it.name.Substring(4));
            if (current == (targetNum + 1) && moveRightForFirst5Finish != null)
            {
                moveRightForFirst5Finish();
            }
        };

        // The order is reversed: index 0 moves Item10 to right target 4, and index 4 moves Item6
        // to right target 0. Item6 therefore finishes last and ends the wave.
        iTween.MoveTo(heroIcons[itemNum - currentMoveIndex - 1].gameObject, iTween.Hash(
            "position", transMoveTargetsRight[targetNum - currentMoveIndex - 1],
            "time", MoveDuration,
            "oncomplete", onComplete,
            "easetype", iTween.EaseType.linear));
    }

    private void MoveDownForLast5()
    {
        if (currentMoveIndex >= targetNum)
        {
            return;
        }
        DoMoveDownForLast5();
        Invoke("MoveDownForLast5", MoveDelay);
        currentMoveIndex++;
    }

    private void DoMoveDownForLast5()
    {
        Action<iTween, object> onComplete = delegate(iTween it, object obj)
        {
            int current = int.Parse(it.name.Substring(4));
            // Wave three moves Item1 to Item5 onto slots 0 to 4, and Item5, started last, ends it.
            if (current == targetNum && moveDownForLast5Finish != null)
            {
                moveDownForLast5Finish();
            }
        };

        Action<iTween, object> onUpdate = delegate(iTween it, object obj)
        {
            GameObject go = it.gameObject;
            go.transform.localScale = (Vector3)obj;
        };

        iTween.MoveTo(heroIcons[currentMoveIndex].gameObject, iTween.Hash(
            "position", transMoveTargetsDown[currentMoveIndex],
            "time", MoveDuration,
            "oncomplete", onComplete,
            "easetype", iTween.EaseType.easeInOutQuad));

        iTween.ValueTo(heroIcons[currentMoveIndex].gameObject, iTween.Hash(
            "from", Vector3.zero,
            "to", Vector3.one,
            "time", MoveDuration,
            "onupdate", onUpdate,
            "easetype", iTween.EaseType.linear
          )
       );
    }

    private void AnimFinish()
    {
        //关闭弹框
        UIManager.Instance().CloseWindow(WinID.UITenHeroEffect);
        //显示hero grid
        heroIconParent.gameObject.SetActive(true);
        //回调
        if (recallFinish != null)
        {
            recallFinish();
        }
    }
}
