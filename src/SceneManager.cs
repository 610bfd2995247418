using UnityEngine;
using System;
using System.Collections.Generic;
using Module.Log;
using Random = UnityEngine.Random;

public class SceneManager : MonoSingleton<SceneManager>
{
	/// <summary>
	/// Loaded scenes keyed by the name they were loaded under; an entry is reused instead of
	/// loading again.
	/// </summary>
	private readonly Dictionary<string, Scene> scenes = new Dictionary<string, Scene>();
	private string currentSceneName = "main";

	private Action<Scene> onSceneLoaded;
	private VoidCallback onPercentEnd;
	private float step;
	private float toPercent;

	/// <summary>
	/// Callbacks that return true are removed after firing, so a callback is one-shot unless it
	/// returns false.
	/// </summary>
	private readonly List<Predicate<bool>> onSwitched = new List<Predicate<bool>>();

	public string CurrentSceneName
    {
		get { return currentSceneName; }
		private set { currentSceneName = value; }

    }

	public string LoadingScene { get; private set; }

	public bool AllowSceneActivation { get; private set; }

	protected override void Init ()
	{
		LoadingScene = string.Empty;
		AllowSceneActivation = true;
	}

	public static Scene CurrentScene
	{
		 get
		 {
			return MonoSingleton<SceneManager>.instance.Current;
		 }
    }

	public static T GetCurrent<T>() where T : Scene
	{
		return CurrentScene as T;
    }

	/// <summary>
	/// The scene it is being used.
	/// </summary>
	public Scene Current
	{
		get
        {
			Scene scene;
			// Null while no scene matches, e.g. after CurrentSceneName is cleared during a
			// non-additive load.
			return scenes.TryGetValue(CurrentSceneName, out scene) ? scene : null;
        }
	}

	public void RegistCallback(Predicate<bool> cb)
	{
		if (!onSwitched.Contains(cb))
			onSwitched.Add(cb);
    }

	public void UnregistCallback(Predicate<bool> cb)
	{
		if (onSwitched.Contains(cb))
			onSwitched.Remove(cb);
	}

	public void OnSwitched(bool isSwtichScene)
	{
		int i = 0;
		// The index only advances when the entry stays, because RemoveAt shifts the next entry
		// into slot i; null entries are dropped too.
		while (i < onSwitched.Count)
		{
			if (null == onSwitched[i] || onSwitched[i](isSwtichScene))
			{
				onSwitched.RemoveAt(i);
            }
			else
            {
				i++;
            }
        }
	}
    
	public void OnSceneLoaded(Scene scene)
	{
		if (scene != null)
		{
			// Stored under LoadingScene, not scene.Name, so a later Load of the same name finds it
			// in the dictionary.
			scenes[LoadingScene] = scene;
			scene.gameObject.SetActive(AllowSceneActivation);
		}
		if (null != onSceneLoaded)
		{
			onSceneLoaded(scene);
			// Cleared after the call; while it is non-null, Load treats a load as still in
			// progress.
			onSceneLoaded = null;
        }
    }

	public void OnSceneEnter(Scene scene)
	{
		if (scene != null)
			CurrentSceneName = scene.Name;
		else
			CurrentSceneName = string.Empty;
		OnSwitched(true);
    }

	/// <summary>
	/// Enter the specified sceneName.
	/// </summary>
	/// <param name="sceneName">Scene name.</param>
	/// <param name="additive">If set to <c>true</c> additive.</param>
	/// <param name="onEnterCallback">On enter callback.</param>
	/// <param name="allowSceneActivation">If set to <c>true</c> allow scene activation.</param>
	/// <typeparam name="T"></typeparam>
	public bool Enter<T>(string sceneName, Action<T> onEnterCallback = null, bool additive = false, bool allowSceneActivation = true) where T : Scene
    {
		// The current scene is quit only after Load has accepted the request, so a rejected load
		// leaves it running.
		bool loading = Load(sceneName, scene =>
		{
			if (scene)
				scene.Enter();
			if (onEnterCallback != null)
				onEnterCallback(scene as T);
        }, additive, allowSceneActivation);
		if (loading)
        {
			Scene scene = Current;
			if (scene != null)
				scene.Quit();
        }
		return loading;
    }

