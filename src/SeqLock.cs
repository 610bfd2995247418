/*
 * Holds the waiting-collider lock, keyed by this component's instance ID, for as long as the
 * component is enabled.
 */
using UnityEngine;

public class SeqLock : MonoBehaviour {
    void OnEnable() {
        Main.instance.MsgWaitingCollider(GetInstanceID(), true);
    }

    void OnDisable() {
        Main.instance.MsgWaitingCollider(GetInstanceID(), false);
    }
}
