/// <summary>
/// Two states, Combine 1 and NoCombine 2, so the default value 0 matches neither.
/// </summary>
public enum SoulState
{
	Combine = 1,
	NoCombine
}
