//池中对象

using UnityEngine;

public class PoolObj : MonoBehaviour 
{
	private GamePoolType poolType;		//对象池类型

	void OnDespawn()
	{
		// GetComponentsInChildren also returns this component itself and any nested PoolObj
		// components.
		var poolObjs = GetComponentsInChildren<PoolObj>();
		foreach ( var poolObj in poolObjs )
		{
		}
	}
}
