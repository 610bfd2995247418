/// <summary>
/// Numbers the stages from None 0 to Battle 5, with Max 6 placed after the last stage.
/// </summary>
public enum StageType
{
	None = 0,
	Test,
	Login,
	MainUI,
	SelMap,
	Battle,
	Max,
}
