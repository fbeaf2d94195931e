/*
 * Plays background music chosen by track. Play maps the enum to one of the inspector clips and
 * starts the AudioSource with it. PlayIfNotPlaying starts it only when the source is silent, so a
 * track already playing carries on. Unlisted track values fall back to the arthurOffice clip.
 */
using UnityEngine;

namespace NucleusCity
{
    public class MusicManager : MonoBehaviour
    {
        [System.NonSerialized] public MusicTrack track;

        public AudioSource audioSource;
        
        [SerializeField] private AudioClip arthurOffice;
        [SerializeField] private AudioClip homeSweetHome;
        [SerializeField] private AudioClip interior;
        [SerializeField] private AudioClip intExt;
        [SerializeField] private AudioClip garage;
        [SerializeField] private AudioClip intro;
        [SerializeField] private AudioClip interBed;

        public void Play()
        {
            // Play starts the clip from the beginning, even if it was already playing.
            audioSource.clip = SetMusic();
            audioSource.Play();
        }

        public void PlayIfNotPlaying()
        {
            if (!audioSource.isPlaying)
            {
                Play();
            }
        }
        private AudioClip SetMusic()
        {
            switch (track)
            {
                case MusicTrack.ArthurOffice:
                    return arthurOffice;
                case MusicTrack.HomeSweetHome:
                    return homeSweetHome;
                case MusicTrack.Interior:
                    return interior;
                case MusicTrack.InteriorExterior:
                    return intExt;
                case MusicTrack.Garage:
                    return garage;
                case MusicTrack.Intro:
                    return intro;
                case MusicTrack.InteriorBedroom:
                    return interBed;
                default:
                    return arthurOffice;
            }
        }
        
    }
}
