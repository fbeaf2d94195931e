/*
 * Keeps scene state between visits in levels, keyed by scene name. GetLevelData snapshots the
 * active scene's interactables, activable objects and animationers from the LevelManager arrays.
 * SetLevelData applies a stored snapshot back onto those arrays by position, so both calls rely on
 * the arrays having the same order and length each time the scene loads. Scenes with no snapshot
 * are left untouched.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace NucleusCity
{
    public class LevelDataManager : MonoBehaviour
    {
        public GameManager manager;
        
        public Dictionary<string, LevelData> levels = new Dictionary<string, LevelData>();

        public void GetLevelData()
        {
            string scene = SceneManager.GetActiveScene().name;

            LevelData levData = new LevelData();
            List<InteractableData> intDatas = new List<InteractableData>();
            List<bool> actDatas = new List<bool>();
            Dictionary<int, string> anims = new Dictionary<int, string>();
            
            foreach (Interactable interactable in manager.levelManager.interactables)
            {
                // References are stored, not copied, so the snapshot shares interVars and
                // interSwitches with the live interactable and also sees later changes made before
                // the scene unloads.
                Dictionary<string, bool> intervars = interactable.interVars;
                List<InterSwitcher> interSwitches = interactable.interSwitches;
                int currentInteraction = interactable.currentInteraction;
                intDatas.Add(new InteractableData(intervars, interSwitches, currentInteraction));
            }

            foreach (GameObject obj in manager.levelManager.activableObjects)
            {
                actDatas.Add(obj.activeSelf);
            }

            int i = 0;
            foreach (Animationer anim in manager.levelManager.animationers)
            {
                // Keyed by position: the third animationer is stored under key 2.
                anims.Add(i, anim.GetAnim());
                i++;
            }
            
            levData.interactables = intDatas;
            levData.activableObjects = actDatas;
            levData.anims = anims;

            // Revisiting a scene overwrites its earlier snapshot.
            if (levels.ContainsKey(scene))
            {
                levels[scene] = levData;
            }
            else
            {
                levels.Add(scene, levData);
            }
        }

        public void SetLevelData()
        {
            string scene = SceneManager.GetActiveScene().name;

            if (levels.ContainsKey(scene))
            {
                int i = 0;
                foreach (Interactable interactable in manager.levelManager.interactables)
                {
                    // Entries are matched by position: a snapshot with fewer entries than the
                    // current array throws ArgumentOutOfRangeException here, or
                    // KeyNotFoundException for anims.
                    InteractableData intData = levels[scene].interactables[i];
                    interactable.interVars = intData.intervars;
                    interactable.interSwitches = intData.interSwitches;
                    interactable.currentInteraction = intData.currentInteraction;
                    i++;
                }
                i = 0;
                foreach (GameObject obj in manager.levelManager.activableObjects)
                {
                    obj.SetActive(levels[scene].activableObjects[i]);
                    i++;
                }
                i = 0;
                foreach (Animationer anim in manager.levelManager.animationers)
                {
                    anim.PlayAnim(levels[scene].anims[i]);
                    i++;
                }
            }
        }
    }
}
