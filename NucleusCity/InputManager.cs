/*
 * Polls the keyboard each frame into public fields that other components read, so every value
 * reflects only the latest Update. Held keys and single-frame presses are kept in separate fields,
 * and number keys are scanned only while careAboutNumbers is set.
 */
using System.Collections.Generic;
using UnityEngine;

namespace NucleusCity
{
    public class InputManager : MonoBehaviour
    {
        public bool careAboutNumbers;
        public List<KeyCode> numbers = new List<KeyCode>
        {
            KeyCode.Alpha1,
            KeyCode.Alpha2,
            KeyCode.Alpha3,
            KeyCode.Alpha4,
            KeyCode.Alpha5
        };
        public float moveAxis;
        public bool down;
        public bool up;
        public bool downPress;
        public bool upPress;
        public bool interact;
        public int number;
        
        private void Update()
        {
            moveAxis = Input.GetAxisRaw("Horizontal");
            down = Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow);
            up = Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow);
            downPress = Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.DownArrow);
            upPress = Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow);
            interact = Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return);

            if (careAboutNumbers)
            {
                // Numbers are 1-based by list position: pressing the third listed key (Alpha3 by
                // default) stores 3, and the first pressed key in list order wins. When no listed
                // key is pressed, number keeps its previous value.
                int i = 1;
                foreach (KeyCode key in numbers)
                {
                    if (Input.GetKeyDown(key))
                    {
                        number = i;
                        return;
                    }
                    i++;
                }
            }
        }
    }
}
