/*
 * Plays the sequencer array in order, chaining each one's PlaybackFinished back to Next, and
 * unloads the scene once the array is exhausted. Enter loads it non-additively with activation
 * off. OnEnter registers it as current and, once the loading screen ends, activates it and starts
 * at step 0. Escape or a click on the skip object calls Stop.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// sequencer OnQuit line
/// </summary>
public class SeqScene : Scene
{
	public USSequencer[] sequences;
	private GameObject bntQuit;
	private Camera camera;
	private int step;
	public int[] BreakPoints = new int[0];
	private readonly List<int> triggered = new List<int>(5);
	private Action<int> OnComplete;
	private USSequencer seq;
	private bool stop;

	private void Awake()
	{
		camera = transform.Find("MV2/Camera").GetComponent<Camera>();
		bntQuit = transform.Find("MV2/Camera/Optional/MovieMode/Skip").gameObject;
	}

	private void Next()
	{
		// Set by OnQuit, so a late PlaybackFinished cannot advance past a quit.
		if (stop)
		{
			return;
		}
		if (step >= sequences.Length)
		{
			MonoSingleton<SceneManager>.instance.Unload(this);
			return;
		}
		seq = sequences[step];
		step++;
		// Null entries are skipped, so [A, null, B] plays A and then B.
		if (!seq)
		{
			Next();
			return;
		}
		// Looping and ping-pong are turned off so that playback actually finishes and triggers
		// Next.
		seq.IsLopping = false;
		seq.IsPingPonging = false;
		seq.PlaybackFinished = Next;
		seq.Play();
	}

	protected override void OnEnter()
	{
		MonoSingleton<SceneManager>.instance.OnSceneEnter(this);
		MonoSingleton<SceneManager>.instance.OnProcessLoadingEnd(() =>
        {
			gameObject.SetActive(true);
			StartSettings();
            stop = false;
            step = 0;
            Next();
        });
	}

	protected override void OnQuit()
	{
		step = 0;
		stop = true;
		UICamera.currentCamera.gameObject.SetActive(true);
		MonoSingleton<SceneManager>.instance.Unload(this);
		// A quit reports -1 to the caller's completion callback.
		if (OnComplete != null)
			OnComplete(-1);
	}

	void Update()
	{
		if (UIManager.CheckEscape())
		{
			Main.Log("CheckEscape");
			Stop();
			UIManager.EscapeUsed = true;
		}
		if (Input.GetMouseButtonDown(0))
		{
			Ray ray = camera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			// The ray uses the scene's own camera and reaches 10000 units.
			if (Physics.Raycast(ray, out hit, 10000))
			{
				if (hit.collider.gameObject.Equals(bntQuit))
				{
					Stop();
				}
			}
		}
	}

	/// <summary>
	/// Enter the specified sceneName and onComplete.
	/// </summary>
	/// <param name="sceneName">Scene name.</param>
	/// <param name="onComplete">On complete. param 0 : OnEnter,other outside callback type, -1 : can't create scene , else outside callback type.</param>
	public static void Enter(string sceneName, Action<int> onComplete)
	{
		MonoSingleton<SceneManager>.instance.Enter<SeqScene>(sceneName, scene =>
		{
			// A null scene means the load failed, so the caller gets -1 right away.
			if (scene != null)
			{
				scene.OnComplete = onComplete;
			}
			else if (onComplete != null)
				onComplete(-1);
		}, additive: false, allowSceneActivation: false);
	}

	void Stop()
	{
        if (seq)
			seq.Stop();
		MonoSingleton<SceneManager>.instance.Unload(this);
        BattleVideo.ForceCompleted();
	}
}
