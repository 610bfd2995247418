// Stand-in for Unity's animation, sound, particle and physics types (UnityEngine.Animation, AnimationState,
// AnimationClip, AnimationCurve, Keyframe, AudioSource, AudioClip, ParticleSystem, Physics, Collider): nothing
// plays or collides; the members keep their values. Clips are blank (length 0), so a playing clip ends at once.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Clamp = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8
    }

    public enum PlayMode
    {
        StopSameLayer = 0,
        StopAll = 4
    }

    public enum QueueMode
    {
        CompleteOthers = 0,
        PlayNow = 2
    }

    public enum AnimationPlayMode
    {
        Stop = 0,
        Queue = 1,
        Mix = 2
    }

    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    public class AnimationState
    {
        public AnimationClip clip { get; set; }
        public string name { get; set; }
        public bool enabled { get; set; }
        public float time { get; set; }
        public float speed { get; set; }

        public float length
        {
            get { return clip == null ? 0f : clip.length; }
        }

        public static implicit operator bool(AnimationState state)
        {
            return state != null;
        }
    }

    public class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> states = new List<AnimationState>();

        public AnimationClip clip { get; set; }

        public AnimationState this[string name]
        {
            get { return states.Find(s => s.name == name); }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            states.RemoveAll(s => s.name == newName);
            states.Add(new AnimationState { clip = clip, name = newName, speed = 1f });
        }

        public AnimationClip GetClip(string name)
        {
            AnimationState s = this[name];
            return s == null ? null : s.clip;
        }

        // Nothing plays: a clip's length is 0 here, so it has ended as soon as it starts.
        public bool isPlaying
        {
            get { return false; }
        }

        public bool IsPlaying(string name)
        {
            return false;
        }

        public bool Play()
        {
            return clip != null;
        }

        public bool Play(string animation)
        {
            return this[animation] != null;
        }

        public bool Play(string animation, PlayMode mode)
        {
            return this[animation] != null;
        }

        public bool Play(string animation, AnimationPlayMode mode)
        {
            return this[animation] != null;
        }

        /// <summary>
        /// CrossFade does nothing in this stub, unlike Unity, which fades the named animation in
        /// and the others out over fadeLength seconds.
        /// </summary>
        public void CrossFade(string animation)
        {
        }

        public void CrossFade(string animation, float fadeLength)
        {
        }

        public void CrossFade(string animation, float fadeLength, PlayMode mode)
        {
        }

        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue)
        {
            return this[animation];
        }

        public AnimationState PlayQueued(string animation, QueueMode queue = QueueMode.CompleteOthers)
        {
            return this[animation];
        }

        /// <summary>
        /// Sample does nothing in this stub, unlike Unity, which applies the poses of the enabled
        /// states at their current times.
        /// </summary>
        public void Sample()
        {
        }

        public void Stop()
        {
        }

        public void Stop(string name)
        {
        }

        public IEnumerator GetEnumerator()
        {
            return states.ToArray().GetEnumerator();
        }
    }

    public struct Keyframe
    {
        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }

        public float time { get; set; }
        public float value { get; set; }
    }

    /// <summary>A curve through its keys; Evaluate interpolates linearly and clamps outside the keys.</summary>
    public class AnimationCurve
    {
        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys ?? new Keyframe[0];
        }

        public Keyframe[] keys { get; set; }

        public int length
        {
            get { return keys.Length; }
        }

        /// <summary>
        /// This stub ignores tangents and draws a straight line between keys, unlike Unity, which
        /// interpolates along a curve shaped by each key's tangents.
        /// </summary>
        public float Evaluate(float time)
        {
            Keyframe[] k = keys;
            if (k.Length == 0)
            {
                return 0f;
            }
            if (time <= k[0].time)
            {
                return k[0].value;
            }
            for (int i = 1; i < k.Length; i++)
            {
                if (time <= k[i].time)
                {
                    float span = k[i].time - k[i - 1].time;
                    float t = span <= 0f ? 1f : (time - k[i - 1].time) / span;
                    return k[i - 1].value + (k[i].value - k[i - 1].value) * t;
                }
            }
            return k[k.Length - 1].value;
        }
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioSource()
        {
            volume = 1f;
            playOnAwake = true;
        }

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public float panLevel { get; set; }
        public bool playOnAwake { get; set; }
        public float volume { get; set; }

        // No sound: nothing is ever playing.
        public bool isPlaying
        {
            get { return false; }
        }

        public void Play()
        {
        }

        public void Stop()
        {
        }
    }

    public class ParticleSystem : Component
    {
        public void Play(bool withChildren = true)
        {
        }

        public void Stop(bool withChildren = true)
        {
        }

        public void Clear(bool withChildren = true)
        {
        }
    }

    public class Collider : Component
    {
        public Collider()
        {
            enabled = true;
        }

        public bool enabled { get; set; }
        public bool isTrigger { get; set; }

        /// <summary>
        /// In this stub bounds is a zero-size box at the transform's position, unlike Unity, whose
        /// bounds enclose the collider's shape in world space.
        /// </summary>
        public Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }

        // No physics: no ray hits anything.
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            return false;
        }
    }

    public class BoxCollider : Collider
    {
        public BoxCollider()
        {
            size = Vector3.one;
        }

        public Vector3 center { get; set; }
        public Vector3 size { get; set; }
    }

    public class Physics
    {
        // No physics: no ray hits anything.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            return false;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            return false;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = new RaycastHit();
            return false;
        }
    }
}
