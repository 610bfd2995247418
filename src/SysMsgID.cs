/// <summary>
/// Commands of module ROOTSYS (the login module) that the login screen listens to.
/// </summary>
public enum SysMsgID
{
    ACCOUNTFORBID_USER_SYS_S2C = 3
}
