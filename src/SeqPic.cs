/*
 * Shows the effect, then sets the first UILabel under it, inactive ones included, to the config
 * text whose ID is parsed from effParams[0], when that ID is non-zero.
 */
using UnityEngine;

public class SeqPic : SeqEffect 
{
	protected override void Play () 
	{
		base.Play();
		int id = 0;
		if (effParams != null && effParams.Length > 0)
		{
			int.TryParse(effParams[0], out id);
		}
		if (id != 0)
		{
			UILabel[] ls = transform.GetComponentsInChildren<UILabel>(true);
			if (ls != null && ls.Length > 0)
			{
				ls[0].text = Config.Instance.GetTextById(id);
			}
		}
	}
}
