using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace NucleusCity
{
    public class YetAnotherEndingHack : MonoBehaviour
    {
        // Start is called before the first frame update
        void Start()
        {
            StartCoroutine(Kill());
        }
 
        private IEnumerator Kill()
        {
            // Quits unconditionally 99 seconds after Start, whatever the game is doing.
            yield return new WaitForSeconds(99);
            Application.Quit();
        }
    }
}
