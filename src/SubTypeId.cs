/// <summary>
/// Commands of the hero module (CmdMainType.Hero) and of the summon messages
/// (CmdMainType.Summon, the main system module).
/// </summary>
public enum SubTypeId
{
    Send_All_hero = 1,
    S_C_Add_Hero = 2,
    Add_Hero = 3,
    Sub_Hero = 4,
    S_C_Update_Hero = 6,
    Hero_Resolve = 7,
    Hero_Combine = 8,
    Hero_Evolve = 9,
    Hero_Swallow = 10,
    /// <summary>
    /// Used both to send the lock request and to listen for its reply, which the hero decoder reads
    /// on command 13; so the request also goes out on 13.
    /// </summary>
    Lock_Hero = 13,
    Refresh_Captain_Skill = 15,
    Save_Captain_Skill = 16,
    Learn_Final_skill = 17,
    Resolve_when_Summon = 18,
    Lottery = 6,
    Summon_Update_FreeTime = 8,
    Update_Change_Times = 15
}
