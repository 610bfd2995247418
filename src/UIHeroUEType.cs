/// <summary>
/// Upgrade is 0 and Evolve is 1, and Max 2 is their count.
/// </summary>
public enum UIHeroUEType
{
	Upgrade = 0,
	Evolve,
	Max
}
