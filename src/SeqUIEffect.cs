using UnityEngine;

/// <summary>
/// Sequence ui effect. 挂在UI特效根节点下,在界面打开时播放
/// </summary>
public class SeqUIEffect : SeqEffect
{

	/// <summary>
	/// UI variant; it adds nothing to the base playback.
	/// </summary>
	protected override void Play () 
	{
		base .Play ();
	}

}