	/// <summary>
	/// Enter the specified sceneName and onloaded and onEnterCallback.
	/// </summary>
	/// <param name="sceneName">Scene name.</param>
	/// <param name="onloaded">On loaded.</param>
	/// <param name="onEnterCallback">On enter callback.</param>
	/// <param name="additive">If set to <c>true</c> additive.</param>
	/// <param name="allowSceneActivation">If set to <c>true</c> allow scene activation.</param>
	/// <typeparam name="T"></typeparam>
	public bool Enter<T>(string sceneName, Action<T> onloaded, Action<T> onEnterCallback, bool additive = false, bool allowSceneActivation = true) where T : Scene
    {
		bool  loading = Load(sceneName, scene =>
		{
			if (onloaded != null)
				onloaded(scene as T);
			if (scene)
				scene.Enter();
			if (onEnterCallback != null)
				onEnterCallback(scene as T);
        }, additive, allowSceneActivation);
		if (loading)
		{
			Scene scene = Current;
			if (scene != null)
				scene.Quit();
		}
		return loading;
    }

	/// <summary>
	/// Load the specified sceneName.
	/// </summary>
	/// <param name="sceneName">Scene name.</param>
	/// <param name="additive">If set to <c>true</c> additive.</param>
	/// <param name="onloaded">On loaded.</param>
	/// <param name="allowSceneActivation">If set to <c>true</c> allow scene activation.</param>
	public bool Load(string sceneName, Action<Scene> onloaded = null, bool additive = false, bool allowSceneActivation = true)
	{
		AllowSceneActivation = allowSceneActivation;
		if (onSceneLoaded != null)
		{
			if (LoadingScene.Equals(sceneName))
			{
				Main.Log("<color=yellow>Load the same scenes. Wait for completion : {0}, Try to callback with the last actions.</color>", LoadingScene);
				// A repeat request for the scene already loading replaces the previous callback
				// instead of adding a second one.
				onSceneLoaded = onloaded;
				return true;
			}
			// Only one load at a time; a different scene while a load is pending is refused with
			// false.
			Main.LogError("Unable to load multiple scenes. Wait for completion : {0}, Try to load {1}", LoadingScene, sceneName);
			return false;
		}
		LoadingScene = sceneName;
		onSceneLoaded = onloaded;
		OnProcessLoadingBegin();
		Scene scene = Current;
		if (scene != null)
		{
			// Reloading the active scene quits it and fires the callback synchronously; false
			// means nothing asynchronous is pending.
			if (scene.Name.Equals(sceneName))
			{
				Current.Quit();
				OnSceneLoaded(scene);
				return false;
            }
			else if (!additive)
			{
				// Cleared before Unload so Current is null while the old scene is torn down.
				CurrentSceneName = string.Empty;
                Unload(scene);
            }
		}
		Scene inScene = null;
		if (scenes.TryGetValue(sceneName, out inScene))
		{
			// Cached scene: completes synchronously and returns false, so Enter does not quit the
			// current scene.
			OnSceneLoaded(inScene);
			return false;
        }
		Main.Log("<color=yellow>Loading...... Scene: {0} </color>", sceneName);
        ResourceMgr.Instance.LoadSceneASync(sceneName, b =>
		{
			if(!b)
			{
				// Failure still calls OnSceneLoaded with null so the pending callback is cleared
				// and later loads are allowed.
				OnSceneLoaded(null);
				Main.LogError("Fail to load the scene : {0}", sceneName);
			}
        }, additive, true) ;
		return true;
    }
    #region Loading

