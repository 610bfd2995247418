/// <summary>
/// Ten activity kinds, numbered Sevenday 0 through Gift 9, with Max 10 equal to their count.
/// </summary>
public enum UIActType
{
	Sevenday = 0,
	Everyday,
	Online,
	ClassRwd,
	LandRwd,
	TopRwd,
	WelfareOfWorld,
	WinStone,
	Investment,
	Gift,
	Max
}
