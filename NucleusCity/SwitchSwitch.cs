/*
 * Branch action that picks trueOutcomeID or falseOutcomeID by the current value of the global
 * switch whichSwitch.
 */
namespace NucleusCity
{
    public partial class SwitchSwitch : Action
    {
        public SwitchSwitch(string nSwitch, int nTrueOutcome, int nFalseOutcome) : base(ActionType.SwitchSwitch, 0, 0)
        {
            ActionType = ActionType.SwitchSwitch;
            whichSwitch = nSwitch;
            trueOutcomeID = nTrueOutcome;
            falseOutcomeID = nFalseOutcome;
        }
    }
}
