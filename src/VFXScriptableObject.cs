/*
 * Loads a Resources asset by name and casts it to this type; a missing asset yields null, and a
 * mismatched type throws.
 */
using UnityEngine;
using System;

public class VFXScriptableObject : ScriptableObject 
{
    public static string ResourcePath = "Assets/Game/Resources/";
    public static VFXScriptableObject LoadObj( string assetName )
    {
        UnityEngine.Object acqObj = Resources.Load(assetName);
        VFXScriptableObject data = (VFXScriptableObject)acqObj;
        
	return data;
    }
    virtual public void Release()
    {
    }
}
