/*
 * Action that sets the global switch whichSwitch to onOff, then continues at outcomeID.
 */
namespace NucleusCity
{
    public partial class SetSwitch : Action
    {
        public SetSwitch(string nSwitch, bool nOnOff, int nOutcome) : base(ActionType.SetSwitch, 0, 0)
        {
            ActionType = ActionType.SetSwitch;
            whichSwitch = nSwitch;
            onOff = nOnOff;
            outcomeID = nOutcome;
        }
    }
}
