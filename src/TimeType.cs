/// <summary>
/// Units are numbered from 1: SECOND 1, MINUTE 2, HOUR 3, DAY 4. Zero has no name.
/// </summary>
public enum TimeType
{
	SECOND = 1,
	MINUTE,
	HOUR,
	DAY
}
