/*
 * Holds far and near lightmap textures loaded from the LightingMap asset folder and installs them
 * into the scene's lightmap settings. Apply uses only the first texture of each array and replaces
 * the whole lightmap list with that single entry.
 */
using UnityEngine;

public class LightMapScriptableObject : VFXScriptableObject
{
    public Texture2D[] lightmapFar;
    public Texture2D[] lightmapNear;

    public LightMapScriptableObject()
    {

    }

    public void Apply()
    {
        var lightmap = new LightmapData();

        // An empty array leaves that lightmap field unset.
        if (lightmapFar.Length > 0)
        {
            lightmap.lightmapFar = lightmapFar[0];
        }

        if (lightmapNear.Length > 0)
        {
            lightmap.lightmapNear = lightmapNear[0];
        }

        LightmapSettings.lightmaps = new LightmapData[] { lightmap };
    }

    public static LightMapScriptableObject Load(string assetName)
    {
        return (LightMapScriptableObject)LoadObj("LightingMap/" + assetName);
    }

    public override void Release()
    {
        base.Release();

        for (int i = 0; i < lightmapFar.Length; ++i)
        {
            if (lightmapFar[i] != null)
            {
            }

            if (i < lightmapNear.Length && lightmapNear[i] != null)
            {
            }
        }
    }
}
