/*
 * Controls the dialogue panel, interface button sounds and screen fades. Start finds the
 * GameManager by tag, passes its input and character manager to the dialogue UI, and hides the
 * panel. StartDialogue plays the first button sound and shows the panel again.
 */
using UnityEngine;

namespace NucleusCity
{
    public class UI : MonoBehaviour
    {
        public GameManager manager;
        public DialogueUI diaUI;
        public Audioer interfaceAudio;

        [SerializeField] private GameObject dialogue;
        [SerializeField] private Animationer anim;
        [SerializeField] private AudioClip button1, button2;

        // Start is called before the first frame update
        void Start()
        {
            manager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
            // The dialogue UI gets its input and character manager only here, so it depends on
            // this Start having run.
            diaUI.input = manager.input;
            diaUI.charMan = manager.charManager;
            dialogue.SetActive(false);
        }

        public void StartDialogue()
        {
            PressButton(1);
            dialogue.SetActive(true);
        }

        public void StopDialogue()
        {
            dialogue.SetActive(false);
        }

        /// <summary>
        /// Any value other than 1, including the default of 2, plays the second clip.
        /// </summary>
        public void PressButton(int whichButton = 2)
        {
            switch (whichButton)
            {
                case 1:
                    interfaceAudio.ChangeAudio(button1);
                    break;

                case 2:
                    interfaceAudio.ChangeAudio(button2);
                    break;

                default:
                    interfaceAudio.ChangeAudio(button2);
                    break;
            }
            // The chosen clip is swapped into the shared interface Audioer before playing, so each
            // press replaces the clip used before it.
            interfaceAudio.PlayAudio(false);
        }

        public void FadeIn()
        {
            anim.PlayAnim("Fade In");
        }

        public void FadeOut()
        {
            anim.PlayAnim("Fade Out");
        }
    }
}
