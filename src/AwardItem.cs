/*
 * Shows one day's reward row. OnInit caches the row's widgets, and OnOpen takes a Property from
 * its first argument and fills the Grid child with one goods icon per reward ID. Each icon gets an
 * icon, a quality frame, a count label and a detail popup. Diamond and gold counts are first
 * scaled by the player's produce rate.
 */
using UnityEngine;

public class AwardItem : WinItem
{
    UILabel dayNum;
    GameObject btn;
    UILabel btnName;
    UISprite done;
    UISprite unDone;
    Transform grid;

    public string DayNum { set { dayNum.text = value; } }

    public GameObject Btn { get { return btn; } }

    public string BtnName { set { btnName.text = value; } }

    public bool Done { set { if (done) { done.enabled = value; } } }

    public bool UnDone { set { if (unDone) { unDone.enabled = value; } } }

    protected override void OnInit()
    {
        base.OnInit();
        Transform tfObjs = transform.FindChild("Objs");
        dayNum = tfObjs.FindChild("DayNum").GetComponent<UILabel>();
        btn = tfObjs.FindChild("Btn").gameObject;
        btnName = tfObjs.FindChild("Btn/Name").GetComponent<UILabel>();
        grid = tfObjs.FindChild("Grid");
        done = Utils.GetChild<UISprite>(tfObjs, "State/Done");
        unDone = Utils.GetChild<UISprite>(tfObjs, "State/UnDone");
    }

    protected override void OnOpen(params object[] args)
    {
        base.OnOpen(args);
        // Opening with no arguments leaves the grid as it was; a first argument that is not a
        // Property throws on the cast.
        if (args == null || args.Length < 1) { return; }
        Property pro = (Property)args[0];

        UpdateGoods(pro);
    }

    void UpdateGoods(Property pro)
    {
        if (pro == null) { return; }
        int[] goodses = pro.GetProperty<int[]>(PID.Reward);
        int[] nums = pro.GetProperty<int[]>(PID.Number);
        // The grid's child count is matched to the reward count before indexing; nums is read in
        // step with goodses, so it must be at least as long.
        Utils.CopyFixNumChild(grid, goodses.Length);
        for (int i = 0; i < goodses.Length; i++)
        {
            Transform trs = grid.GetChild(i);
            trs.name = i.ToString();
            GoodsIconItem item = trs.GetComponent<GoodsIconItem>();
            item.Open(Parent);
            SetGoods(item, goodses[i], nums[i]);
        }

        grid.GetComponent<UIGrid>().Reposition();
    }

    void SetGoods(GoodsIconItem Item, int goodsID, int count)
    {
        SpecialDataType goodsType = MonoSingleton<BagDataManager>.instance.GetSpecialDataGoodsTypeByID(goodsID);
        if (goodsType == SpecialDataType.Diamond || goodsType == SpecialDataType.Gold)
        {
            // The cast truncates toward zero, e.g. 3 gold at a ProduceRate of 1.5 gives 4.5 and
            // shows 4.
            count = (int)(count * MonoSingleton<CPlayerDataManger>.Instance().ProduceRate);
        }

        string iconAtlas = null;
        string qualityAtlas = null;
        BagGoods goods = MonoSingleton<BagDataManager>.instance.Create<BagGoods>(goodsID);
        // If the bag manager cannot build an ID, this icon keeps whatever it showed before, with
        // no count or detail listener set.
        if (goods == null) { return; }
        iconAtlas = goods.icon;
        qualityAtlas = BagGoods.GetIconOfQualityType(goods.qualityType);

        Item.Num = Config.Instance.GetTextById(13108) + ":" + count;
        Item.Icon = iconAtlas;
        Item.Quality = qualityAtlas;
        // The lambda captures this goods object, so the detail popup is built from it when the
        // icon is pressed.
        UIDetail.AddListener(Item.gameObject, () => { return goods.GetInfo(); });
    }
}
