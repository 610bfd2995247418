/*
 * Drives the battle scene's lifecycle. The static entry points unload the current scene,
 * initialize Battle, enter a BattleScene through SceneManager, and after Battle.OnSceneReady and
 * the loading-end hook they run StartSettings plus a follow-up action. OnQuit and OnUnload stop
 * screen effects and release the camera before tearing down battle state. A nested rectangle built
 * from path nodes lets SplitSegments divide DynamicAssets into an in-view group and an out-of-view
 * group, which LoadRemains then loads in that order.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;

public class BattleScene : Scene
{
    public const string CameraName = "battle";

	/// <summary>
	/// Axis-aligned rectangle on the XZ plane; Contains uses strict comparisons, so a point exactly
	/// on an edge counts as outside.
	/// </summary>
	private class BaeeAssetRectInfo
	{
        const float kScreenHalf = 20.0f;
		public float left;
		public float right;
		public float top;
		public float bottom;

		public bool Contains(float x, float z)
		{
			if (x > left && x < right && z > bottom && z < top)
			{
				return true;
			}
			return false;
		}

		static private Vector3 GetArea(int segment)
		{
			return Battle.Instance.Path.GetNodePos(segment);
		}

        /// <summary>
        /// Returns null when the needed path nodes are invalid. Index 1 measures from node 0 and
        /// any other index from the world origin, and the span is widened by kScreenHalf on each
        /// side: prev (0,0) and pos (30,10) give left -20, right 50, bottom -20, top 30.
        /// </summary>
        static public BaeeAssetRectInfo GetCenterRect(int segmentIndex)
		{
			var pos = GetArea(segmentIndex);
			if (!Utils.IsPosValid(pos))
			{
				return null;
			}
			Vector3 prev;
			if (segmentIndex == 1)
			{
				prev = GetArea(0);
				if (!Utils.IsPosValid(prev))
				{
					return null;
				}
			}
			else
			{
				prev = Vector3.zero;
			}
			var rect = new BaeeAssetRectInfo();
            if (prev.x > pos.x)
            {
                // The sum reduces to pos.x, so prev.x 30 and pos.x 10 give left -10 and right 50.
                rect.left = prev.x + (pos.x - prev.x) - kScreenHalf;
                rect.right = prev.x + kScreenHalf;
            }
            else
            {
                rect.left = prev.x - kScreenHalf;
                rect.right = prev.x + (pos.x - prev.x) + kScreenHalf;
            }
	        rect.bottom = prev.z - kScreenHalf;
			rect.top = prev.z + (pos.z - prev.z) + kScreenHalf;
			return rect;
		}
	}
	
    private IEnumerator<BaseAsset[]> iterator;
    private readonly List<BaseAsset[]> segments = new List<BaseAsset[]>();
	
	public static void QuitBattle()
	{
		var scene = SceneManager.GetCurrent<BattleScene>();
		if (scene)
		{
			scene.Quit();
		}
    }

    bool SplitSegments()
    {
        // Assigned before the early returns so LoadRemains has an enumerator even when this
        // returns false.
        iterator = segments.GetEnumerator();
        if (DynamicAssets.Length == 0)
        {
            return false;
        }

        var view = BaeeAssetRectInfo.GetCenterRect(1);
        if (view == null)
        {
            return false;
        }

        var the = new List<BaseAsset>();
        var rest = new List<BaseAsset>();
        
        foreach (var asset in DynamicAssets)
        {
            var pos = asset.transform.position;
			if (view.Contains(pos.x, pos.z))
			{
				the.Add(asset);
			}
			else
			{
				rest.Add(asset);
			}
        }

        segments.Add(the.ToArray());
        segments.Add(rest.ToArray());
        // Re-fetched after the Adds, because a List enumerator taken before the list changed would
        // throw InvalidOperationException on MoveNext.
        iterator = segments.GetEnumerator();
        return true;
    }

    /// <summary>
    /// Needs SplitSegments to have set iterator; it resumes from wherever iterator stands and
    /// passes a copy of each remaining group to LoadDynamicAssets.
    /// </summary>
    void LoadRemains()
    {
        while (iterator.MoveNext())
        {
            LoadDynamicAssets(iterator.Current.ToArray());
        }
    }
    
    protected override void LoadStrategy(VoidCallback cb = null)
    {
        // cb runs before base loading starts, not when it finishes, and base.LoadStrategy receives
        // no callback.
        if (cb != null)
        {
            cb();
        }
        base.LoadStrategy();
    }

    protected override void OnEnter()
    {
        gameObject.SetActive(true);
        MonoSingleton<SceneManager>.instance.OnSceneEnter(this);
		CameraCtrls[CameraName] = Battle.CamreControl;
		Main.instance.CameraCtrl.CameraType = CameraControl.CamType.Static;
		CurCamera = CameraName;
	}

    protected override void OnQuit()
    {
        StopScreenVfx();
        SetCameraController(false, true);
		Battle.Instance.ClearBattleData(false);
		// Battle data is cleared before its GameObject is destroyed; Unity carries out the Destroy
		// at the end of the frame.
		UnityEngine.Object.Destroy(Battle.Instance.gameObject);
		DefaultCleanUp();
    }

    protected override void OnUnload()
    {
        StopScreenVfx();
        SetCameraController(false, true);
        MonoSingleton<CDungeonFinishDataManager>.instance.ClearWinAndFailSeq();
        Battle.CleanupSchedulers();
        if (Battle.BattleActive)
        {
            Battle.UnInit();
        }
		DefaultCleanUp();
    }

    /// <summary>
    /// Unlike Fight, this enables the camera controller before StartSettings and finishes by
    /// calling fightCreateAction, which is invoked without a null check; callback is handed only to
    /// Battle.OnSceneReady.
    /// </summary>
    public static void FightPreload(string sceneName, Battle.EState initState, Battle.Type type, System.Action callback, Action fightCreateAction)
    {
      
        MonoSingleton<SceneManager>.instance.UnloadCurrent();
        Battle.InitBattle(type);

        MonoSingleton<SceneManager>.instance.Enter<BattleScene>(sceneName, scene =>
        {
            Battle.OnSceneReady(scene, initState, callback, () =>
            {
                MonoSingleton<SceneManager>.instance.OnProcessLoadingEnd(delegate
                    {
                        SetCameraController(true, false);

                        if (scene != null)
                        {
                            scene.StartSettings();
                        }
                        fightCreateAction();
                    });
            });
        }, false, true);
    }

    public static void Fight(string sceneName, Battle.EState initState, Battle.Type type, System.Action callback, int dunID = -1)
    {
        var enter = new System.Action(() =>
        {
            MonoSingleton<SceneManager>.instance.Enter<BattleScene>(sceneName, scene =>
            {
                Battle.OnSceneReady(scene, initState, callback, () =>
                {
                    MonoSingleton<SceneManager>.instance.OnProcessLoadingEnd(delegate
                    {
                        if (scene != null)
                        {
                            scene.StartSettings();
                        }

                        if (callback != null)
                        {
                            callback();
                        }
                    });
                });
            }, false, true);
        });
        MonoSingleton<SceneManager>.instance.UnloadCurrent();
        Battle.InitBattle(type, dunID);
        // A negative dunID skips PVE initialization; otherwise the scene is entered only after
        // InitPVEGame reports success, and on failure the error is logged and neither the scene
        // nor callback runs.
        if (dunID < 0)
        {
            enter();
			return;
        }
        Battle.Instance.InitPVEGame(delegate(bool b)
        {
            if (!b)
            {
                Main.LogError("Fatal error.");
            }
            else
            {
                enter();
            }
        });
    }

    public static void PVEEnter(int dunID, Action callback = null)
    {
        var sceneName = Config.instance.GetColumn<string>(Config.Table.Scene, dunID, PID.SceneResource, string.Empty);
        // An empty scene resource is logged and replaced by a fixed default scene name.
        if (sceneName.Equals(string.Empty))
        {
            Main.LogError("this scene resource is empty! SceneID = {0}", dunID);
            sceneName = "10101";
        }
        Fight(sceneName, Battle.EState.WaitForRun, Battle.Type.Normal, callback, dunID);
    }

    public static void VideoEnter(string sceneName, List<int> allyList, List<int> rivalHeroList, List<int> npcList, System.Action callback = null)
    {
        // Null lists are skipped, and the npc list passes true to GetResourcesPreloadInfo. Entry
        // starts only after the preload finishes, in state None and type Video, and OnVideoStart
        // runs after StartSettings.
        var resourceInfoList = new List<ResourceMgr.PreloadInfo>();
        if (allyList != null)
        {
            resourceInfoList.AddRange(BattleResource.GetResourcesPreloadInfo(allyList));
        }
        if (rivalHeroList != null)
        {
            resourceInfoList.AddRange(BattleResource.GetResourcesPreloadInfo(rivalHeroList));
        }
        if (npcList != null)
        {
            resourceInfoList.AddRange(BattleResource.GetResourcesPreloadInfo(npcList, true));
        }
        ResourceMgr.Instance.Preload(resourceInfoList, delegate()
        {
            FightPreload(sceneName, Battle.EState.None, Battle.Type.Video, callback, delegate
            {
                Battle.Instance.OnVideoStart();
            });
        }, true);
    }
}
