namespace NucleusCity
{
    [System.Serializable]
    public class SwitchInterVar : Action
    {
        public string interVar;
        public int trueOutcomeID;
        public int falseOutcomeID;
        
        public SwitchInterVar(string nInterVar, int nTrueOutcome, int nFalseOutcome)
        {
            ActionType = ActionType.SwitchInterVar;
            interVar = nInterVar;
            trueOutcomeID = nTrueOutcome;
            falseOutcomeID = nFalseOutcome;
        }
    }
}
