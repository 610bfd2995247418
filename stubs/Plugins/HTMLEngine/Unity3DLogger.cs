// Stand-in for HTMLEngine.Unity3D.Unity3DLogger: the library's logger that writes to Unity's console.
using UnityEngine;

namespace HTMLEngine.Unity3D
{
    public class Unity3DLogger
    {
        public void Log(HtLogLevel level, string message)
        {
            if (level >= HtLogLevel.Error)
            {
                Debug.LogError(message);
            }
            else if (level == HtLogLevel.Warning)
            {
                Debug.LogWarning(message);
            }
            else
            {
                Debug.Log(message);
            }
        }
    }
}
