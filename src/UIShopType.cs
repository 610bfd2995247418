/// <summary>
/// Backed by int, with Goods 0, Packs 1 and Max 2. ShopItemType, by contrast, starts Goods at 1.
/// </summary>
public enum UIShopType : int
{
	Goods = 0,
	Packs,
	Max
}
