/*
 * Drives the pause and settings panels. On start it finds the GameManager by tag and restores both
 * volume sliders from saved player preferences. The public methods switch between the panels,
 * resume through the pause manager, pass slider values to the manager's volume component, load the
 * main menu scene or quit the application.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

namespace NucleusCity
{
    public class PauseUI : MonoBehaviour
    {
        [SerializeField] private GameObject pauseMenu, settingsMenu;
        [SerializeField] private Slider musicSlider, sfxSlider;
        protected GameManager manager;

        // Start is called before the first frame update
        void Start()
        {
            // Needs an object tagged GameManager in the scene, otherwise the lookup returns null
            // and GetComponent throws.
            manager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
            // With no saved value, each slider keeps its inspector value.
            if(PlayerPrefs.HasKey("musicVolume"))
            {
                musicSlider.value = PlayerPrefs.GetFloat("musicVolume");
            }
            if(PlayerPrefs.HasKey("sfxVolume"))
            {
                sfxSlider.value = PlayerPrefs.GetFloat("sfxVolume");
            }
        }

        public void ActivateUI(bool show)
        {
            pauseMenu.SetActive(show);
        }

        public void ActivateSettings(bool show)
        {
            // The pause and settings panels are shown one at a time, and pauseSettings records on
            // the pause manager whether settings are open.
            pauseMenu.SetActive(!show);
            settingsMenu.SetActive(show);
            manager.pauseManager.pauseSettings = show;
        }

        public void Resume()
        {
            manager.pauseManager.Activate();
        }

        /// <summary>
        /// Reads the slider directly instead of taking a parameter, so it can be bound as a
        /// parameterless event.
        /// </summary>
        public void SetMusicVolume()
        {
            manager.volume.SetMusicVolume(musicSlider.value);
        }
        
        public void SetSFXVolume()
        {
            manager.volume.SetSFXVolume(sfxSlider.value);
        }

        public void Settings()
        {
            ActivateSettings(true);
        }

        public void MainMenu()
        {
            SceneManager.LoadScene("Main Menu");
        }

        public void QuitIt()
        {
            Application.Quit();
        }
    }
}
