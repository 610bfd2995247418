/*
 * Animates a three-cell vertical number reel. The cells slide down together, and whenever the
 * bottom cell's top edge leaves the panel's visible area, that cell is moved above the top cell
 * and given the next number from listFillNum. Run builds that sequence, waits delayTime, then
 * starts the motion. Speed ramps up over the first steps and down over the last ones. After the
 * final number is placed, the reel runs until the top cell reaches centerPos, snaps to grid
 * spacing and calls the finish callback.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Action = System.Action;

public class LuckyGrid : MonoBehaviour
{
    const int ItemNum = 3;
    GameObject[] listItem = new GameObject[ItemNum];
    // Use this for initialization
    void Awake()
    {
        panel = GetComponent<UIPanel>();
        itemHeight = GetComponent<UIGrid>().cellHeight;
        for (int i = 0; i < ItemNum; i++)
        {
            listItem[i] = transform.Find(string.Format("Item{0}", i + 1)).gameObject;
        }
        Reset();
        centerPos = listItem[0].transform.localPosition.y;
    }

    public void Reset()
    {
        for (int i = 0; i < ItemNum; i++)
        {
            // (11 - i) % 10 gives digits 1, 0 and 9 for the three cells, each one less than the
            // cell above it.
            listItem[i].transform.Find("num").GetComponent<UISprite>().spriteName = string.Format("caishendao_{0}", (11 - i) % 10);
        }
    }


    const int accelEnd = 10;
    const int accelBegin = 10;
    const float maxSpeed = 2;
    bool isRunning = false;
    bool isWillStop = false;
    float moveSpeed = 0;
    UIPanel panel;
    float itemHeight;
    int curProgress = 0;
    List<int> listFillNum = new List<int>();
    float centerPos = 0;
    void Update()
    {
        if (isRunning)
        {
            for (int i = 0; i < listItem.Length; i++)
            {
                listItem[i].transform.Translate(new Vector3(0, -moveSpeed * Time.deltaTime, 0));
            }

            //整齐结束
            if (isWillStop)
            {
                float localOffset = listItem[0].transform.localPosition.y - centerPos;
                if (localOffset <= 0.1f)
                {
                    listItem[0].transform.localPosition = new Vector3(0, centerPos, 0);
                    listItem[1].transform.localPosition = new Vector3(0, centerPos - itemHeight, 0);
                    listItem[2].transform.localPosition = new Vector3(0, centerPos - 2 * itemHeight, 0);
                    isRunning = false;
                    if (recallFinish != null)
                    {
                        recallFinish();
                    }
                }
            }

            //末尾考前
            int lastIndex = listItem.Length - 1;
            Vector3 pos = listItem[lastIndex].transform.localPosition;
            // Tests the bottom cell's upper edge, half a cell above its center, so the cell is
            // recycled only once it is fully out of view.
            pos.y += itemHeight / 2;
            Vector3 wordPos = listItem[lastIndex].transform.parent.TransformPoint(pos);
            if (!panel.IsVisible(wordPos))
            {
                Vector3 pos2 = listItem[0].transform.localPosition;
                pos2.y += itemHeight;
                Vector3 wordPos2 = listItem[lastIndex].transform.parent.TransformPoint(pos2);
                listItem[lastIndex].transform.position = wordPos2;

                //前换后
                GameObject temp = listItem[lastIndex];
                listItem[lastIndex] = listItem[1];
                listItem[1] = listItem[0];
                listItem[0] = temp;

                //数字换成目标数字
                temp.transform.Find("num").GetComponent<UISprite>().spriteName = string.Format("caishendao_{0}", listFillNum[curProgress]);

                curProgress++;
                if (curProgress >= listFillNum.Count)
                {
                    curProgress = listFillNum.Count - 1;
                    isWillStop = true;
                }
                else
                {
                    //加速
                    if (curProgress + 1 < accelBegin)
                    {
                        // With accelBegin 10, step 1 gives 2 × 2 / 10 = 0.4 and step 8 gives 1.8.
                        moveSpeed = maxSpeed * (((curProgress + 1) * 1.0f) / accelBegin);
                    }
                    //减速
                    if (curProgress > listFillNum.Count - accelEnd)
                    {
                        // Runs after the ramp-up, so it wins on short sequences; with 18 entries,
                        // step 9 gives 2 × 9 / 10 = 1.8 and step 16 gives 0.4, the speed kept
                        // while settling.
                        moveSpeed = maxSpeed * (((listFillNum.Count - curProgress) * 1.0f) / accelBegin);
                    }
                }
            }
        }
    }

    float delayTime;

    Action recallFinish = null;
    /// <param name="delayTime">延迟开始动画</param>
    /// <param name="randNum">滚动随机次数</param>
    /// <param name="resultValue">结果数字</param>
    /// <param name="recall">动画结束回调</param>
    public void Run(float delayTime,int randNum, int resultValue, Action recall)
    {
        listFillNum.Clear();
        string nameStr = listItem[0].transform.Find("num").GetComponent<UISprite>().spriteName;

        // The starting digit is the last character of the top cell's sprite name, so that name
        // must end in a digit.
        int numStart = int.Parse(nameStr.Substring(nameStr.Length - 1));
        for (int i = (numStart + 1) % 10; i <= 9; i++)
        {
            listFillNum.Add(i);
        }

        for (int i = 0; i < randNum; i++)
        {
            listFillNum.Add(i % 10);
        }

        // Ends at resultValue + 1 (mod 10), so after the stop the top cell holds resultValue + 1
        // and the cell below it holds resultValue. For example, top 1, randNum 5 and resultValue 3
        // give 2 to 9, 0 to 4 and 0 to 4, 18 entries in all.
        for (int i = 0; i <= resultValue + 1; i++)
        {
            listFillNum.Add(i % 10);
        }
        recallFinish = recall;
        curProgress = 0;
        moveSpeed = 0.2f;
        isWillStop = false;

        this.delayTime = delayTime;
        StartCoroutine(DoAction());
    }

    IEnumerator DoAction()
    {
        yield return new WaitForSeconds(delayTime);
        isRunning = true;
    }
}
