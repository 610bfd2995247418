// Stand-ins for Unity's standard-asset image effects (camera post-processing components). Their
// settings keep the values the game sets; nothing is drawn.
using UnityEngine;

public class FastBloom : MonoBehaviour
{
}

public class SunShafts : MonoBehaviour
{
    public Transform sunTransform;
}

public class MotionBlur : MonoBehaviour
{
    public float blurAmount;
}

public class GrayscaleEffect : MonoBehaviour
{
    public float rampOffset;
}

public class VortexEffect : MonoBehaviour
{
    public float angle;
}
