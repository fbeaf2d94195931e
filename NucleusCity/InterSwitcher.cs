/*
 * Links a global switch name to an interaction key, flagged once applied.
 */
namespace NucleusCity
{
    [System.Serializable]
    public class InterSwitcher
    {
        public string whichSwitch;
        public int whichInteraction;
        public bool fulfilled;
    }
}
