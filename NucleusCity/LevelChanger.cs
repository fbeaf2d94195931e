/*
 * Trigger that moves to another scene. Activate records the spawn ID and music flag on the
 * GameManager and calls LevelEndup and FadeIn. ChangeLevel then plays the optional sound and loads
 * the scene 0.75 seconds later.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace NucleusCity
{
    public class LevelChanger : Activator
    {
        [SerializeField] private string scene;
        [SerializeField] private int spawnID;
        [SerializeField] private bool newMusic;
        [SerializeField] private Audioer audior;
        
        protected override void Activate()
        {
            manager.playerSpawnID = spawnID;
            manager.newMusic = newMusic;
            manager.LevelEndup();
            manager.ui.FadeIn();
            StartCoroutine(ChangeLevel());
        }

        private IEnumerator ChangeLevel()
        {
            if (audior != null)
            {
                audior.PlayAudio(false);
            }
            yield return new WaitForSeconds(0.75f);
            SceneManager.LoadScene(scene);
        }
    }
}
