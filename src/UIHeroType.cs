/// <summary>
/// Heros is 0, Souls 1 and Skills 2, and Max 3 counts them.
/// </summary>
public enum UIHeroType
{
	Heros = 0,
	Souls,
	Skills,
    Max
}
