using System.Collections.Generic;
using UnityEngine;

namespace NucleusCity
{
    public class GlobalSwitches : MonoBehaviour
    {
        /// <summary>
        /// Shared by all interactables. Every key they read must already be present, because the
        /// indexer throws on a missing key.
        /// </summary>
        public Dictionary<string, bool> switches = new Dictionary<string, bool>();
    }
}
