/*
 * Cooldown flag: Record sets IsInCD, optionally grays the button and schedules StopCD after cd
 * seconds; a cd of zero or less just clears the flag.
 */
using UnityEngine;

public class CDTime : MonoBehaviour
{
	public bool IsInCD {get; private set;}
	public bool GrayColor {get ; set;}

	public void Record(float cd)
	{
		if (cd <= 0) {
			IsInCD = false;
			return;
		}
		IsInCD = true;
		if (GrayColor) {
			Utils.SetButtonColor (transform.gameObject, false);
		}
		Invoke ("StopCD", cd);
	}

	public void StopCD()
	{
		CancelInvoke ("StopCD");
		if (IsInCD) {
			if (GrayColor) {
				Utils.SetButtonColor (transform.gameObject, true);
			}
			IsInCD = false;
		}
	}
}
