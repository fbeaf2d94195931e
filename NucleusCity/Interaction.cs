/*
 * Holds one conversation as a graph of Actions keyed by int, where each action names its successor
 * by key; Interactable starts every run at key 0, which the constructor creates as a
 * DialogueAction. Before Unity serializes it, the dictionary is mirrored into parallel actKeys and
 * actValues lists, and it is rebuilt from them after loading.
 */
using System.Collections.Generic;
using UnityEngine;

namespace NucleusCity
{
    [System.Serializable]
    public class Interaction : ISerializationCallbackReceiver
    {
        public string interactionName;

        public int highestKey;
        public List<int> actKeys = new List<int>();    
        [SerializeReference] public List<Action> actValues = new List<Action>();    
        [SerializeReference] public Dictionary<int, Action> actions = new Dictionary<int, Action>();

        public Interaction(string nName)
        {
            interactionName = nName;
            actions.Add(0, new DialogueAction(0, 0));
            highestKey = 0;
        }

        public void OnBeforeSerialize()
        {
            if (actKeys != null)
            {
                actKeys.Clear();
            }
            else
            {
                actKeys = new List<int>();
            }

            if (actValues != null)
            {
                actValues.Clear();
            }
            else
            {
                actValues = new List<Action>();
            }

            if (actions != null)
            {
                foreach (KeyValuePair<int, Action> entry in actions)
                {
                    actKeys.Add(entry.Key);
                    actValues.Add(entry.Value);
                }
            }
            else
            {
                actions = new Dictionary<int, Action>();
            }
        }

        public void OnAfterDeserialize()
        {
            actions = new Dictionary<int, Action>();
            int i = 0;
            // Pairing stops at the shorter list, so extra keys or values are dropped; Add throws
            // if actKeys holds a repeated key.
            int count = System.Math.Min(actKeys.Count, actValues.Count);
            while (i != count)
            {
                actions.Add(actKeys[i], actValues[i]);
                i++;
            }
        }
    }
}
