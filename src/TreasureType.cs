/// <summary>
/// Two kinds, TT_NORMAL 0 and TT_ELITE 1, so a default value means TT_NORMAL.
/// </summary>
public enum TreasureType
{
	TT_NORMAL = 0,
	TT_ELITE = 1
}
