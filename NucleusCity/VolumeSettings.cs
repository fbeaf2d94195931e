/*
 * Applies and saves the music and sound-effect volumes. Slider values are turned into decibels for
 * the audio mixer, stored in player preferences and copied onto the GameManager. On Awake any
 * saved values are loaded and applied again.
 */
using UnityEngine;
using UnityEngine.Audio;

namespace NucleusCity
{
    public class VolumeSettings : MonoBehaviour
    {
        [SerializeField] private GameManager manager;
        private AudioMixer mixer; 

        /// <summary>
        /// The manager is set in the inspector rather than found by tag, and its audioMixer is read
        /// here, early in Awake.
        /// </summary>
        private void Awake()
        {
            mixer = manager.audioMixer;
            if(PlayerPrefs.HasKey("musicVolume"))
            {
                LoadMusicVolume();
            }
            if(PlayerPrefs.HasKey("sfxVolume"))
            {
                LoadSFXVolume();
            }
        }

        public void SetMusicVolume(float sliderValue)
        {
            // Turns the linear slider value into decibels: 1 gives 0 dB, 0.1 gives -20 dB and 0.01
            // gives -40 dB.
            mixer.SetFloat("musicVolume", Mathf.Log10(sliderValue) * 20);
            PlayerPrefs.SetFloat("musicVolume", sliderValue);
            manager.musicVolume = sliderValue;
        }

        public void SetSFXVolume(float sliderValue)
        {
            mixer.SetFloat("sfxVolume", Mathf.Log10(sliderValue) * 20);
            PlayerPrefs.SetFloat("sfxVolume", sliderValue);
            manager.sfxVolume = sliderValue;
        }

        private void LoadMusicVolume()
        {
            manager.musicVolume = PlayerPrefs.GetFloat("musicVolume");
            // Going through SetMusicVolume sends the saved value to the mixer and writes the same
            // preference back.
            SetMusicVolume(manager.musicVolume);
        }

        private void LoadSFXVolume()
        {
            manager.sfxVolume = PlayerPrefs.GetFloat("sfxVolume");
            SetSFXVolume(manager.sfxVolume);
        }
    }
}
