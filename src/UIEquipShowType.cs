/// <summary>
/// FromEquip is 0 and FromDressEquip is 1, so a default value means FromEquip.
/// </summary>
public enum UIEquipShowType
{
	FromEquip = 0,
	FromDressEquip
}
