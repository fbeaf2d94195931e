/*
 * Per-scene settings read by other components: horizontal bounds, music track, a no-player flag,
 * and ordered object arrays that LevelDataManager saves by index.
 */
using UnityEngine;

namespace NucleusCity
{
    public class LevelManager : MonoBehaviour
    {
        public float minX;
        public float maxX;

        public MusicTrack musicTrack;

        public bool noPlayer;
        
        public Interactable[] interactables = new Interactable[] { };
        public GameObject[] activableObjects = new GameObject[] { };
        public Animationer[] animationers = new Animationer[] { };
        public Transform[] playerSpawns = new Transform[] { };
    }
}
