/*
 * Plays a named sound from a package on a GameObject's AudioSource, with an optional start delay
 * and an optional duration. GetSoundComponent obtains the controller and its AudioSource and
 * copies volume, loop, play-on-awake and the 2D/3D setting into the source. PlayMusic then sets
 * the package and sound and calls Play.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {
    public static SoundController GetSoundComponent(GameObject go) {
        SoundController sc = Utils.SafeGetComponent<SoundController>(go);
        if(sc != null) {
            AudioSource audio = Utils.SafeGetComponent<AudioSource>(go);
            sc.audio = audio;
            audio.playOnAwake = sc.playOnAwake;
            audio.volume = sc.volumn;
            audio.loop = sc.loop;
            // A panLevel of 0 makes the source 2D, and 1 makes it fully 3D.
            audio.panLevel = sc.Is2DAudio ? 0f : 1f;
        }
        return sc;
    }

    public static void PlayMusic(GameObject go, string sound, string package = "@") {
        // A null or empty package skips playback entirely.
        if(string.IsNullOrEmpty(package)) {
            return;
        }
        SoundController sc = GetSoundComponent(go);
        if(sc != null) {
            sc.package = package;
            sc.sound = sound;
            sc.Play();
        }
    }

    private string package = "@";
    private string sound = string.Empty;
    public float beginTime;
    public float duration = -1f;
    public float volumn = 1f;

    public bool loop;
    public bool playOnAwake;
    public bool Is2DAudio = true;

    AudioSource audio;

    /// <summary>
    /// Any current sound is stopped first. A beginTime of 0 or less plays at once; otherwise
    /// PlaySound is invoked after beginTime seconds.
    /// </summary>
    void Play() {
        StopSound();
        if(beginTime <= 0) {
            PlaySound();
            return;
        }

        Invoke("PlaySound", beginTime);
    }

    void PlaySound() {
        // A non-positive duration schedules no stop, so the sound runs until stopped by other
        // means.
        if(duration > 0) {
            Invoke("StopSound", duration);
        }

        Utils.PlayEffectSound(audio, sound, package,volumn);
    }

    private void StopSound() {
        if(audio != null) {
            audio.Stop();
        }
    }

    void OnDisable() {
        // Disabling cancels any pending delayed start or stop.
        CancelInvoke();
    }
}
