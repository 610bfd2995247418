/// <summary>
/// FromStength is 0 and FromInsert is 1, so a default value means FromStength.
/// </summary>
public enum UIEquipSelectType
{
	FromStength = 0,
	FromInsert
}
