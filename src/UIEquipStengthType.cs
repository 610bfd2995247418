/// <summary>
/// Select is 0 and NoSelect is 1, the same numbering as UIEquipInsertType.
/// </summary>
public enum UIEquipStengthType
{
	Select = 0,
	NoSelect
}
