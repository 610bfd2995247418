/// <summary>
/// Result of a resource load handed to its OnComplete callback.
/// </summary>
public enum EResult
{
    EN_RET_SUCCESS,
}
