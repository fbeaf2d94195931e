using UnityEngine;

namespace NucleusCity
{
    public class CharacterManager : MonoBehaviour
    {
        public string GetName(Character character)
        {
            // The display name is the enum member name with underscores as spaces, e.g. Old_Man
            // gives "Old Man".
            return character.ToString().Replace('_', ' ');
        }
    }
}
