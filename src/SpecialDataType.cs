public enum SpecialDataType
{
	Gold = 0,
	Diamond,
	Pve,
	Pvp,
	Reputation,
	Prestige,
	DiamondBag,
	HeroMax,
	/// <summary>
	/// Value 8 is skipped, so the members after it are 10, 11, 12 and Max 13.
	/// </summary>
	FriendMax = 9,
	EnemyMax,
	GenericSoul,
	conquerCoin,
	Max
}
