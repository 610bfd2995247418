/*
 * Marks its GameObject to survive scene loads as soon as it awakes.
 */
using UnityEngine;

public class CDontDestroyOnLoad : MonoBehaviour
{
	void Awake()
	{
		DontDestroyOnLoad (transform.gameObject);
	}
}
