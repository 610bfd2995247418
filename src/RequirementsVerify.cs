/*
 * Evaluates lists of requirement IDs against Config rows and polls pending lists until they pass.
 * Verify loads each row, maps its RequirementType to a handler in the static array, and requires
 * every check to pass. LoopVerify queues Verifier objects. ScanVerifiers runs once per second
 * through InvokeRepeating, calls each valid Verifier, drops those whose callback returned true,
 * and stops the timer when none remain.
 */
using System.Collections.Generic;
using System;
using Verifier = RequirementsVerify.Verifier;

public class RequirementsVerify : UnityEngine.MonoBehaviour
{
	const float kBeginTime = 0;
	const float kRepeatRate = 1;

	/// <summary>
	/// The order must match Requirement.RType, since Verify indexes this array by the enum value.
	/// </summary>
	static Requirement[] requirements = new Requirement[]
	{
		new GoddessRequirement(),
		new EquipRequirement(),
		new CoalitionRequirement(),
		new RuneRequirement(),
		new KnighthoodRequirement(),
		new HeroRequirement(),
		new DunRequirement(),
		new FriendShipRequirement(),
		new FormationRequirement(),
		new FriendHelpRequirement(),
		new BattleRequirement(),
		new TaskRequirement(),
		new BagRequirement(),
		new BeautyRequirement(),
		new SummonRequirement()
	};

	/// <summary>
	/// Check requirement repeatedly.
	/// </summary>
	public class Verifier
	{
		IEnumerable<int> reqIDs;
		float interval;
		Predicate<int> callback;
		float startTime;
		int count;

		public Verifier(IEnumerable<int> reqIDs_, Predicate<int> callback_, float interval_)
		{
			// Starting one interval in the past lets the first TerminateVerify run the check at
			// once.
			startTime = -interval_;
			count = 0;

			reqIDs = reqIDs_;
			callback = callback_;
			interval = interval_;
			IsValid = true;
		}

		public bool TerminateVerify()
		{
			if (UnityEngine.Time.time - startTime < interval)
				return false;

			startTime = UnityEngine.Time.time;
			if (!RequirementsVerify.Verify(reqIDs))
				return false;

			// count is the 1-based number of passing checks. Returning true ends the polling;
			// returning false keeps it going.
			return callback(++count);
		}

		public bool IsValid
		{
			get;
			set;
		}
	}
	readonly List<Verifier> verifiers = new List<Verifier>();

	void BeginInvokeRepeating()
	{
		if (IsInvoking("ScanVerifiers"))
			return;

		InvokeRepeating("ScanVerifiers", kBeginTime, kRepeatRate);
	}

	/// <summary>
	/// Inserts a verifier.
	/// </summary>
	public void LoopVerify(Verifier verifier)
	{
		if (verifier == null)
			return;

		// A verifier already queued (same reference) is not added again, so it is never scanned
		// twice per tick.
		if (verifiers.FindIndex(v => (v == verifier)) < 0)
			verifiers.Add(verifier);

		BeginInvokeRepeating();
	}

	void ScanVerifiers()
	{
		for (int i = 0; i < verifiers.Count; i++)
		{
			Verifier x = verifiers[i];
			if (x.IsValid)
			{
				if (x.TerminateVerify())
					x.IsValid = false;
			}
		}
		// Removal waits until after the loop so that indexes stay valid while iterating.
		verifiers.RemoveAll(v => !v.IsValid);

		if (verifiers.Count == 0)
			Clear();
	}

	/// <summary>
	/// Clear all requirements.
	/// </summary>
	public void Clear()
	{
		CancelInvoke("ScanVerifiers");
		verifiers.Clear();
	}

	public static bool Verify(IEnumerable<int> reqIDs)
	{
		if (reqIDs == null)
		{
			Main.LogError("Invalid parameters.");
			return false;
		}

		// An empty list passes. The first missing row, invalid type or failed check returns false.
		foreach (var reqID in reqIDs)
		{
			Property rp = Config.instance.GetRow(Config.Table.Requirements, reqID);
			if (rp == null)
			{
				Main.LogError("Missing data. Requirements. ID = {0}", reqID);
				return false;
			}

			Requirement.RType rt = Property.ToEnum<Requirement.RType>(rp.GetProperty<string>(PID.RequirementType), Requirement.RType.Max);
			int index = (int)rt;
			if (!Requirement.IsValidRType(index))
			{
				Main.LogError("Requirement type is invalid. Requirements. ID = {0}, RequirementType = {1}", reqID, rt);
				return false;
			}
			
			if (!requirements[index].Verify(rp))
				return false;
		}
		return true;
	}
}
