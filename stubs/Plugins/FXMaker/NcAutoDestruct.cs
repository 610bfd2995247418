// Stand-in for FXMaker's NcAutoDestruct: destroys its effect object once its lifetime has passed
// (a lifetime of zero or less keeps it). The game disables it where it ends the effect itself.
using UnityEngine;

public class NcAutoDestruct : MonoBehaviour
{
    public float lifeTime;

    private float age;

    void Update()
    {
        age += Time.deltaTime;
        if (lifeTime > 0 && age >= lifeTime)
        {
            Destroy(gameObject);
        }
    }
}
