/*
 * Snapshot of one scene's state, kept in memory by LevelDataManager. It holds each interactable's
 * progress, the active flags of the listed objects, and each animationer's animation name keyed by
 * position. The InteractableData constructor stores the given dictionary and list themselves, not
 * copies.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace NucleusCity
{
    public class LevelData
    {
        public List<InteractableData> interactables = new List<InteractableData>();
        public List<bool> activableObjects = new List<bool>();
        public Dictionary<int, string> anims = new Dictionary<int, string>();

    }

    public class InteractableData
    {
        public int currentInteraction;
        public Dictionary<string, bool> intervars = new Dictionary<string, bool>();
        public List<InterSwitcher> interSwitches = new List<InterSwitcher>();

        public InteractableData(Dictionary<string, bool> nIntervars, List<InterSwitcher> nInterSwitches, int nCurrInter)
        {
            intervars = nIntervars;
            interSwitches = nInterSwitches;
            currentInteraction = nCurrInter;
        }
    }
    
}
