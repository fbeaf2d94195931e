/*
 * Branch action: Interactable continues at trueOutcomeID when variable interVar is true, otherwise
 * at falseOutcomeID.
 */
namespace NucleusCity
{
    public partial class SwitchInterVar : Action
    {
        public SwitchInterVar(string nInterVar, int nTrueOutcome, int nFalseOutcome) : base(ActionType.SwitchInterVar, 0, 0)
        {
            ActionType = ActionType.SwitchInterVar;
            interVar = nInterVar;
            trueOutcomeID = nTrueOutcome;
            falseOutcomeID = nFalseOutcome;
        }
    }
}
