/// <summary>
/// Activity is 0 and Task is 1, and Max 2 equals the number of tabs.
/// </summary>
public enum TaskTabType
{
	Activity = 0,
	Task,
	Max
}
