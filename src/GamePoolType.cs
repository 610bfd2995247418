/// <summary>
/// Object pools of GamePoolManager: one pool per value, named after it (the pool is parsed back from
/// its name). ResourceMgr.DestroyPools clears the pools 0 to 6; the Unreuseable pool, which keeps
/// the templates it copies, is left. MyTeam is 0: ResourceMgr's size list leaves the type of its
/// team entry unset.
/// </summary>
public enum GamePoolType
{
    MyTeam = 0,
    Common,
    Temp,
    UIMagic,
    ShowModel,
    Building,
    Battle,
    Unreuseable,
}
