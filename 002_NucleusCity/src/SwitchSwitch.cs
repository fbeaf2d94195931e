namespace NucleusCity
{
    [System.Serializable]
    public class SwitchSwitch : Action
    {
        public string whichSwitch;
        public int trueOutcomeID;
        public int falseOutcomeID;
        
        public SwitchSwitch(string nSwitch, int nTrueOutcome, int nFalseOutcome)
        {
            ActionType = ActionType.SwitchSwitch;
            whichSwitch = nSwitch;
            trueOutcomeID = nTrueOutcome;
            falseOutcomeID = nFalseOutcome;
        }
    }
}
