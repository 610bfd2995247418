/// <summary>
/// AddHero is 0 and ResolveHero is 1, and Max 2 is their count.
/// </summary>
public enum UIHeroDepotType
{
	AddHero = 0,
	ResolveHero,
    Max
}
