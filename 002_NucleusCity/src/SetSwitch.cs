namespace NucleusCity
{
    [System.Serializable]
    public class SetSwitch : Action
    {
        public string whichSwitch;
        public bool onOff;
        public int outcomeID;
        
        public SetSwitch(string nSwitch, bool nOnOff, int nOutcome)
        {
            ActionType = ActionType.SetSwitch;
            whichSwitch = nSwitch;
            onOff = nOnOff;
            outcomeID = nOutcome;
        }
    }
}
