/*
 * Base for tap handlers; the default OnTab only logs, so subclasses override it.
 */
using UnityEngine;

public abstract class InteractListener : MonoBehaviour
{
    public virtual void OnTab(Vector2 fingerPos, int tapCount)
    {
        Main.Log("do nothing on tab?, you should use an subclass component inhit from InteractListener!");
    }
}
