/*
 * Reads and sets the playback position, in seconds, of a turntable AudioSource so it can be
 * restored.
 */
using UnityEngine;

namespace NucleusCity
{
    public class TurntableTracker : MonoBehaviour
    {
        [SerializeField] private AudioSource turntable;

        public float GetTurntableTime()
        {
            return turntable.time;
        }

        public void SetTurntableTime(float time)
        {
            turntable.time = time;
        }
    }
}