	/// <summary>
	/// Raises the process loading begin event.
	/// </summary>
	public void OnProcessLoadingBegin()
    {
		int number;
		// Scenes named by an integer below 10 show no loading screen; OnProcessLoadingEnd applies
		// the same rule.
		if (int.TryParse(LoadingScene, out number) && number < 10)
			return;
		UISceneLoading.Show(true);
		UISceneLoading.Instance.Percent = 0;
		// Starts the bar animating toward 100 from 0.
		OnPrecessLoadingUpdate(100);
    }
	/// <summary>
	/// Raises the precess loading update event.
	/// </summary>
	/// <param name="percent">Percent.</param>
	/// <param name="callback">Callback.</param>
	public void OnPrecessLoadingUpdate(int percent, VoidCallback callback = null)
    {
		CancelInvoke("UpdateValue");
		if(UISceneLoading.Instance == null ||!UISceneLoading.Instance.Display)
			return;
		onPercentEnd = callback;
		// A lower target jumps down at once instead of animating.
		if (percent < UISceneLoading.Instance.Percent)
		{
			UISceneLoading.Instance.Percent = percent;
			if(null != onPercentEnd)
				onPercentEnd();
			return;
        }
		toPercent = percent;
		// Step is 2% of the gap between current and target, e.g. from 0 to 100 it is 2.
		step = Mathf.Lerp(UISceneLoading.Instance.Percent, toPercent, 0.02f);
		// Steps under 1 would barely move, so the bar snaps to the target and finishes.
		if ((int)step <= 0)
        {
			UISceneLoading.Instance.Percent = toPercent;
			if(null != onPercentEnd)
				onPercentEnd();
			return;
        }
		Invoke("UpdateValue", 0);
    }
	/// <summary>
	/// Updates the value.
	/// </summary>
	void UpdateValue()
    {
		CancelInvoke("UpdateValue");
		float p = UISceneLoading.Instance.Percent;
		p += step;
		UISceneLoading.Instance.Percent = Mathf.Min(p, toPercent);
		if(UISceneLoading.Instance.Percent < toPercent)
			Invoke("UpdateValue", 0.1f);
		else if(null != onPercentEnd)
			onPercentEnd();
    }
    /// <summary>
    /// Raises the process loading end event.
    /// </summary>
    /// <param name="cb">Cb.</param>
    public void OnProcessLoadingEnd(VoidCallback cb)
    {
		int number;
		if(int.TryParse(CurrentSceneName, out number) && number < 10)
		{
			UISceneLoading.Show(false);
			if(null != cb)
				cb();
			return;
        }
		OnPrecessLoadingUpdate(100, () =>
		{
			// Hides the screen 0.2 s after the bar reaches 100 so the full bar is visible briefly.
			Utils.Instance.DelayCall(0.2f, () =>
				{
					UISceneLoading.Show(false);
					if(null != cb)
						cb();
                });
        });
	}
    #endregion
	/// <summary>
	/// Unload the specified sceneName, exclusionUsing.
	/// </summary>
	/// <param name="sceneName">Scene name.</param>
	/// <param name="exclusionUsing">If set to <c>true</c> exclusion using.</param>
	public void Unload(string sceneName, bool exclusionUsing = true)
	{
		if (exclusionUsing)
		{
			Scene scene = Current;
			// With exclusionUsing, the active scene is never unloaded by name.
			if (null != scene && scene.Name.Equals(sceneName))
			{
				Main.LogError("Scene is using. Can't not unload the using scene.");
				return;
			}
		}
		Scene inScene = null;
		if (scenes.TryGetValue(sceneName, out inScene))
		{
			scenes.Remove(inScene.Name);
			inScene.Unload();
		}
	}
    
	/// <summary>
	/// Unload the specified scene.
	/// </summary>
	/// <param name="scene">Scene.</param>
	public void Unload(Scene scene)
	{
		if (scene == null)
			return;
		scenes.Remove(scene.Name);
		scene.Unload();
	}

	/// <summary>
	/// Unloads all.
	/// </summary>
	/// <param name="exclusionUsing">If set to <c>true</c> exclusion using.</param>
	public void UnloadAll(bool exclusionUsing = true)
	{
		Scene using_scene = Current;
		foreach (Scene scene in scenes.Values)
		{
			if (!scene)
				continue;
			if (exclusionUsing && using_scene == scene)
				continue;
			scene.Unload();
		}
		// The dictionary is emptied and only the active scene, if kept, is put back.
		scenes.Clear();
		if (exclusionUsing && using_scene)
			scenes[using_scene.Name] = using_scene;
    }

	/// <summary>
	/// Unloads the current.
	/// </summary>
	public void UnloadCurrent()
	{
		Unload(Current);
    }

	/// <summary>
	/// Unloads the current.
	/// </summary>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public void UnloadCurrent<T>() where T : Scene
	{
		Unload(Current as T);
    }
}
