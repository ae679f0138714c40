// Stand-in for the Unity engine (UnityEngine): Animator and legacy Animation. A state plays the
// clip of its name from the host's clip table (1 s when the table does not list it); the table's
// animation events call their method on the object, as Unity's clips do. Nothing moves.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class AnimationEvent
    {
        public float time;
        public string functionName;
        public string stringParameter;
    }

    public class AnimationClip : Object
    {
        static readonly Dictionary<string, AnimationClip> table = new Dictionary<string, AnimationClip>();
        public float length = 1;
        public bool loop;
        public readonly List<AnimationEvent> events = new List<AnimationEvent>();

        /// <summary>The host's clip table: a clip's length, looping and events by clip (state) name.</summary>
        public static AnimationClip Register(string name, float length, bool loop = false, params AnimationEvent[] events)
        {
            AnimationClip c = new AnimationClip { name = name, length = length, loop = loop };
            c.events.AddRange(events);
            return table[name] = c;
        }
        internal static AnimationClip Get(string name)
        {
            AnimationClip c;
            return name != null && table.TryGetValue(name, out c) ? c : new AnimationClip { name = name ?? "" };
        }
        internal static void Clear() { table.Clear(); }

        /// <summary>Fires the events passed between two times of a play, on every behaviour of the object.</summary>
        internal void Fire(GameObject target, float from, float to)
        {
            foreach (AnimationEvent e in events)
            {
                float t = e.time;
                if (loop && length > 0) t += (float)Math.Floor((to - t) / length) * length;
                if (t > from && t <= to || from == 0 && t == 0 && to > 0)
                    foreach (MonoBehaviour m in target.GetComponents<MonoBehaviour>())
                        Messages.Send(m, e.functionName, e.stringParameter);
            }
        }
    }

    public struct AnimatorStateInfo
    {
        internal string name;
        public float normalizedTime;
        public float length;
        /// <summary>
        /// In this stub the hash is the string hash of the bare state name, unlike Unity, which
        /// hashes the layer-qualified path with Animator.StringToHash.
        /// </summary>
        public int fullPathHash { get { return (name ?? "").GetHashCode(); } }
        public bool IsName(string stateName) { return name == stateName; }
    }

    public class Animator : Behaviour
    {
        /// <summary>The controller's entry state.</summary>
        public string entryState = "";
        public float speed = 1;
        string state;
        float time;
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        AnimationClip Clip { get { return AnimationClip.Get(state); } }

        void OnEnable() { if (state == null) { state = entryState; time = 0; } }

        public void Play(string stateName, int layer = -1, float normalizedTime = 0)
        {
            state = stateName;
            time = normalizedTime * Clip.length;
        }
        /// <summary>A trigger or a bool set true moves to the state of its name.</summary>
        public void SetTrigger(string name) { Play(name); }
        public void SetBool(string name, bool value)
        {
            bools[name] = value;
            if (value) Play(name);
        }
        /// <summary>
        /// Always false in this stub, since a state change here is immediate; Unity returns true
        /// while the layer is blending between two states.
        /// </summary>
        public bool IsInTransition(int layerIndex) { return false; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            AnimationClip c = Clip;
            return new AnimatorStateInfo { name = state, length = c.length, normalizedTime = c.length > 0 ? time / c.length : 1 };
        }

        void Update()
        {
            if (state == null) return;
            AnimationClip c = Clip;
            float from = time;
            time += Time.deltaTime * speed;
            c.Fire(gameObject, from, time);
        }
    }

    public sealed class AnimationState
    {
        public string name;
        public float time, speed = 1;
        public float length { get { return AnimationClip.Get(name).length; } }
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public bool playAutomatically = true;
        AnimationState playing;

        void OnEnable() { if (playAutomatically && clip != null) Play(clip.name); }

        public bool isPlaying { get { return playing != null; } }
        public bool Play() { return clip != null && Play(clip.name); }
        /// <summary>
        /// In this stub Play always returns true, even for a name with no clip, unlike Unity, which
        /// returns false when there is no such animation.
        /// </summary>
        public bool Play(string animation)
        {
            playing = new AnimationState { name = animation };
            return true;
        }
        public bool IsPlaying(string name) { return playing != null && playing.name == name; }
        public void Stop() { playing = null; }
        public void Stop(string name) { if (IsPlaying(name)) playing = null; }

        void Update()
        {
            if (playing == null) return;
            AnimationClip c = AnimationClip.Get(playing.name);
            float from = playing.time;
            playing.time += Time.deltaTime * playing.speed;
            AnimationState p = playing;
            c.Fire(gameObject, from, p.time);
            if (!c.loop && p.time >= c.length && playing == p) playing = null;
        }
    }
}
