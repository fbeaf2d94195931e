/*
 * Action that writes onOff into the interactable's variable interVar, then continues at outcomeID.
 */
namespace NucleusCity
{
    public partial class SetInterVar : Action
    {
        public SetInterVar(string nInterVar, bool nOnOff, int nOutcome) : base(ActionType.SetInterVar, 0, 0)
        {
            ActionType = ActionType.SetInterVar;
            interVar = nInterVar;
            onOff = nOnOff;
            outcomeID = nOutcome;
        }
    }
}
