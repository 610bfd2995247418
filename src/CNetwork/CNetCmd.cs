namespace CNetwork
{
    /// <summary>
    /// Named by an alias in ActiveRewardData.cs; its uses there go to the cmd namespace.
    /// </summary>
    public static class CNetCmd
    {
    }
}
