// Stand-in for Unity's audio and animation: AudioSource, AudioClip, Animator and AudioMixer keep their state; nothing is heard or drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public readonly float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool playOnAwake;
        public float time;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
            time = 0f;
        }

        public void Stop()
        {
            isPlaying = false;
            time = 0f;
        }

        // Playing time runs on real time, whatever the time scale.
        internal void Advance(float dt)
        {
            if (isPlaying)
            {
                time += dt;
                if (time >= clip.length)
                {
                    if (loop)
                    {
                        time %= clip.length;
                    }
                    else
                    {
                        Stop();
                    }
                }
            }
        }
    }

    // No state graph: Play and SetTrigger both move it to the named state.
    public class Animator : Component
    {
        public string state { get; private set; }

        public void Play(string stateName)
        {
            state = stateName;
        }

        public void SetTrigger(string name)
        {
            state = name;
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}
