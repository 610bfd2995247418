/// <summary>
/// Icons is 0 and Words is 1, and Max 2 gives the number of members before it.
/// </summary>
public enum UIFaceType
{
	Icons = 0,
	Words,
	Max
}
