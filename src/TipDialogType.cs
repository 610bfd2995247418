/// <summary>
/// OKAndCancel 0 to OnlyCancel 3 count up implicitly, and OneBtnDialog 4, TwoBtnDialog 5 and Max 6
/// continue that run explicitly.
/// </summary>
public enum TipDialogType
{
	OKAndCancel,
	OK,
	Buy,
	OnlyCancel,
	OneBtnDialog = 4,
	TwoBtnDialog = 5,
	Max = 6
}
