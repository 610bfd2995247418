/// <summary>
/// Modules (CmdRootType values) of the login screen's messages.
/// </summary>
public enum MSGType
{
    LOGIN = 1,
    ROOTSYS = 1,
    ROOTLOGIN = 3
}
