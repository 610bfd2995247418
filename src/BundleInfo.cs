/// <summary>
/// A bundle held by the cache (CatcheBundle); ResourceMgr only hands it back to UnloadBundle.
/// </summary>
public class BundleInfo
{
}
