/*
 * Shows a row of stars: Init slots each child UISprite by the digit at the end of its name, and
 * SetStar gives every slot one of two sprite names built from starName.
 */
using UnityEngine;
using Sellelio.Common;
using System;
public class CStar : MonoBehaviour
{
    private const string starName = "xingxing";


    private int starCount;
    private Transform hTransform_;

    private UISprite[] spriteStarList_;
    int iPos;

    private void Awake()
    {
        Init();
    }

    private void Init()
    {
        hTransform_ = this.transform;
        UISprite[] ss = hTransform_.GetComponentsInChildren<UISprite>();
        starCount = ss.Length;
        spriteStarList_ = new UISprite[starCount];
        try
        {
            for (int i = 0; i < starCount; i++)
            {
                string sstr = ss[i].name;
                // Only the last character is parsed, so a sprite whose name ends in 2 fills slot
                // 2; a slot at or past the sprite count is skipped, and a non-digit throws, which
                // is logged and ends the loop.
                sstr = sstr.Substring(sstr.Length - 1, 1);
                iPos = int.Parse(sstr);
                if (iPos  < spriteStarList_.Length)
                {
                    spriteStarList_[iPos ] = ss[i];
                }
            }
        }
        catch (Exception e)
        {
            Main.LogError("in CStar!! ex=" + e);
        }
    }
    public void SetStar(int count)
    {
        if (starCount == 0)
        {
            Init();
        }
        // Slots below count get suffix 0 and the rest suffix 1; e.g. count 2 with three stars
        // gives 0, 0, 1.
        for (int i = 0; i < starCount; i++)
        {
            if (i < count)
            {
                spriteStarList_[i].spriteName = starName + 0;
            }
            else
            {
                spriteStarList_[i].spriteName = starName + 1;
            }
        }
    }

}
