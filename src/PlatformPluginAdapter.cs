/*
 * Inspector-facing component that, on Awake, adds the editor or the Android platform plugin
 * depending on Enabled and copies its configured values onto it.
 */
using System;
using UnityEngine;

public class PlatformPluginAdapter : MonoBehaviour
{
    public bool Enabled;
    public string AppKey;
    public string AppID;
    public int version;
    public ConnectServerURL ConnetServer = ConnectServerURL.NormalPublish;
    public int PlatformID = 1004;
    public bool DebugMode = true;
    public string Chanal = string.Empty;

    void Awake()
    {
        PlatformPlugin instance = null;
        if (Enabled == false)
        {
            instance = gameObject.AddComponent<EditorPlatformPlugin>();
        }
        else
        {
            instance = gameObject.AddComponent<AndroidPlatformPlugin>();
        }

        if (instance == null)
        {
            Debug.LogError("Fatal Error. To Be Supported.");
            return;
        }

        // Unity runs the new plugin's Awake inside AddComponent, so the plugin is already
        // registered as the singleton before these settings arrive. Because enable mirrors
        // Enabled, the editor plugin's Call answers with null immediately.
        instance.platformID = PlatformID;
        instance.debugMode = DebugMode;
        instance.appID = AppID;
        instance.appKey = AppKey;
        instance.enable = Enabled;
        instance.chanal = Chanal;
        instance.ConnetServer = ConnetServer;
        instance.version = version;
    }
}
