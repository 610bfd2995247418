/// <summary>
/// Goods is 0, Pieces 1, Equips 2 and Gems 3, and Max 4 counts them.
/// </summary>
public enum UIBagType
{
	Goods = 0,
	Pieces,
	Equips,
	Gems,
	Max
}
