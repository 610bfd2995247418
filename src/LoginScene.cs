/*
 * Enters the login scene through SceneManager. On entry it registers its child CameraControl as
 * the current camera, enables it after loading ends, and opens either the notice window or the
 * server window unless SelectCharacter is set. OpenUI also runs from EnterLogin's callback when
 * the entered scene is missing, and quitting destroys the server and role-creation windows.
 */
using UnityEngine;
using System;

public class LoginScene : Scene
{
    public const string ControllerName = "CameraControl";
    public const string CameraName = "Camera";
	
    static System.Action<LoginScene> onSceneLoad;
    static VoidCallback onLoadComplete;

	/// <summary>
	/// When true, OpenUI returns without opening any window.
	/// </summary>
	public static bool SelectCharacter = false;

    public static void EnterLogin()
    {
        MonoSingleton<SceneManager>.instance.Enter<LoginScene>("1", delegate(LoginScene scene)
            {
                if (!scene)
                {
                    Main.LogError("login scene is null!");
                    OpenUI();
                }
            },false,true);
    }

    static void OpenUI()
    {
		if (SelectCharacter)
		{
			return;
		}
        // The notice window takes priority and is not reopened if it is already open; otherwise
        // the server window opens.
        if (UINoticeHTML.CanOpen())
        {
			if (!UIManager.Instance().IsOpen(WinID.UINoticeHTML))
			{
            	UIManager.Instance().OpenWindow(WinID.UINoticeHTML, null);
			}
        }
        else
        {
            UIManager.Instance().OpenWindow(WinID.UIServer, null);
        }
    }

    /// <summary>
    /// cb runs immediately and base.LoadStrategy is not called.
    /// </summary>
    protected override void LoadStrategy(VoidCallback cb = null)
    {
        if (cb != null)
        {
            cb();
        }
    }

    protected override void OnEnter()
    {
        // The finally block makes OpenUI run even when setup throws; the exception is logged and
        // not rethrown.
        try
        {
            gameObject.SetActive(true);
            MonoSingleton<SceneManager>.instance.OnSceneEnter(this);

            StartSettings();

            var control = GetComponentInChildren<CameraControl>();
            CameraCtrls[CameraName] = control;
            Main.instance.CameraCtrl.CameraType = CameraControl.CamType.Static;
            CurCamera = CameraName;

            MonoSingleton<SceneManager>.instance.OnProcessLoadingEnd(delegate
            {
                SetCameraController(true, false);
            });
        }
        catch (Exception e)
        {
            Main.LogException(e);
        }
        finally
        {
            OpenUI();
        }
    }

    protected override void OnQuit()
    {
        UIManager.Instance().Destroy(WinID.UIServer);
        UIManager.Instance().Destroy(WinID.UICreateRole);
    }
    
    public static void QuitLogin()
    {
        MonoSingleton<SceneManager>.instance.UnloadCurrent<LoginScene>();
    }
}
