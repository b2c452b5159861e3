// Stand-in for the Unity engine: the Animator as a parameter store with states, state machine
// behaviours, transitions and clip events, and the legacy Animation component.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object { }
    public class Avatar : Object { }
    public class AnimationClip : Object { public float length = 1; public bool legacy; }

    public struct AnimatorStateInfo
    {
        internal int hash;
        internal string stateName;
        internal float entered, stateLength;
        public int fullPathHash => hash;
        public int shortNameHash => hash;
        public int nameHash => hash;
        public float length => stateLength;
        /// <summary>
        /// This counts real time since the state was entered and ignores Animator.speed, unlike
        /// Unity.
        /// </summary>
        public float normalizedTime => stateLength > 0 ? (Time.time - entered) / stateLength : 0;
        public bool loop => true;
        public float speed => 1;
        public bool IsName(string n) => stateName == n || stateName != null && stateName.EndsWith("." + n);
        /// <summary>
        /// Always false in this stub; Unity compares the state's tag.
        /// </summary>
        public bool IsTag(string t) => false;
    }
    public struct AnimatorClipInfo { public AnimationClip clip; public float weight; }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public enum AnimatorCullingMode { AlwaysAnimate, CullUpdateTransforms, CullCompletely }
    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly Dictionary<string, List<StateMachineBehaviour>> behaviours = new Dictionary<string, List<StateMachineBehaviour>>();
        readonly Dictionary<string, float> lengths = new Dictionary<string, float>();
        public readonly List<string> triggersFired = new List<string>();
        public float speed = 1;
        public bool applyRootMotion, fireEvents = true, keepAnimatorControllerStateOnDisable;
        public RuntimeAnimatorController runtimeAnimatorController;
        public Avatar avatar;
        public AnimatorCullingMode cullingMode;
        public AnimatorUpdateMode updateMode;
        AnimatorStateInfo current = new AnimatorStateInfo { stateName = "Idle", hash = "Idle".GetHashCode(), stateLength = 1 };
        public string currentState => current.stateName;

        public void SetBool(string n, bool v) { parameters[n] = v; if (v && onBool.TryGetValue(n, out string to)) Play(to); }
        public bool GetBool(string n) => parameters.TryGetValue(n, out object v) && v is bool b && b;
        public void SetFloat(string n, float v) => parameters[n] = v;
        /// <summary>
        /// The damping is ignored here; Unity moves the value toward v over damp seconds.
        /// </summary>
        public void SetFloat(string n, float v, float damp, float dt) => parameters[n] = v;
        public float GetFloat(string n) => parameters.TryGetValue(n, out object v) && v is float f ? f : 0;
        public void SetInteger(string n, int v) => parameters[n] = v;
        public int GetInteger(string n) => parameters.TryGetValue(n, out object v) && v is int i ? i : 0;
        /// <summary>
        /// Here the trigger stays set until ResetTrigger; Unity clears it when a transition
        /// consumes it.
        /// </summary>
        public void SetTrigger(string n) { parameters[n] = true; triggersFired.Add(n); }
        public void ResetTrigger(string n) => parameters.Remove(n);
        public bool IsParameterTrue(string n) => GetBool(n);
        public static int StringToHash(string n) => n.GetHashCode();
        /// <summary>
        /// The bool is stored under the number's text here, so a bool set by hash is not seen by
        /// its name. In Unity, the hash and the name reach the same parameter.
        /// </summary>
        public void SetBool(int id, bool v) => SetBool(id.ToString(), v);
        public void SetLayerWeight(int layer, float w) { }
        /// <summary>
        /// Layer weights are not kept here, so this is always 1 whatever SetLayerWeight was given.
        /// </summary>
        public float GetLayerWeight(int layer) => 1;
        public void Rebind() { }
        public void Update(float dt) { }
        public bool isInitialized => true;
        public bool hasBoundPlayables => true;

        /// <summary>What the controller asset holds: a behaviour sitting on a state.</summary>
        public T AddBehaviour<T>(string state, float length = 1) where T : StateMachineBehaviour, new()
        {
            T b = new T();
            if (!behaviours.TryGetValue(state, out List<StateMachineBehaviour> l)) behaviours[state] = l = new List<StateMachineBehaviour>();
            l.Add(b);
            lengths[state] = length;
            return b;
        }
        public T GetBehaviour<T>() where T : StateMachineBehaviour => behaviours.Values.SelectMany(x => x).OfType<T>().FirstOrDefault();
        public T[] GetBehaviours<T>() where T : StateMachineBehaviour => behaviours.Values.SelectMany(x => x).OfType<T>().ToArray();

        /// <summary>The state machine moves to a state (the host, standing in for the controller's transitions).</summary>
        public void Play(string state, int layer = -1, float normalizedTime = 0)
        {
            entered = true;
            if (behaviours.TryGetValue(current.stateName, out List<StateMachineBehaviour> old))
                foreach (StateMachineBehaviour b in old.ToList()) b.OnStateExit(this, current, 0);
            current = new AnimatorStateInfo { stateName = state, hash = state.GetHashCode(), entered = Time.time, stateLength = lengths.TryGetValue(state, out float len) ? len : 1 };
            if (behaviours.TryGetValue(state, out List<StateMachineBehaviour> now))
                foreach (StateMachineBehaviour b in now.ToList()) b.OnStateEnter(this, current, 0);
        }
        /// <summary>
        /// Does nothing here; Unity plays the state with that hash.
        /// </summary>
        public void Play(int hash, int layer = -1, float t = 0) { }
        /// <summary>
        /// Switches at once with no blend here, so IsInTransition stays false; Unity blends over t.
        /// </summary>
        public void CrossFade(string state, float t, int layer = -1) => Play(state, layer);
        public void CrossFadeInFixedTime(string state, float t, int layer = -1) => Play(state, layer);
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => current;
        /// <summary>
        /// Gives the current state here; Unity gives an empty info outside a transition.
        /// </summary>
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layer) => current;
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layer) => new AnimatorClipInfo[0];
        public bool IsInTransition(int layer) => false;
        public int layerCount => 1;

        // What else the controller asset holds, registered by the host: transitions on a bool and
        // the events on a state's clip. The Animator enters its default state on its first update.
        readonly List<(string from, string bool_, bool value, string to)> transitions = new List<(string, string, bool, string)>();
        readonly List<(string state, float time, string function)> events = new List<(string, float, string)>();
        bool entered;
        float eventsFor = -1, eventsDone;
        public void AddTransition(string from, string boolName, bool value, string to) => transitions.Add((from, boolName, value, to));
        public void AddEvent(string state, float time, string function) => events.Add((state, time, function));

        void Update()
        {
            if (!entered)
            {
                entered = true;
                current.entered = Time.time;
                if (behaviours.TryGetValue(current.stateName, out List<StateMachineBehaviour> first))
                    foreach (StateMachineBehaviour b in first.ToList()) b.OnStateEnter(this, current, 0);
            }
            foreach ((string from, string bool_, bool value, string to) t in transitions)
                if (t.from == current.stateName && GetBool(t.bool_) == t.value) { Play(t.to); break; }
            if (eventsFor != current.entered) { eventsFor = current.entered; eventsDone = -1; }
            float now = Time.time - current.entered;
            foreach ((string state, float time, string function) e in events.ToList())
                if (e.state == current.stateName && e.time > eventsDone && e.time <= now) gameObject.SendMessage(e.function, null, SendMessageOptions.DontRequireReceiver);
            eventsDone = now;
        }
        readonly Dictionary<string, string> onBool = new Dictionary<string, string>();
        /// <summary>What the controller asset holds: a bool that, set true, moves the machine to a state from any state.</summary>
        public void AddTransition(string parameter, string state) => onBool[parameter] = state;
        /// <summary>A copy (Instantiate) runs on the same controller: its states' behaviours, transitions and events.</summary>
        internal void ShareController(Animator from)
        {
            foreach (KeyValuePair<string, List<StateMachineBehaviour>> kv in from.behaviours) behaviours[kv.Key] = kv.Value;
            foreach (KeyValuePair<string, float> kv in from.lengths) lengths[kv.Key] = kv.Value;
            foreach (KeyValuePair<string, string> kv in from.onBool) onBool[kv.Key] = kv.Value;
            transitions.AddRange(from.transitions);
            events.AddRange(from.events);
        }
    }

    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }
    public enum PlayMode { StopSameLayer, StopAll }

    public class AnimationState
    {
        public string name;
        public float speed = 1, weight = 1, length = 1;
        internal float started;
        internal bool playing;
        public float time { get => playing ? (Time.time - started) * speed : 0; set => started = Time.time - value; }
        public float normalizedTime { get => length > 0 ? time / length : 0; set => time = value * length; }
        public bool enabled { get => playing; set => playing = value; }
        public WrapMode wrapMode;
    }

    public class Animation : Behaviour, IEnumerable
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public AnimationClip clip;
        public bool playAutomatically = true;
        public WrapMode wrapMode;
        public AnimationState this[string n] { get { if (!states.TryGetValue(n, out AnimationState s)) states[n] = s = new AnimationState { name = n }; return s; } }
        public bool Play() => Play(clip?.name ?? "default");
        /// <summary>
        /// Makes and starts a state for any name here and returns true; Unity returns false for a
        /// name with no clip.
        /// </summary>
        public bool Play(string n) { foreach (AnimationState s in states.Values) s.playing = false; AnimationState st = this[n]; st.playing = true; st.started = Time.time; return true; }
        public bool Play(string n, PlayMode m) => Play(n);
        public void CrossFade(string n, float t = 0.3f) => Play(n);
        public void Stop() { foreach (AnimationState s in states.Values) s.playing = false; }
        public void Stop(string n) => this[n].playing = false;
        public bool IsPlaying(string n) => states.TryGetValue(n, out AnimationState s) && s.playing && (s.wrapMode == WrapMode.Loop || s.time < s.length);
        /// <summary>
        /// Here a looping state counts as stopped once its length has passed, unlike Unity.
        /// </summary>
        public bool isPlaying => states.Values.Any(s => s.playing && s.time < s.length);
        public void AddClip(AnimationClip c, string n) { this[n].length = c?.length ?? 1; }
        public IEnumerator GetEnumerator() => states.Values.GetEnumerator();
        // Play Automatically: the default clip starts when the component wakes.
        void OnEnable() { if (playAutomatically && clip) Play(); }
    }
}
