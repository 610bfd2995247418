/// <summary>
/// Commands of the login screen's messages: LOGIN_GATE_C2S in module LOGIN, the others in module
/// ROOTLOGIN (the league module).
/// </summary>
public enum LoginMsgID
{
    LEAGUE_USER_LOGIN_C2S = 1,
    LEAGUE_USER_LOGIN_SC2C = 1,
    LOGIN_GATE_C2S = 2,
    CREATE_LEAGUE_C2S = 2,
    FORCED_TO_TAKEOFF_LINE_S2C = 4,
    UNADULT_INFO_S2C = 6
}
