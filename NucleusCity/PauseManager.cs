/*
 * Escape or a UI callback toggles pause through Activate, with the state kept in manager.paused.
 * Pausing sets timeScale to 0 and calls PauseThing(true). While paused, a press first backs out of
 * settings when pauseSettings is set; only a later press restores timeScale 1 and unpauses.
 */
using UnityEngine;

namespace NucleusCity
{
    public class PauseManager : MonoBehaviour
    {

        public bool pauseSettings;
        [SerializeField] private GameManager manager;

        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Activate();
            }
        }

        public void Activate()
        {
            if (!manager.paused)
            {
                Time.timeScale = 0f;
                manager.PauseThing(true);
                manager.paused = true;
            }
            else
            {
                if (pauseSettings)
                {
                    manager.SettingsThing(false);
                    pauseSettings = false;
                }
                else
                {
                    Time.timeScale = 1f;
                    manager.PauseThing(false);
                    manager.paused = false;
                }
            }
        }
        
    }
}
