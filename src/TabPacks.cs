/// <summary>
/// Shop tab for the label-2 packs list: binds it on init, then refreshes it and plays item
/// animations on each open.
/// </summary>
public class TabPacks : TabShop
{
    public TabPacks() { }

    protected override void OnInit()
    {
        base.OnInit();

        SetGoods(
                  MonoSingleton<ShopDataManager>.Instance().GetPacks()
        );
    }

    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        UpdateGoods();
        PlayItemsAnim();
    }

}
