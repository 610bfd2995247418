/*
 * Sets up per-scene ambience: an optional background AudioSource that loops and is muted according
 * to the music setting, and a named child particle object switched on and off on a randomized
 * timer. StartAll plays the audio and moves the particle under the camera controller at its cached
 * world pose, hidden. LaunchScreenVfx then runs the visible/invisible cycle, and StopAll stops the
 * audio, cancels the cycle and moves the particle back under this object.
 */
using UnityEngine;
/// <summary>
/// 个性化场景设置
/// </summary>
public class SceneSettings : MonoBehaviour
{
	[Tooltip("背景音")]
    public AudioSource Source;
	[Tooltip("可见时间长(秒)")]
	public float VisibleDuration = 10;
	[Tooltip("不可见时间长(秒)")]
	public float InvisibleDuration = 5;
	[Tooltip("随机范围-/+(秒)")]
	public float RandomRange = 2;
	[Tooltip("粒子的名称 必须在场景设置子节点")]
    public string ParticleName = "Particle";
	private Vector3 vfxWPos;
	private Vector3 vfxWEuler;
	private bool vfxVisible;
	private Transform screenVfx;
	public bool VfxVisible
    {
		get { return vfxVisible; }
		set
        {
			// Without a particle object, the flag stays false, so callers can read it safely.
			if(IsInvalidScreenVfx)
            {
				vfxVisible = false;
				return;
            }
			vfxVisible = value;
			ScreenVfx.gameObject.SetActive(value);
        }
    }

	Transform ScreenVfx
    {
		get
        {
			if(screenVfx == null)
            {
				// The pose is captured at the first successful lookup, before any reparenting, so
				// AttachVfxToCamera can restore the original world position and rotation.
				screenVfx = transform.Find(ParticleName);
				if(screenVfx != null)
                {
					vfxWPos = screenVfx.position;
					vfxWEuler = screenVfx.eulerAngles;
                }
            }
			return screenVfx;
        }
    }
	/// <summary>
	/// 屏幕特效
	/// </summary>
	/// <value>The screen vfx.</value>
	public bool IsInvalidScreenVfx
    {
		get
        {
			return ScreenVfx == null;
        }
    }

	public void AttachVfxToCamera()
    {
		if(IsInvalidScreenVfx)
			return;
		ScreenVfx.transform.parent = Main.instance.CameraCtrl.transform;
		ScreenVfx.transform.position = vfxWPos;
		ScreenVfx.transform.eulerAngles = vfxWEuler;
		VfxVisible = false;
    }

	public void LaunchScreenVfx()
    {
		if(IsInvalidScreenVfx)
			return;
		CancelInvoke("LaunchScreenVfx");
		// With no hidden time but a positive visible time, the effect stays on and no timer is
		// scheduled.
		if(InvisibleDuration <= 0 && VisibleDuration > 0)
		{
			VfxVisible = true;
			return;
        }
		VfxVisible = !VfxVisible;
		float visible = VfxVisible ? VisibleDuration : InvisibleDuration;
		// With VisibleDuration 10 and RandomRange 2, the next toggle comes after 8 to 12 seconds.
		visible += Random.Range(-RandomRange, RandomRange);
		Invoke("LaunchScreenVfx", visible);
    }

	public void StopScreenVfx()
    {
		if(IsInvalidScreenVfx)
			return;
		CancelInvoke("LaunchScreenVfx");
		VfxVisible = false;
		ScreenVfx.transform.parent = transform;
    }
	/// <summary>
	/// 同步音效
	/// </summary>
	public void SynAudioMute()
    {
		if(Source == null)
			return;
		Source.mute = !MonoSingleton<HelperDataManager>.instance.MusicOn;
    }
	/// <summary>
	/// 播放音效
	/// </summary>
	public void PlayAudio()
    {
		if(Source == null)
			return;
		SynAudioMute();
		// The mute state is resynced on every call, but a clip that is already playing is not
		// restarted.
		if(Source.isPlaying)
			return;
		Source.loop = true;
		Source.Play();
    }
	/// <summary>
	/// 停止音效
	/// </summary>
	public void StopAudio()
    {
		if(Source == null)
			return;
		Source.Stop();
    }
	/// <summary>
	/// 进入场景进行设置
	/// </summary>
	public void StartAll()
    {
		PlayAudio();
		AttachVfxToCamera();
    }

	public void StopAll()
	{
		StopAudio();
		StopScreenVfx();
	}
	/// <summary>
	/// 刷新设置(作为协议)
	/// </summary>
	public void UpdateAll()
    {
		PlayAudio();
    }
}
