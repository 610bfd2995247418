/*
 * Runs one-shot timers in seconds: AddClock takes a pooled or new ClockData and returns its ID,
 * FixedUpdate counts each one down and, at zero or below, removes it and calls its callback with
 * the stored parameter, and RemoveClock cancels a timer and returns its record to the pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AlarmClock : MonoSingleton<AlarmClock>
{
	//ClockData.remainingTime: in second
	class ClockData
	{
		public long				clockID;
		public float			remainingTime;
		public Action<object>	recall;
		public object			param;
	}

	/// <summary>
	/// IDs only increase from 0, so they are not reused even when their records are.
	/// </summary>
	private long newClockID;
	private Dictionary<long, ClockData> dictRecall = new Dictionary<long, ClockData>();
	private List<ClockData> listClockDataPool = new List<ClockData>();

	public long AddClock(float alarmTime, Action<object> recall, object param = null)
	{
		ClockData clockData = null;
		if (listClockDataPool.Count != 0) {
			clockData = listClockDataPool[0];
			listClockDataPool.RemoveAt(0);
		} else {
			clockData = new ClockData();
		}
		clockData.clockID = GetNewTimeID();
		clockData.remainingTime = alarmTime;
		clockData.recall = recall;
		clockData.param = param;
		dictRecall.Add(clockData.clockID, clockData);
		return clockData.clockID;
	}

	public void RemoveClock(long clockID)
	{
		if (dictRecall.ContainsKey(clockID)) {
			listClockDataPool.Add(dictRecall[clockID]);
			dictRecall.Remove(clockID);
		}
	}

	void FixedUpdate()
	{
		List<long> tempList = null;
		// Due keys are collected first because the dictionary cannot be changed while it is being
		// enumerated.
		foreach (var dict in dictRecall) {
			dict.Value.remainingTime -= Time.deltaTime;
			if (dict.Value.remainingTime <= 0) {
				if (tempList == null)
					tempList = new List<long>();
				tempList.Add(dict.Key);
			}
		}
		if (tempList != null) {
			foreach (var b in tempList) {
				ClockData data;
				// An earlier callback in this same pass may already have removed this clock.
				if (!dictRecall.TryGetValue(b, out data))
					continue;
				RemoveClock(b);
				if (data.recall != null) {
					if ((data.recall.Target != null && !data.recall.Target.Equals(null)) || data.recall.Target == null) {//judge if the recall function is destroyed
						data.recall(data.param);
					}
				}
			}
		}
	}

	long GetNewTimeID()
	{
		return newClockID++;
	}
}
