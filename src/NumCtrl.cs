/*
 * Activates the children named "_N" whose N is below Count and deactivates the others. Children
 * are gathered once, on first access, into an array indexed by N; a name that isn't "_" followed
 * by an in-range integer leaves its slot null.
 */
using UnityEngine;

[ExecuteInEditMode]
public class NumCtrl : MonoBehaviour {

	int count = 0;

	public int Count
	{
		get {return count;}
		set
		{
			if (count < 0) return;

			// When no child slots exist, the value is discarded. With children _0 to _3, setting
			// Count to 2 activates _0 and _1.
			GameObject[] ps = IndexChilds;
			if (ps == null || ps.Length == 0) return;

			count = value;
			for (int i=0; i<ps.Length; i++)
			{
				if (ps[i])
					ps[i].SetActive(i < value);
			}
		}
	}

	/// <summary>
	/// The array is filled once, so children added or renamed later are not picked up.
	/// </summary>
	GameObject[]	indexChilds = null;
	GameObject[] IndexChilds
	{
		get
		{
			if (indexChilds == null)
			{
				try
				{
					int index = 0;
					// The array length equals the child count, so N must be less than the number
					// of children.
					indexChilds = new GameObject[transform.childCount];
					foreach (Transform trans in transform)
					{
						if (!trans.name.StartsWith("_")) continue;
						string s = trans.name.Substring(1);
						if (int.TryParse(s, out index) && index < indexChilds.Length && index >= 0)
						{
							indexChilds[index] = trans.gameObject;
						}
					}
				}
				catch (System.Exception e)
				{
					Debug.LogException(e);
				}
			}
			return indexChilds;
		}
	}
}
