namespace NucleusCity
{
    [System.Serializable]
    public class SetInterVar : Action
    {
        public string interVar;
        public bool onOff;
        public int outcomeID;
        
        public SetInterVar(string nInterVar, bool nOnOff, int nOutcome)
        {
            ActionType = ActionType.SetInterVar;
            interVar = nInterVar;
            onOff = nOnOff;
            outcomeID = nOutcome;
        }
    }
}
