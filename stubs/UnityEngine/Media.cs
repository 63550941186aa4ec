// Stand-in for Unity's audio, video and animation (UnityEngine, UnityEngine.Video): clips are blank
// placeholders with a length; a source plays for that long, then stops unless it loops.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        /// <summary>A blank clip: lengthSamples / frequency seconds long.</summary>
        public static AudioClip Create(string _name, int _lengthSamples, int _channels, int _frequency, bool _stream)
        {
            return new AudioClip { name = _name, length = (float)_lengthSamples / _frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        float mPlayedFor = -1f;

        public bool isPlaying { get { return mPlayedFor >= 0f; } }
        public void Play() { mPlayedFor = 0f; }
        public void Stop() { mPlayedFor = -1f; }

        internal static void Tick()
        {
            foreach (AudioSource s in Object.FindObjectsOfType<AudioSource>())
            {
                if (!s.isPlaying) continue;
                s.mPlayedFor += Time.deltaTime;
                float length = s.clip != null ? s.clip.length : 0f;
                if (s.mPlayedFor >= length) s.mPlayedFor = s.loop && length > 0f ? s.mPlayedFor - length : -1f;
            }
        }

        internal override string Info()
        {
            return (isPlaying ? "playing" : "stopped") + ", volume " + volume + (loop ? ", loop" : "") + ", clip " + (clip != null ? clip.name : "none");
        }
    }

    /// <summary>
    /// This Animator has no members, while Unity's exposes parameters, states and Play.
    /// </summary>
    public class Animator : Behaviour { }

    public enum WrapMode { Once = 1, Loop = 2 }

    public class AnimationClip : Object
    {
        public float length = 1f;
    }

    public class AnimationState
    {
        public string name;
        public WrapMode wrapMode;
        public AnimationClip clip;
        internal float mTime = -1f;
    }

    /// <summary>Named states; Play(name) plays one, which ends after its clip's length unless it loops.</summary>
    public class Animation : Behaviour
    {
        List<AnimationState> mStates = new List<AnimationState>();
        /// <summary>The default clip, played on enable when playAutomatically is on (as in Unity).</summary>
        public AnimationClip clip;
        public bool playAutomatically = true;

        void OnEnable() { if (playAutomatically && clip != null) Play(clip.name); }

        public void AddClip(AnimationClip _clip, string _name)
        {
            mStates.Add(new AnimationState { name = _name, clip = _clip, wrapMode = WrapMode.Once });
        }

        public AnimationState this[string _name] { get { return mStates.FirstOrDefault(s => s.name == _name); } }

        public bool Play(string _name)
        {
            AnimationState s = this[_name];
            if (s == null) return false;
            foreach (AnimationState o in mStates) o.mTime = -1f;
            s.mTime = 0f;
            return true;
        }

        public bool IsPlaying(string _name)
        {
            AnimationState s = this[_name];
            return s != null && s.mTime >= 0f && (s.wrapMode == WrapMode.Loop || s.mTime < s.clip.length);
        }

        void Update()
        {
            foreach (AnimationState s in mStates)
                if (s.mTime >= 0f) s.mTime += Time.deltaTime;
        }

        internal override string Info()
        {
            return string.Join(", ", mStates.Select(s => s.name + " " + s.wrapMode + (IsPlaying(s.name) ? " playing" : "")));
        }
    }
}

namespace UnityEngine.Video
{
    public class VideoClip : Object
    {
        public double length { get; private set; }

        /// <summary>A blank placeholder clip of the given length.</summary>
        public VideoClip(string _name, double _length) { name = _name; length = _length; }
    }

    /// <summary>Prepares, plays and pauses a clip; raises loopPointReached at the clip's end.</summary>
    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public event EventHandler loopPointReached;
        public VideoClip clip;
        public double time;
        public bool isPrepared { get; private set; }
        public bool isPlaying { get; private set; }
        /// <summary>Plays the clip when the player wakes (as in Unity).</summary>
        public bool playOnAwake = true;

        void Awake() { if (playOnAwake) Play(); }

        /// <summary>
        /// Prepare finishes at once here. Unity prepares asynchronously, so there isPrepared turns
        /// true later and prepareCompleted is raised.
        /// </summary>
        public void Prepare() { isPrepared = clip != null; }
        public void Play() { if (clip != null) { isPrepared = true; isPlaying = true; } }
        public void Pause() { isPlaying = false; }

        void Update()
        {
            if (!isPlaying) return;
            time += Time.deltaTime;
            if (time >= clip.length)
            {
                time = clip.length;
                isPlaying = false;
                loopPointReached?.Invoke(this);
            }
        }

        internal override string Info()
        {
            return (isPlaying ? "playing" : "paused") + ", time " + time.ToString("F2", System.Globalization.CultureInfo.InvariantCulture) + ", clip " + (clip != null ? clip.name : "none");
        }
    }
}
