using UnityEngine;

namespace NucleusCity
{
    public class Audioer : MonoBehaviour
    {
        [SerializeField] private AudioSource audioSource;

        /// <summary>
        /// Plays whatever clip is assigned at the time, so call ChangeAudio first to switch clips.
        /// </summary>
        public void PlayAudio(bool loop)
        {
            audioSource.loop = loop;
            audioSource.Play();
        }

        public void StopAudio()
        {
            audioSource.Stop();
        }

        public bool IsPlaying()
        {
            return audioSource.isPlaying;
        }

        /// <summary>
        /// Compares clip references, so callers can avoid reassigning, and restarting, the clip
        /// already set.
        /// </summary>
        public bool SameAudioCheck(AudioClip clip)
        {
            return audioSource.clip == clip;
        }

        public void ChangeAudio(AudioClip clip)
        {
            audioSource.clip = clip;
        }
    }
}
