/// <summary>
/// Object pools of GamePoolManager: one pool per value, named after it (the pool is parsed back from
/// its name). ResourceMgr.DestroyPools clears the pools 0 to 6; the Unreuseable pool, which keeps
/// the templates it copies, is left.
/// </summary>
public enum GamePoolType
{
    Common = 0,
    Temp,
    UIMagic,
    ShowModel,
    MyTeam,
    Building,
    Battle,
    Unreuseable,
}
