/// <summary>
/// Seven kinds, Equips 0 through Skills 6, with Max 7 equal to their count.
/// </summary>
public enum UISaleType
{
	Equips = 0,
	Pieces,
	Gems,
	Heros,
	Souls,
	MergeHeros,
	Skills,
	Max
}
