/// <summary>
/// Activity is 0 and Task is 1, with Max 2 as the count, which is the same numbering as
/// TaskTabType.
/// </summary>
public enum UIDayGuideType
{
	Activity = 0,
	Task,
	Max
}
