/// <summary>
/// Goods is 1, Packs is 2, Hide is 5 and Max is 6, so the values 0, 3 and 4 have no name.
/// </summary>
public enum ShopItemType
{
	Goods = 1,
	Packs,
	Hide = 5,
	Max,
}
