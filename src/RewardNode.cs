/*
 * Marks a reward point. On Start, the first Collider found on this object or its children is moved
 * to the interact layer; if none is found, an error is logged.
 */
using UnityEngine;

public class RewardNode : MonoBehaviour
{
    public int zoneID;
    public int routeID;
    public int rewardIndex;

    private Collider co;

    private void Start()
    {
        co = gameObject.GetComponentInChildren<Collider>();

        if (!co)
        {
            Main.LogError(string.Format("{0} must has an collider child!", name));
            return;
        }
        co.gameObject.layer = Utils.LayerInteract;
    }
}
