/*
 * Logs this object's name as an error whenever it is enabled or disabled.
 */
using UnityEngine;
using Sellelio.Common;


public class ResourceAnalysis : MonoBehaviour
{
	void OnEnable()
	{
		UnityEngine.Debug.LogError("OnEnable "+name);
	}
	
	void OnDisable()
	{
		UnityEngine.Debug.LogError("OnDisable "+name);
	}
}
