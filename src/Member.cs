/*
 * Holds values in four typed arrays (int, bool, string, float) that subclasses read by byte index
 * through protected getters. Init runs the subclass's InitMembers first and then sets all four
 * arrays to null, so values must be read inside InitMembers.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ArrayIndexes
{
    public int[] indexes;
}

/// <summary>
/// C#脚本对象
/// 脚本解析出的数据.数据通过
/// </summary>
public class Member : MonoBehaviour	
{	
	[HideInInspector]	
	public int[] nMems;				//int
	[HideInInspector]	
	public bool[] bMems;			//bool
	[HideInInspector]
	public string[] strMems;		//string
	[HideInInspector]
	public float[] fMems;			//float
		
	protected virtual void Init()
	{
		InitMembers();
		ClearMemArray();
	}
	
	protected virtual void InitMembers(){}
	
	/// <summary>
	/// After this runs, every getter throws until the arrays are assigned again.
	/// </summary>
	private void ClearMemArray()
	{
		nMems = null;
		strMems = null;
		bMems = null;
		fMems = null;
	}	
	
	/// <summary>
	/// The index is a byte, so at most 256 slots per type; an index past the array's end throws.
	/// </summary>
	protected int GetInt(byte index)
	{
		return nMems[index];
	}
	
	protected bool GetBool(byte index)
	{
		return bMems[index];
	}
	
	protected float GetFloat(byte index)
	{
		return fMems[index];
	}
	
	protected string GetStr(byte index)
	{
		return strMems[index];
	}
	
}
