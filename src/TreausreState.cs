public enum TreausreState
{
	/// <summary>
	/// TS_LOCK is 0, so a state that was never set reads as locked.
	/// </summary>
	TS_LOCK = 0,
	TS_AVAILABEL = 1,
	TS_GOT = 2
}
