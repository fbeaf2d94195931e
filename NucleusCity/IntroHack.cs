/*
 * Runs the intro scene. Shortly after Start, it advances the linked Interactable without input.
 * When that conversation's endEvent fires, it fades out the music source, resets the spawn and
 * music flags on the GameManager, and loads the Environment scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace NucleusCity
{
    public class IntroHack : MonoBehaviour
    {
        [SerializeField] private GameManager manager;
        [SerializeField] private AudioSource audioer;
        [SerializeField] private Interactable inter;

        private void Start()
        {
            StartCoroutine(StartIntro());
            inter.endEvent.AddListener(EndEvent);
        }

        private void EndEvent()
        {
            StartCoroutine(EndItAll());
        }

        private IEnumerator StartIntro()
        {
            yield return new WaitForSeconds(0.1f);
            inter.MoveAlong();
        }

        private IEnumerator EndItAll()
        {
            yield return new WaitForSeconds(0.02f);
            // 50 steps of 0.01 take 0.5 off the volume over about 2.5 seconds; the source is then
            // stopped and its volume set back to 0.41.
            for (int i = 0; i < 50; i++)
            {
                audioer.volume -= 0.01f;
                yield return new WaitForSeconds(0.05f);
            }

            manager.playerSpawnID = 0;
            manager.newMusic = true;
            manager.LevelEndup();
            audioer.Stop();
            audioer.volume = 0.41f;
            SceneManager.LoadScene("Environment");
        }
    }
}
