/*
 * Serializable pair of a variable name and its boolean value.
 */
using UnityEngine;

namespace NucleusCity
{
    [System.Serializable]
    public class InteractionVar
    {
        public string name;
        public bool isTrue;
    }
}
