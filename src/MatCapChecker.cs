/*
 * Runs TextureMgr.CheckRepeating on the _MatCap slot of the attached Renderer at start.
 */
using UnityEngine;

public class MatCapChecker : MonoBehaviour {

    void Start()
    {
        TextureMgr.CheckRepeating(gameObject.GetComponent<Renderer>(), "_MatCap");
    }
}
