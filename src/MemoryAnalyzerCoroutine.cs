using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Polls free memory each frame until at least 5 MB is reported or the platform gives no reading.
/// </summary>
abstract public class MemoryAnalyzer 
{
	abstract public long FreeMemory{ get; protected set; }//free memory value in MB
	abstract protected void OnGetFreeMemory(Action<long> cb);

	bool breakHelper = false;//flag to stop a GC helping process

	public IEnumerator GetFreeMemory(Action cb, bool strongGC)
	{
		float lastHelpTime = 0f;//time of last helping called to analyze again
		float forceTime = 0f;
		// Reset so the first once-a-second pass sees less than 5 and asks the native side again.
		FreeMemory = 0;
		breakHelper = false;
		GC.Collect();
		while (true) {
			if (Time.time - lastHelpTime > 1f) {
				// After four once-a-second passes, each further pass also runs GC or unloads
				// unused assets.
				if (forceTime >= 4) {//not first time, need helping
					if (strongGC) {
						Debug.LogError("strongGC");
						GC.Collect();
					} else {
						Resources.UnloadUnusedAssets();
					}
					// breakHelper is set only by a callback, and the loop checks it only on
					// once-a-second passes after the first. It therefore stops up to a second
					// after cb ran. There is no time limit.
					if (breakHelper) {
						Debug.LogError("GetFreeMemory break time = " + forceTime + " Time.time = " + Time.time);
						break;
					}
				} else {
					if (forceTime > 0) {
						if (breakHelper) {
							Debug.LogError("GetFreeMemory break time = " + forceTime + " Time.time = " + Time.time);
							break;
						}
					}
				}
				if (FreeMemory < 5)
					OnGetFreeMemory(null);//calling native GetMemory Code again
				lastHelpTime = Time.time;
				forceTime++;
			} else {
				// A callback is registered every frame in between. Once breakHelper is set they
				// all return early, so cb runs once per call.
				OnGetFreeMemory(delegate(long size) {
					if (breakHelper)
						return;
					if (size >= 0) {//just a memory status check
						FreeMemory = size;
					} else {//if don't get memory info of system, just consider it as enough memory
						FreeMemory = 200;
						if (cb != null)
							cb();
						breakHelper = true;
						return;
					}
					if (FreeMemory >= 5/*temp broken condition*/) {
						if (cb != null)
							cb();
						breakHelper = true;
					}
				});
			}
			yield return null;
		}

		yield return null;
	}
}
