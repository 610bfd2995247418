/// <summary>
/// Command number of the PVP main info request (module cmd.CmdSubType.HERO_ERA_MAININFO_RQ).
/// </summary>
public enum PacketChannel
{
    GameServer = 1
}
