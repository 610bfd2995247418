/*
 * Tracks which resource/package pairs are preloaded into one pool and applies queued add and
 * remove requests in batches. Action queues a request and replaces any earlier queued request for
 * the same pair, so only the latest operation survives. Trace then compares the queue with the
 * tracked list: new adds are preloaded and tracked, and removes of tracked pairs are destroyed
 * from the pool. IsSyncing stays true while a preload is pending, and OnSyncCompleted runs once
 * when it finishes and is then cleared.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using Debug=UnityEngine.Debug;

public class ResourceTracer
{
	public struct TraceInfoExt
	{
		public enum OperatorType : int { Add, Remove }

		public string ResourceName;
		public string Package;
		public OperatorType OpType;

		public TraceInfoExt(KeyValuePair<string, string> info, OperatorType t)
		{
			ResourceName = info.Key;
			Package = info.Value;
			OpType = t;
		}

		/// <summary>
		/// Only name and package are compared, so an Add and a Remove for the same pair count as
		/// equal.
		/// </summary>
		public bool Equals(TraceInfoExt ext)
		{
			return ResourceName == ext.ResourceName && Package == ext.Package;
		}
	}

	private readonly List<TraceInfoExt> waitForSync = new List<TraceInfoExt>();
	private readonly List<KeyValuePair<string, string>> traceList = new List<KeyValuePair<string, string>>();

	public static readonly ResourceTracer Instance = new ResourceTracer();

	public bool IsSyncing = false;
	public VoidCallback OnSyncCompleted = null;
	public GamePoolType Pool;

	public void Clear(bool trace = true)
	{
		RangeAction(traceList, TraceInfoExt.OperatorType.Remove, trace);
	}

	/// <summary>
	/// Removals of every tracked pair are queued but not applied, then the new adds replace
	/// removals for the same pairs, and both are applied in one Trace. For example, with {a,b}
	/// tracked and a sync of {b,c}, a is destroyed, c is preloaded, and b is kept without
	/// reloading.
	/// </summary>
	public void Sync(List<KeyValuePair<string, string>> resPkgs, bool trace = true)
	{
		Clear(false);

		RangeAction(resPkgs, TraceInfoExt.OperatorType.Add, trace);
	}

	public void Add(KeyValuePair<string, string> resPkg, bool trace = true)
	{
		Action(new TraceInfoExt(resPkg, TraceInfoExt.OperatorType.Add), trace);
	}

	public void Action(TraceInfoExt resPkg, bool trace = true)
	{
		int index = waitForSync.FindIndex(res => res.Equals(resPkg));

		if (index >= 0)
		{
			waitForSync[index] = resPkg;
		}
		else
		{
			waitForSync.Add(resPkg);
		}

		Trace(trace);
	}

	public void RangeAction(List<KeyValuePair<string, string>> resPkgs, TraceInfoExt.OperatorType op, bool trace = true)
	{
		foreach (var pkg in resPkgs)
		{
			Action(new TraceInfoExt(pkg, op), false);
		}

		Trace(trace);
	}

	public void Trace(bool trace = true)
	{
		if (!trace) { return; }
		Trace(this);
	}

	public static GamePoolType GetPoolType(string res, string pkg = "@", GamePoolType def = GamePoolType.Battle)
	{
		var info = new KeyValuePair<string, string>(res, pkg);
		// Matches the exact key and value through KeyValuePair's field-wise equality; a tracked
		// pair returns the tracker's Pool.
		var index = Instance.traceList.FindIndex(pair => pair.Equals(info));

		if (index >= 0)
		{
			var dsc = Instance;
			return dsc.Pool;
		}

		return def;
	}

	static void Trace(ResourceTracer tracer)
	{
		var pool = GamePoolManager.Instance().GetPool(tracer.Pool);
		var toSync = new List<ResourceMgr.PreloadInfo>();

		foreach (TraceInfoExt ext in tracer.waitForSync)
		{
			var info = new KeyValuePair<string, string>(ext.ResourceName, ext.Package);
			var index = tracer.traceList.FindIndex(pair => pair.Equals(info));

			// An Add of a pair that is already tracked and a Remove of an untracked pair are both
			// ignored.
			if (index < 0 && ext.OpType == TraceInfoExt.OperatorType.Add)
			{
				toSync.Add(new ResourceMgr.PreloadInfo(ext.ResourceName, ext.Package, tracer.Pool));
				tracer.traceList.Add(info);
			}
			else
			if (index >= 0 && ext.OpType == TraceInfoExt.OperatorType.Remove)
			{
				pool.Destroy(ext.ResourceName, ext.Package);
				tracer.traceList.RemoveAt(index);
			}
		}
		tracer.waitForSync.Clear();

		// The completion delegate counts down from the number of preloaded entries. At zero, the
		// callback is taken and cleared before it runs, so it can register a new one.
		var count = toSync.Count;
		if (count == 0) { return; }

		tracer.IsSyncing = true;
		ResourceMgr.Instance.Preload(toSync, delegate
		{
			if (--count <= 0)
			{
				tracer.IsSyncing = false;
				var cb = tracer.OnSyncCompleted;
				tracer.OnSyncCompleted = null;
				if (cb != null) { cb(); }
			}
		}, true);
	}
}
