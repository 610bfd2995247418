/// <summary>
/// Friend is 0, Black 1 and Info 2, and Max 3 counts the members before it.
/// </summary>
public enum UIFriendType
{
	Friend = 0,
	Black,
	Info,
    Max
}
