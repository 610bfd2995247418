namespace cmd
{
    /// <summary>
    /// Module numbers (CmdRootType values) named by the version check and the PVP main info request.
    /// </summary>
    public enum CmdSubType
    {
        CMD_SUB_MAIN_CLIENTVER = 1,
        HERO_ERA_MAININFO_RQ = 28
    }
}
