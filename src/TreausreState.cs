public enum TreausreState
{
	/// <summary>
	/// TS_LOCK is 0, so a state that was never set reads as locked.
	/// </summary>
	TS_LOCK = 0,
	TS_AVAILABEL = 1,
	TS_GOT = 2,
	// Older name of TS_LOCK: the box cannot be taken yet (UITop).
	TS_NOT_AVAILABLE = TS_LOCK
}
