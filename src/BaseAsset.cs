/*
 * Base Unity component whose save and load hooks do nothing until overridden.
 */
using UnityEngine;
using System;

public class BaseAsset : MonoBehaviour
{
    public string resName = "@";
    public string package;

    public virtual void SaveAsset()
    {
    }

    public virtual void LoadAsset(Action<string> cb)
    {
    }
}
