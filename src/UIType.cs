/// <summary>
/// The values are out of order: NoUpdate is -200, Update 3000 and Main 4000. The default value 0
/// has no name.
/// </summary>
public enum UIType
{
	NoUpdate = -200,
	Main = 4000,
	Update = 3000
}
