// Stand-in for the Unity engine: ParticleSystem (play state), Animator (state, parameters, clip events), audio.
using System.Collections.Generic;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        enum State
        {
            Stopped,
            Playing,
            Paused
        }

        State m_State;

        public bool isPlaying => m_State == State.Playing;
        public bool isPaused => m_State == State.Paused;
        public bool isStopped => m_State == State.Stopped;
        public float time { get; set; }

        void Each(bool withChildren, System.Action<ParticleSystem> action)
        {
            if (!withChildren)
            {
                action(this);
                return;
            }
            foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true))
            {
                action(p);
            }
        }

        public void Play() => Play(true);
        public void Play(bool withChildren) => Each(withChildren, p => p.m_State = State.Playing);
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) => Each(withChildren, p => p.m_State = State.Stopped);
        public void Pause() => Pause(true);
        public void Pause(bool withChildren) => Each(withChildren, p => p.m_State = State.Paused);
        public void Clear() => Clear(true);
        /// <summary>
        /// This has no effect, since no particles exist in this stub, while Unity removes all live
        /// particles.
        /// </summary>
        public void Clear(bool withChildren) { }

        public void Simulate(float t, bool withChildren = true, bool restart = true)
        {
            Each(withChildren, p =>
            {
                p.time = (restart ? 0f : p.time) + t;
                p.m_State = State.Paused;
            });
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string m_Name;

        internal AnimatorStateInfo(string name)
        {
            m_Name = name;
        }

        public bool IsName(string name) => name == m_Name || name == "Base Layer." + m_Name;
    }

    public class Animator : Behaviour
    {
        internal static readonly List<Animator> playing = new List<Animator>();

        string m_State = "";
        Dictionary<string, object> m_Params = new Dictionary<string, object>();
        readonly Dictionary<string, (float length, (float time, string function)[] events)> m_Clips = new Dictionary<string, (float, (float, string)[])>();
        float m_Time;
        int m_NextEvent;

        public float speed { get; set; } = 1f;

        /// <summary>A state with a clip plays it from its start; its events fire as frames pass (StepAll).</summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            // The layer and normalizedTime arguments are ignored, so the state always starts at
            // time zero, while Unity can start it partway through.
            m_State = stateName;
            m_Time = 0f;
            m_NextEvent = 0;
            if (m_Clips.ContainsKey(stateName) && !playing.Contains(this))
            {
                playing.Add(this);
            }
        }

        internal void AddClip(string state, float length, (float time, string function)[] events) => m_Clips[state] = (length, events);

        /// <summary>
        /// After Update, as Unity's animator update: each playing clip of an active animator moves on by dt and
        /// sends the events it passed to its GameObject; an event may play another state; a clip at its end stops.
        /// </summary>
        internal static void StepAll(float dt)
        {
            foreach (Animator a in playing.ToArray())
            {
                if (a.destroyed || !a.isActiveAndEnabled)
                {
                    continue;
                }
                a.m_Time += dt * a.speed;
                while (a.m_Clips.TryGetValue(a.m_State, out var clip) && a.m_NextEvent < clip.events.Length && clip.events[a.m_NextEvent].time <= a.m_Time)
                {
                    a.gameObject.SendMessage(clip.events[a.m_NextEvent++].function);
                }
                if (!a.m_Clips.TryGetValue(a.m_State, out var now) || a.m_Time >= now.length)
                {
                    playing.Remove(a);
                }
            }
            playing.RemoveAll(a => a.destroyed);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(m_State);

        T Get<T>(string key) => m_Params.TryGetValue(key, out object v) && v is T t ? t : default(T);

        /// <summary>
        /// No transitions exist in this stub, so a trigger stays set until ResetTrigger, while in
        /// Unity a transition that uses it clears it.
        /// </summary>
        public void SetTrigger(string name) => m_Params[name] = true;
        public void ResetTrigger(string name) => m_Params.Remove(name);
        public void SetBool(string name, bool v) => m_Params[name] = v;
        public bool GetBool(string name) => Get<bool>(name);
        public void SetFloat(string name, float v) => m_Params[name] = v;
        public float GetFloat(string name) => Get<float>(name);
        public void SetInteger(string name, int v) => m_Params[name] = v;
        public int GetInteger(string name) => Get<int>(name);
    }

    public class AudioClip : Object
    {
        internal AudioClip()
        {
        }

        public float length { get; internal set; }
    }

    public class AudioSource : Behaviour
    {
        bool m_Playing;
        bool m_Paused;
        float m_Start;

        public AudioClip clip { get; set; }
        public bool mute { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;

        /// <summary>
        /// The end of a clip is measured in scaled game time, so timeScale changes it, while
        /// Unity's audio keeps playing in real time.
        /// </summary>
        bool Finished => !loop && clip != null && clip.length > 0f && Time.time - m_Start >= clip.length / Mathf.Max(0.01f, Mathf.Abs(pitch));

        public bool isPlaying => m_Playing && !m_Paused && !Finished;

        public float time
        {
            get { return m_Playing ? Time.time - m_Start : 0f; }
            set { m_Start = Time.time - value; }
        }

        public void Play()
        {
            m_Playing = true;
            m_Paused = false;
            m_Start = Time.time;
        }

        /// <summary>
        /// This does nothing in this stub, while Unity plays the clip once at the scaled volume.
        /// </summary>
        public void PlayOneShot(AudioClip oneShot, float volumeScale = 1f)
        {
        }

        public void Stop()
        {
            m_Playing = false;
            m_Paused = false;
        }

        public void Pause() => m_Paused = m_Playing;
        public void UnPause() => m_Paused = false;
    }
}
