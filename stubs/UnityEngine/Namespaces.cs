// Stand-in for Unity's UnityEngine.UI and UnityEngine.Assertions namespaces: the code imports them but uses nothing
// from them, so each only needs to exist.
namespace UnityEngine.UI
{
    internal static class NamespaceMarker
    {
    }
}

namespace UnityEngine.Assertions
{
    internal static class NamespaceMarker
    {
    }
}
