/*
 * Lets the player toggle music and sound. Each button flips its flag in HelperDataManager and
 * shows its ON or OFF child to match. Every open re-reads both flags, so the display follows
 * values changed elsewhere.
 */
using UnityEngine;

public class UISound : UIWin
{
	GameObject musicOff;
	GameObject soundOff;
	GameObject musicOn;
	GameObject soundOn;

	// Use this for initialization
	protected override void OnInit ()
	{
	    base.OnInit ();
		Transform btnMusic = transform.FindChild("btnMusic");
		Transform btnSound = transform.FindChild("btnSound");
		musicOff = btnMusic.FindChild("OFF").gameObject;
		soundOff = btnSound.FindChild("OFF").gameObject;
		musicOn = btnMusic.FindChild("ON").gameObject;
		soundOn= btnSound.FindChild("ON").gameObject;
		GameObject closeBtn = transform.FindChild("Close").gameObject;
		UIEventListener.Get(closeBtn).onClick = go =>
		{
			UIManager.Instance().CloseWindow(this);
		};
		UIEventListener.Get(btnMusic.gameObject).onClick = (obj) =>
		{
			// The stored flag is flipped first, and the display is set from the same new value, so
			// the two stay in step.
			bool open = MonoSingleton<HelperDataManager>.Instance().MusicOn;
			MonoSingleton<HelperDataManager>.Instance().MusicOn = !open;
			TurnOnOffMusic(!open);
		};
		UIEventListener.Get(btnSound.gameObject).onClick = (obj) =>
		{
			bool open = MonoSingleton<HelperDataManager>.Instance().SoundOn;
			MonoSingleton<HelperDataManager>.Instance().SoundOn = !open;
			TurnOnOffSound(!open);
		};
	}
	protected override void OnOpen(object[] args)
	{
		base.OnOpen(args);
		bool musicOn = MonoSingleton<HelperDataManager>.Instance().MusicOn;
		bool soundOn = MonoSingleton<HelperDataManager>.Instance().SoundOn;
		TurnOnOffMusic(musicOn);
		TurnOnOffSound(soundOn);
	}
	/// <summary>
	/// Exactly one of the two children is active at a time.
	/// </summary>
	void TurnOnOffMusic(bool isTurnOn)
	{
		musicOn.SetActive(isTurnOn);
		musicOff.SetActive(!isTurnOn);
	}
	void TurnOnOffSound(bool isTurnOn)
	{
		soundOn.SetActive(isTurnOn);
		soundOff.SetActive(!isTurnOn);
	}
}
