/*
 * Holds a saved set of Unity global render settings (ambient light, flare, fog, halo and skybox)
 * and writes all of them into RenderSettings at once when Apply is called.
 */
using UnityEngine;

public class RenderSettingScriptableObject : VFXScriptableObject
{
    public Color ambientLight;
    public float flareFadeSpeed;
    public float flareStrength;
    public bool fog;
    public Color fogColor;
    public float fogDensity;
    public float fogEndDistance;
    public FogMode fogMode;
    public float fogStartDistance;
    public float haloStrength;
    public Material skybox;

    public void Apply()
    {
        RenderSettings.ambientLight = ambientLight;
        RenderSettings.flareFadeSpeed = flareFadeSpeed;
        RenderSettings.flareStrength = flareStrength;
        RenderSettings.fog = fog;
        RenderSettings.fogColor = fogColor;
        RenderSettings.fogDensity = fogDensity;
        RenderSettings.fogEndDistance = fogEndDistance;
        RenderSettings.fogMode = fogMode;
        RenderSettings.fogStartDistance = fogStartDistance;
        RenderSettings.haloStrength = haloStrength;
        RenderSettings.skybox = skybox;
    }

    /// <summary>
    /// Loads the asset by name from the LightingMap folder through the base loader and casts it; a
    /// different asset type there makes the cast throw.
    /// </summary>
    public static RenderSettingScriptableObject Load(string assetName)
    {
        return (RenderSettingScriptableObject)LoadObj("LightingMap/" + assetName);
    }
}
