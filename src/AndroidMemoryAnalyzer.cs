/*
 * Asks the platform plugin for free memory and shifts the reported number right by 20 bits before
 * passing it on; it reports -1 when the plugin is disabled, returns null or gives text that does
 * not parse.
 */
using UnityEngine;
using System;

public class AndroidMemoryAnalyzer : MemoryAnalyzer
{
	long freeMemory = 200;

	override public long FreeMemory {
		get {
			return freeMemory;
		}
		protected set {
			freeMemory = value;
		}
	}

	override protected void OnGetFreeMemory (Action<long> cb)
	{
		long size = -1;
		if (PlatformPlugin.IsEnable) {
			PlatformPlugin.Instance.Call (U3DCallback.GetFreeMemory, (data) => {
				if (data == null) {
					size = -1;
				} else {
					string cur = (string)data["data0"];
					if (!long.TryParse (cur, out size)) {
						size = -1;
					} else {
						// For example, 2147483648 becomes 2048.
						size >>= 20;
					}
				}
				if (cb != null) {
					cb (size);
				}
			});
		} else {
			size = -1;
			if(cb != null) {
				cb(size);
			}
		}
	}
}
