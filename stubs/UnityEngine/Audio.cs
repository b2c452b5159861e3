// Stand-in for the Unity engine: audio sources, clips and the mixer (UnityEngine, UnityEngine.Audio).
// Nothing is heard: a source counts as playing for its clip's length, scaled time.
using System;
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }
        public int samples { get; private set; }
        public int channels { get; private set; } = 1;
        public int frequency { get; private set; } = 44100;
        float[] data;
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip c = new AudioClip { samples = lengthSamples, channels = channels, frequency = frequency };
            c.name = name; c.length = (float)lengthSamples / frequency; c.data = new float[lengthSamples * channels];
            return c;
        }
        public bool GetData(float[] d, int offset) { if (data != null) Array.Copy(data, offset, d, 0, Math.Min(d.Length, data.Length - offset)); return true; }
        public bool SetData(float[] d, int offset) { if (data != null) Array.Copy(d, 0, data, offset, Math.Min(d.Length, data.Length - offset)); return true; }
        public bool LoadAudioData() => true;
    }

    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1, spatialBlend, maxDistance = 500, minDistance = 1, panStereo, dopplerLevel = 1, spread, reverbZoneMix = 1;
        public bool loop, playOnAwake = true, mute, spatialize, bypassEffects;
        public int priority = 128;
        public AudioRolloffMode rolloffMode;
        public AudioMixerGroup outputAudioMixerGroup;
        float playingUntil = -1, startedAt, pausedAt = -1;
        public AudioClip lastPlayed { get; private set; }
        public readonly List<AudioClip> played = new List<AudioClip>();

        void Awake() { if (playOnAwake && clip != null && enabled) Play(); }

        public bool isPlaying
        {
            get
            {
                if (pausedAt >= 0 || !enabled || !gameObject.activeInHierarchy) return false;
                if (loop && lastPlayed == clip && playingUntil >= 0) return true;
                return Time.time < playingUntil;
            }
        }
        public float time
        {
            get => isPlaying ? (Time.time - startedAt) * pitch : 0;
            set => startedAt = Time.time - value;
        }
        public int timeSamples { get => clip == null ? 0 : (int)(time * clip.frequency); set => time = clip == null ? 0 : (float)value / clip.frequency; }
        void Begin(float delay, AudioClip c)
        {
            if (c == null) return;
            lastPlayed = c; played.Add(c);
            startedAt = Time.time + delay;
            playingUntil = Math.Max(playingUntil, startedAt + c.length / Math.Max(0.01f, Math.Abs(pitch)));
            pausedAt = -1;
        }
        public void Play() { playingUntil = -1; Begin(0, clip); }
        /// <summary>
        /// The delay is ignored here; Unity starts after that many samples.
        /// </summary>
        public void Play(ulong delay) => Play();
        public void PlayDelayed(float delay) { playingUntil = -1; Begin(delay, clip); }
        /// <summary>
        /// Starts at once here, not at the given DSP time as in Unity.
        /// </summary>
        public void PlayScheduled(double t) => Play();
        public void PlayOneShot(AudioClip c) => Begin(0, c);
        public void PlayOneShot(AudioClip c, float volumeScale) => Begin(0, c);
        public void Stop() { playingUntil = -1; pausedAt = -1; }
        public void Pause() { if (isPlaying) pausedAt = Time.time; }
        public void UnPause()
        {
            if (pausedAt < 0) return;
            float d = Time.time - pausedAt; playingUntil += d; startedAt += d; pausedAt = -1;
        }
        /// <summary>
        /// Ignored here; Unity stops the source at that DSP time.
        /// </summary>
        public void SetScheduledEndTime(double t) { }
        public static void PlayClipAtPoint(AudioClip c, Vector3 pos, float volume = 1)
        {
            if (c == null) return;
            GameObject g = new GameObject("One shot audio");
            g.transform.position = pos;
            AudioSource s = g.AddComponent<AudioSource>();
            s.clip = c; s.volume = volume; s.Play();
            Destroy(g, c.length);
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1;
        public static bool pause;
    }
    public class AudioReverbZone : Behaviour { }
    public class AudioLowPassFilter : Behaviour { public float cutoffFrequency = 5000; }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        public AudioMixerGroup[] groups = new AudioMixerGroup[0];
        public bool SetFloat(string n, float v) { values[n] = v; return true; }
        public bool GetFloat(string n, out float v) => values.TryGetValue(n, out v);
        public bool ClearFloat(string n) => values.Remove(n);
        /// <summary>
        /// Returns every group whatever the path here; Unity returns only the matching groups.
        /// </summary>
        public AudioMixerGroup[] FindMatchingGroups(string path) => groups;
    }
    public class AudioMixerGroup : Object { public AudioMixer audioMixer; }
    /// <summary>
    /// Does nothing here; Unity blends the mixer to the snapshot over t seconds.
    /// </summary>
    public class AudioMixerSnapshot : Object { public void TransitionTo(float t) { } }
}
