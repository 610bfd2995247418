/// <summary>
/// Friend 0 and Black 1 match the first two values of UIFriendType, and Max here is 2.
/// </summary>
public enum UIInteractType
{
	Friend = 0,
	Black,
    Max
}
