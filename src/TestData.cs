/*
 * Reads values from the inherited Member arrays through fixed indexes. Each Member attribute maps
 * a name to a slot in the array of its own type, so int index 0 and bool index 0 are separate
 * slots.
 */
using UnityEngine;

[Member("index",	0, typeof(int))]
[Member("life",		1, typeof(int))]
[Member("die",		0, typeof(bool))]
[Member("score",	2, typeof(int))]
[Member("name",		0, typeof(string))]
[Member("hp",		0, typeof(float))]
[Member("aa",		3, typeof(int))]
public class TestData : Member {
	
	public int Score
	{
		get {return GetInt(2);}
	}
	
	public int Index
	{
		get {return GetInt(0);}
	}
	
	public bool Die
	{
		get {return GetBool(0);}
	}
	
	public int Life
	{
		get {return GetInt(1);}
	}
	
	//cant describe in inspector for it is not public
	int aa = 5;

	public int Aa
	{
		get {return GetInt(3);}
	}	
	
	public override string ToString ()
	{
		// The name and hp values are printed as an empty string and 0, not read from the string
		// and float arrays.
		return string.Format ("Test:index={0}, life={1}, die={2}, score={3}, name={4}, hp={5}", Index, Life, Die, Score, string.Empty, 0);
	}
}
