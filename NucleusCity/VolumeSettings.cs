using UnityEngine;
using UnityEngine.Audio;

namespace NucleusCity
{
    public class VolumeSettings : MonoBehaviour
    {
        [SerializeField] private GameManager manager;
        private AudioMixer mixer; 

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
            float sliderVal = sliderValue;
            mixer.SetFloat("musicVolume", Mathf.Log10(sliderVal) * 20);
            PlayerPrefs.SetFloat("musicVolume", sliderVal);
            manager.musicVolume = sliderVal;
        }

        public void SetSFXVolume(float sliderValue)
        {
            float sliderVal = sliderValue;
            mixer.SetFloat("sfxVolume", Mathf.Log10(sliderVal) * 20);
            PlayerPrefs.SetFloat("sfxVolume", sliderVal);
            manager.sfxVolume = sliderVal;
        }

        private void LoadMusicVolume()
        {
            manager.musicVolume = PlayerPrefs.GetFloat("musicVolume");
            SetMusicVolume(manager.musicVolume);
        }

        private void LoadSFXVolume()
        {
            manager.sfxVolume = PlayerPrefs.GetFloat("sfxVolume");
            SetSFXVolume(manager.sfxVolume);
        }
    }
}
