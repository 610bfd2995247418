/*
 * Drives one node of a dungeon map UI. Awake caches the child widgets by fixed child paths, Start
 * looks up a collider among the children, and Init fills the node from a DunItem. Every setter
 * writes to widgets cached in Awake, so setters must not run before Awake. A child that could not
 * be found leaves its field null.
 */
#define DEBUG
using System;
using UnityEngine;
using HeroEraProto;

public class BattleNode : MonoBehaviour
{
    public int Index { get; set; }

    public int DunID { get; private set; }

    /// <summary>
    /// Number of star slots, found as children "Stars/1" to "Stars/3".
    /// </summary>
    const int starNum = 3;
    UISprite spriteHero;
    UILabel labelDun;
    UILabel labelNeedLevel;
    GameObject goLock;

    UISprite spriteBk;
    UISprite[] spriteStars;

    /// <summary>
    /// Holds the child collider found in Start; it is null before Start runs or when no child has a
    /// collider.
    /// </summary>
    public UnityEngine.Collider Collider
    {
        get
        {
            return co;
        }
    }

    Collider co;

    public void Init(DunItem item)
    {
        SetHeroIconActive(false);
        EnableBk(false);
        Index = item.dunIndex;
        DunID = item.dunID;
        // Only the node with index 1 shows its name; every other node gets an empty label.
        if(item.dunIndex == 1)
        {
            SetDunName(item.dunName);
        }
        else
        {
            SetDunName(string.Empty);
        }
        SetStar(item.starNum);
        // With zero stars the whole star row is hidden instead of showing empty slots.
        EnableStar(item.starNum > 0);
    }

    void Awake()
    {
        try
        {
            // Find returns null for a missing child, and GetComponent then throws; the exception
            // is logged, and the fields after the failing one stay unset.
            labelDun = transform.Find("DunName").GetComponent<UILabel>();
            labelNeedLevel = transform.Find("NeedLevel").GetComponent<UILabel>();
            labelNeedLevel.gameObject.SetActive(false);
            spriteHero = transform.Find("Hero").GetComponent<UISprite>();
            spriteBk = transform.Find("Bk").GetComponent<UISprite>();
            spriteStars = new UISprite[starNum];
            for (int i = 0; i < starNum; i++)
            {
                spriteStars[i] = transform.Find("Stars/" + (i + 1).ToString()).GetComponent<UISprite>();
            }
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    void Start()
    {
        co = GetComponentInChildren<Collider>();
        if (!co)
        {
            Main.LogError(string.Format("{0} must has an collider child!", name));
        }
    }

    public void SetDunName(string name)
    {
        labelDun.text = name;
    }

    /// <summary>
    /// A negative level hides the label; zero or more is formatted into a configured text template.
    /// </summary>
    public void SetLevel(int level)
    {
        if (level >= 0)
        {
            string str = Config.instance.GetTextById(18144);
            labelNeedLevel.text = string.Format(str, level);
            labelNeedLevel.gameObject.SetActive(true);
        }
        else
        {
            labelNeedLevel.gameObject.SetActive(false);
        }
    }

    public void SetBk(string name)
    {
        spriteBk.spriteName = name;
    }

    public void EnableBk(bool bEnable)
    {
        spriteBk.gameObject.SetActive(bEnable);
    }

    public void SetHeroIcon(string name)
    {
        spriteHero.spriteName = name;
    }

    public void SetHeroIconActive(bool bActive)
    {
        spriteHero.gameObject.SetActive(bActive);
    }

    /// <summary>
    /// Slots below count get the first sprite name and the rest get the second, so count 2 gives
    /// first, first, second. A count above starNum is logged, and then all three slots use the
    /// first sprite.
    /// </summary>
    public void SetStar(int count)
    {
        if (count > starNum)
        {
            Main.LogError("star num is too more to display!");
        }
        for (int i = 0; i < starNum; i++)
        {
            if(i < count)
            {
                spriteStars[i].spriteName = "xingxing0";
            }
            else
            {
                spriteStars[i].spriteName = "xingxing1";
            }
        }
    }

    public void EnableStar(bool bEnable)
    {
        for (int i = 0; i < starNum; i++)
        {
            spriteStars[i].gameObject.SetActive(bEnable);
        }
    }
}
