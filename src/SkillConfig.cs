/// <summary>
/// Plain value struct that holds a skill's attack type, effect and sound names, combo count, range,
/// skill number, name and attack animation clip. Being a struct, it is copied on assignment.
/// </summary>
public struct SkillConfig
{
	public AttackType attackType;
	public string prepareEffect;
	public string attackEffect;
	public string underAttackEffect;
	public string strongMagic;
	public int totalCombo;
	public string onHitMusic;
	public string onPrepareMusic;
	public string onAttackMusic;
	public int range;
    public int skill;
	public string skillName;
	public EAnimationClip attackAnim;
}
