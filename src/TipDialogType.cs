public enum TipDialogType
{
	/// <summary>
	/// Values start at 4, so Max (6) is not a count of dialog types.
	/// </summary>
	OneBtnDialog = 4,
	TwoBtnDialog = 5,
	Max = 6
}
