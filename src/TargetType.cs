/// <summary>
/// InUI is 0, InScene 1 and InBattle 2, so a default value means InUI.
/// </summary>
public enum TargetType
{
	InUI = 0,
	InScene,
	InBattle,
}
