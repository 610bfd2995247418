/// <summary>
/// Eight members with implicit values 0 through 7, in declaration order.
/// </summary>
public enum uMengAppKey{
	A536b479356240bb2d604b4bd,
	A5380057756240b9b9a10f0f2,
	A53800a1556240b9ba910c97f,
	A53800a3656240b9bab10ae47,
	A53800a7856240b9ba81079c8,
	A53800a9e56240b9bab10b186,
	A53800acc56240b4c31004646,
	A538048cc56240b9b9911e4d0,
	}
