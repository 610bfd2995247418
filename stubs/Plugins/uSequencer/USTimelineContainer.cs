// Stand-in for uSequencer's USTimelineContainer: a child object of a sequence that groups the
// timelines acting on one object (AffectedObject). An unset AffectedObject is looked up from
// affectedObjectPath: "./a/b" below the sequence, any other path in the scene.
using UnityEngine;

public class USTimelineContainer : MonoBehaviour
{
    public int Index;
    public string affectedObjectPath = string.Empty;

    private Transform affectedObject;

    public Transform AffectedObject
    {
        get
        {
            if (affectedObject == null && !string.IsNullOrEmpty(affectedObjectPath) && !affectedObjectPath.StartsWith("@"))
            {
                if (affectedObjectPath.StartsWith("./"))
                {
                    if (transform.parent != null)
                    {
                        affectedObject = transform.parent.Find(affectedObjectPath.Substring(2));
                    }
                }
                else
                {
                    GameObject go = GameObject.Find(affectedObjectPath);
                    affectedObject = go != null ? go.transform : null;
                }
            }
            return affectedObject;
        }
        set
        {
            affectedObject = value;
        }
    }
}
