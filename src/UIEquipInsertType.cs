/// <summary>
/// Select is 0 and NoSelect is 1, so a default value means Select.
/// </summary>
public enum UIEquipInsertType
{
	Select = 0,
	NoSelect
}
