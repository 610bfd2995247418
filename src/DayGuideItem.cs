/*
 * Row widget for one daily-guide entry. OnInit caches the labels, sprites, buttons and goods grid
 * found under the child "Objs", and the write-only properties then set their text or visibility,
 * so OnInit must run before any property is used.
 */
using System.Collections.Generic;
using UnityEngine;

public class DayGuideItem : WinItem
{
    Transform trans;
    UILabel name;
    UILabel des;
    UILabel detail;
    UILabel progress;
    GameObject btn;
    UISprite btnBg;
    UILabel btnName;
    GameObject btnReward;
    UISprite icon;
    UISprite quality;
    List<int[]> goods;
    public Transform goodsGrid;

    protected override void OnInit()
    {
        base.OnInit();
        // FindChild searches direct children only, so trans.parent is this item's own transform.
        trans = transform.FindChild("Objs");
        name = trans.FindChild("Name").GetComponent<UILabel>();
        des = trans.FindChild("Des").GetComponent<UILabel>();
        progress = trans.FindChild("Progress").GetComponent<UILabel>();
        btn = trans.FindChild("Btn").gameObject;
        btnReward = trans.FindChild("BtnReward").gameObject;
        btnBg = btn.transform.FindChild("BG").GetComponent<UISprite>();
        btnName = Utils.GetChild<UILabel>(btn.transform, "Name");
        icon = Utils.GetChild<UISprite>(trans, "Icon");
        quality = Utils.GetChild<UISprite>(trans, "Quality");
        detail = Utils.GetChild<UILabel>(trans, "Detail");
        goodsGrid = Utils.GetChild<Transform>(trans, "Goods");
    }

    public bool ShowItem
    {
        // Reads and toggles the item's own GameObject, because it is the parent of "Objs".
        get { return trans.parent.gameObject.activeSelf; }
        set { this.trans.parent.gameObject.SetActive(value); }
    }

    public string Name
    {
        set { name.text = value; }
    }

    public string Des
    {
        set { des.text = value; }
    }

    public string Detail
    {
        set { detail.text = value; }
    }

    public string Progress
    {
        set { progress.text = value; }
    }

    public GameObject BtnReward
    {
        get { return btnReward; }
    }

    public GameObject Btn
    {
        get { return btn; }
    }

    public bool BtnShow
    {
        set
        {
            // Exactly one of the two buttons is visible: true shows Btn and hides BtnReward.
            NGUITools.SetActive(btn, value);
            NGUITools.SetActive(btnReward, !value);
        }
    }

    public string BtnName
    {
        set 
        {
            // Uses the Unity object truth test, so nothing is written when the "Name" label under
            // Btn was not found.
            if (btnName)
            {
                btnName.text = value;
            }
        }
    }

    public UISprite Icon
    {
        get { return icon; }
    }

    public UISprite Quality
    {
        get { return quality; }
    }

    /// <summary>
    /// Only stores the list for callers; nothing in this class reads it.
    /// </summary>
    public List<int[]> Goods
    {
        get { return goods; }
        set { goods = value; }
    }
}
