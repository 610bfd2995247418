/*
 * Wraps one reward row of a list widget. OnInit looks up the description label, the button and its
 * label, two state sprites and two goods icons under the "Objs" child. The write-only properties
 * then push text and visibility into them, while owning panels fill Icons and wire Btn themselves.
 */
using UnityEngine;

public class ActItem : WinItem
{
    UILabel desc;
    GameObject btn;
    UILabel btnName;
    UISprite done;
    UISprite unDone;
    GoodsIconItem[] icons = new GoodsIconItem[2];
    public GoodsIconItem[] Icons { get { return icons; } }

    public string Desc { set { desc.text = value; } }

    public GameObject Btn { get { return btn; } }

    public string BtnName { set { btnName.text = value; } }

    /// <summary>
    /// The null check lets a row with no State/Done sprite ignore this setter; Desc and BtnName
    /// have no such guard and need their children to exist.
    /// </summary>
    public bool Done { set { if (done) { done.enabled = value; } } }

    public bool UnDone { set { if (unDone) { unDone.enabled = value; } } }

    protected override void OnInit()
    {
        base.OnInit();
        Transform tfObjs = transform.FindChild("Objs");
        icons[0] = tfObjs.FindChild("0").GetComponent<GoodsIconItem>();
        icons[0].Init();
        icons[1] = tfObjs.FindChild("1").GetComponent<GoodsIconItem>();
        icons[1].Init();
        desc = tfObjs.FindChild("Desc").GetComponent<UILabel>();
        btn = tfObjs.FindChild("Btn").gameObject;
        btnName = tfObjs.FindChild("Btn/Name").GetComponent<UILabel>();
        done = Utils.GetChild<UISprite>(tfObjs, "State/Done");
        unDone = Utils.GetChild<UISprite>(tfObjs, "State/UnDone");
    }
}
