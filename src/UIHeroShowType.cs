/// <summary>
/// Five explicit values, HeroMapShow 0 through HeroHide 4, with no Max entry to bound them.
/// </summary>
public enum UIHeroShowType
{
	HeroMapShow = 0,
	HeroMapHide = 1,
	HeroLockShow = 2,
	HeroShow = 3,
	HeroHide = 4
}
