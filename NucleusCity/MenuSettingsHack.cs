/*
 * Settings panel for the main menu. On Start, it reapplies saved music and effects volumes from
 * PlayerPrefs to the audio mixer and the sliders; the slider callbacks write new values to both.
 * MakeSettings swaps the menu and settings button groups and triggers the camera's Spinny
 * animation.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

namespace NucleusCity
{
    public class MenuSettingsHack : MonoBehaviour
    {
        [SerializeField] private Animator camAnim;
        
        [SerializeField] private AudioMixer mixer;
        [SerializeField] private Slider musicSlider;
        [SerializeField] private Slider sfxSlider;

        [SerializeField] private GameObject menuButtons;
        [SerializeField] private GameObject settingsButtons;

        private void Start()
        {
            if (PlayerPrefs.HasKey("musicVolume"))
            {
                // Slider values are linear gains converted to decibels: 1 gives 0 dB, 0.5 about −6
                // dB and 0.1 gives −20 dB; a value of 0 gives Log10(0), negative infinity.
                mixer.SetFloat("musicVolume", Mathf.Log10(PlayerPrefs.GetFloat("musicVolume")) * 20f);
                musicSlider.value = PlayerPrefs.GetFloat("musicVolume");
            }

            if (PlayerPrefs.HasKey("sfxVolume"))
            {
                mixer.SetFloat("sfxVolume", Mathf.Log10(PlayerPrefs.GetFloat("sfxVolume")) * 20f);
                sfxSlider.value = PlayerPrefs.GetFloat("sfxVolume");
            }
        }

        public void SetMusicVolume()
        {
            float volume = musicSlider.value;
            mixer.SetFloat("musicVolume", Mathf.Log10(volume) * 20f);
            PlayerPrefs.SetFloat("musicVolume", volume);
        }

        public void SetSFXVolume()
        {
            float volume = sfxSlider.value;
            mixer.SetFloat("sfxVolume", Mathf.Log10(volume) * 20f);
            PlayerPrefs.SetFloat("sfxVolume", volume);
        }

        public void MakeSettings(bool show)
        {
            menuButtons.SetActive(!show);
            settingsButtons.SetActive(show);
            Spinny();
        }

        private void Spinny()
        {
            camAnim.SetTrigger("Spinny");
        }
    }
}
