using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

namespace NucleusCity
{
    /// <summary>
    /// Survives scene loads and wires each new scene in OnSceneLoaded.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        public InputManager input;
        public UI ui;
        public CharacterManager charManager;
        public GlobalSwitches globalSwitches;
        public PauseManager pauseManager;
        public VolumeSettings volume;
        public AudioMixer audioMixer;
        public float musicVolume;
        public float sfxVolume;

        [SerializeField] private LevelDataManager levelDataManager;
        [SerializeField] private MusicManager musicManager;
        [SerializeField] private PauseUI pauseUI;

        [System.NonSerialized] public LevelManager levelManager;
        [System.NonSerialized] public Player player;
        [System.NonSerialized] public bool paused;
        [System.NonSerialized] public int playerSpawnID;
        [System.NonSerialized] public bool newMusic;

        private TurntableTracker turntable;
        private float turntableTime;

        private void Awake()
        {
            DontDestroyOnLoad(gameObject);
            // Subscribed once for the life of this persistent object, so it must unsubscribe
            // before destroying itself.
            SceneManager.sceneLoaded += OnSceneLoaded;
        }

        private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            levelManager = FindObjectOfType<LevelManager>();
            if (levelManager == null)
            {
                // A scene with no level, the main menu, ends this game
                SceneManager.sceneLoaded -= OnSceneLoaded;
                // Restore normal time so the next scene doesn't inherit a changed timeScale once
                // this manager is gone.
                Time.timeScale = 1f;
                Destroy(gameObject);
                return;
            }
            // In noPlayer levels player is not looked up and keeps its previous value.
            if (!levelManager.noPlayer)
            {
                player = FindObjectOfType<Player>();
            }
            levelDataManager.SetLevelData();

            turntable = FindObjectOfType<TurntableTracker>();
            if (turntable != null)
            {
                // Turntable time carries over between scenes. It is saved in LevelEndup and
                // restored here.
                turntable.SetTurntableTime(turntableTime);
            }

            musicManager.track = levelManager.musicTrack;
            // With newMusic set the track restarts. Otherwise a track already playing continues
            // across the load.
            if (newMusic)
            {
                musicManager.Play();
            }
            else
            {
                musicManager.PlayIfNotPlaying();
            }
            ui.FadeOut();
        }

        public void PauseThing(bool show)
        {
            pauseUI.ActivateUI(show);
        }

        public void SettingsThing(bool show)
        {
            pauseUI.ActivateSettings(show);
        }

        /// <summary>
        /// Call before leaving a level so its data and turntable time are kept for the next scene.
        /// </summary>
        public void LevelEndup()
        {
            levelDataManager.GetLevelData();
            if (turntable != null)
            {
                turntableTime = turntable.GetTurntableTime();
            }
        }

        public void CheckPlayerPos()
        {
            // playerSpawnID must be a valid index into the current level's playerSpawns.
            player.transform.position = levelManager.playerSpawns[playerSpawnID].position;
        }
    }
}
