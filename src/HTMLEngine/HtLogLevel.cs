/*
 * Log severity levels, ordered from Debug (0) up to Error (3).
 */
namespace HTMLEngine
{
	public enum HtLogLevel
	{
		Debug,
		Info,
		Warning,
		Error
	}
}
