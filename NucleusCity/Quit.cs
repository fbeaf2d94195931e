/*
 * Offers one public method that quits the application.
 */
using UnityEngine;

namespace NucleusCity
{
    public class Quit : MonoBehaviour
    {
        public void DoTheNeedful()
        {
            Application.Quit();
        }
    }
}
