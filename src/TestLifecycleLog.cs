/*
 * Logs to the Unity console on Awake, Start and OnDestroy, with Start logged as an error.
 */
using UnityEngine;

public class test : MonoBehaviour {
	
	void Awake()
	{
		Debug.Log("Test Awake!");
	}
	
	// Use this for initialization
	void Start () {
		Debug.LogError("Test Start!");
	}
	
	void OnDestroy()
	{
		Debug.Log("00000000000");	
	}
}
