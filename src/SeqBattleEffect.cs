/*
 * Battle variant of SeqEffect whose Play only calls the base Play.
 */
using UnityEngine;

public class SeqBattleEffect : SeqEffect 
{
	protected override void Play () 
	{
		base .Play();
	}
}
