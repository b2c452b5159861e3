// Stand-in for the Unity engine: a video player (UnityEngine.Video). A clip "plays" for its length
// and raises loopPointReached at its end.
using System;

namespace UnityEngine.Video
{
    public enum VideoSource { VideoClip, Url }
    public enum VideoAudioOutputMode { None, AudioSource, Direct, APIOnly }
    public enum VideoRenderMode { CameraFarPlane, CameraNearPlane, RenderTexture, MaterialOverride, APIOnly }

    public class VideoClip : Object
    {
        public double length { get; private set; }
        public static VideoClip Create(string name, double length) { VideoClip c = new VideoClip { length = length }; c.name = name; return c; }
    }

    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public event EventHandler loopPointReached;
        public event EventHandler prepareCompleted;
        public event EventHandler started;
        public VideoClip clip;
        public string url;
        public VideoSource source;
        public VideoAudioOutputMode audioOutputMode;
        public VideoRenderMode renderMode;
        public RenderTexture targetTexture;
        public bool playOnAwake = true, isLooping, waitForFirstFrame = true, skipOnDrop = true;
        public float playbackSpeed = 1;
        bool playing, prepared;
        float startedAt;
        public Texture texture => targetTexture;
        public bool isPlaying => playing;
        public bool isPrepared => prepared;
        public double time => playing ? Time.time - startedAt : 0;
        public ushort audioTrackCount => 1;
        public void EnableAudioTrack(ushort track, bool on) { }
        public void SetTargetAudioSource(ushort track, AudioSource s) { }
        /// <summary>
        /// Preparing finishes inside this call, so prepareCompleted fires before the call returns.
        /// Unity instead prepares in the background and raises prepareCompleted later.
        /// </summary>
        public void Prepare() { prepared = true; prepareCompleted?.Invoke(this); }
        public void Play() { prepared = true; playing = true; startedAt = Time.time; started?.Invoke(this); }
        /// <summary>
        /// In this stub a paused player reads time 0, and a later Play starts from the beginning. A
        /// paused Unity player keeps its position.
        /// </summary>
        public void Pause() { playing = false; }
        public void Stop() { playing = false; }

        void OnEnable() { if (playOnAwake && clip != null) Play(); }
        void Update()
        {
            if (!playing || clip == null || Time.time - startedAt < clip.length) return;
            if (isLooping) startedAt = Time.time; else playing = false;
            loopPointReached?.Invoke(this);
        }
    }
}
