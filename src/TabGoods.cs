/// <summary>
/// Shop tab for the label-1 goods list: binds it on init, then refreshes it and plays item
/// animations on each open.
/// </summary>
public class TabGoods : TabShop
{
    public TabGoods() { }

    protected override void OnInit()
    {
        base.OnInit();
        SetGoods(
                    MonoSingleton<ShopDataManager>.Instance().GetGoods()
        );
    }

    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        UpdateGoods();
        PlayItemsAnim();
    }
}
