/*
 * Schedules one Unity Invoke of OnTrigger per delay in triggers, which Awake sorts ascending once.
 * Each firing passes onTrigger a running 1-based count, and exceptions from the handler are logged
 * instead of thrown.
 */
using System;
using UnityEngine;

public class DelayTrigger : MonoBehaviour
{
    private int triggerIndex;
    public float[] triggers;
    public Action<int> onTrigger;

    private void Awake()
    {
        Array.Sort(triggers);
    }

    public void StartRun()
    {
        triggerIndex = 0;
        foreach (float s in triggers)
        {
            Invoke("OnTrigger", s);
        }
    }

    public void OnTrigger()
    {
        try
        {
            if (onTrigger != null)
                onTrigger(++triggerIndex);
        }
        catch (System.Exception e)
        {
            Debug.LogException(e);
        }
    }
}
