/*
 * Defines serializable data records for the steps of an interaction. A base Action holds a type
 * tag, an id and an order number, and each subclass passes its own fixed tag to the base
 * constructor and adds the fields its step needs. Most step types carry a single outcome id, while
 * the two true/false switch steps carry one outcome id per result. A choice step keeps an outcome
 * id on each of its choices instead. The classes only hold values for Unity serialization and run
 * no behavior themselves.
 */
using UnityEngine;

namespace NucleusCity
{
    [System.Serializable]
    public class Action
    {
        /// <summary>
        /// Each subclass constructor fills this with its own fixed value; for example, WaitAction
        /// always passes ActionType.Wait.
        /// </summary>
        public ActionType ActionType;
        public int id;
        public int orderID;

        public Action(ActionType actionType, int nID, int nOrderID)
        {
            ActionType = actionType;
            id = nID;
            orderID = nOrderID;
        }

    }

    [System.Serializable]
    public class AnimAction : Action
    {
        public int animator; // Index of child animator
        public string anim; // Key of animation
        public int outcomeID;

        /// <summary>
        /// The subclass constructors take only the id and order. Fields such as animator and anim
        /// stay at their defaults (0 and null) until they are assigned after construction.
        /// </summary>
        public AnimAction(int nID, int nOrderID) : base(ActionType.Anim, nID, nOrderID){}
    }

    [System.Serializable]
    public class AudAction : Action
    {
        public bool onOff; // True = play, false = stop
        public int outcomeID;

        public AudAction(int nID, int nOrderID) : base(ActionType.Audio, nID, nOrderID){}
    }

    [System.Serializable]
    public partial class SetInterVar : Action
    {
        public string interVar; // Key of interactable variable
        public bool onOff; // True = on, false = off
        public int outcomeID;

        public SetInterVar(int nID, int nOrderID) : base(ActionType.SetInterVar, nID, nOrderID){}
    }

    [System.Serializable]
    public partial class SwitchInterVar : Action
    {
        public string interVar; // Key of interactable variable
        /// <summary>
        /// One branch target per boolean result, in place of the single outcomeID used by the
        /// set-style actions.
        /// </summary>
        public int trueOutcomeID;
        public int falseOutcomeID;

        public SwitchInterVar(int nID, int nOrderID) : base(ActionType.SwitchInterVar, nID, nOrderID) {}
    }

    [System.Serializable]
    public partial class SetSwitch : Action
    {
        public string whichSwitch; // Key of Switch
        public bool onOff; // True = on, false = off
        public int outcomeID;

        public SetSwitch(int nID, int nOrderID) : base(ActionType.SetSwitch, nID, nOrderID){}
    }

    [System.Serializable]
    public partial class SwitchSwitch : Action
    {
        public string whichSwitch; // Key of Switch
        public int trueOutcomeID;
        public int falseOutcomeID;

        public SwitchSwitch(int nID, int nOrderID) : base(ActionType.SwitchSwitch, nID, nOrderID){}
    }

    [System.Serializable]
    public class DialogueAction : Action
    {
        /// <summary>
        /// Initialised at declaration, so a newly constructed action starts with an empty list
        /// rather than null.
        /// </summary>
        public System.Collections.Generic.List<Dialogue> dialogues = new System.Collections.Generic.List<Dialogue>();
        public int outcomeID;

        public DialogueAction (int nID, int nOrderID) : base(ActionType.Dialogue, nID, nOrderID){}
    }

    [System.Serializable]
    public class Dialogue
    {
        public Character character;
        public string text;

        public Dialogue (Character nChar, string nText)
        {
            character = nChar;
            text = nText;
        }
    }

    [System.Serializable]
    public class ChoiceAction : Action
    {
        /// <summary>
        /// Starts empty. Each Choice holds its own outcomeID, so this action has no single outcome
        /// field.
        /// </summary>
        public System.Collections.Generic.List<Choice> choices = new System.Collections.Generic.List<Choice>();

        public ChoiceAction (int nID, int nOrderID) : base(ActionType.Choice, nID, nOrderID){}
    }

    [System.Serializable]
    public class Choice
    {
        public int id;
        public string text;
        public int outcomeID;

        /// <summary>
        /// Only the id is set here; text stays null and outcomeID stays 0 until they are assigned.
        /// </summary>
        public Choice (int nID)
        {
            id = nID;
        }
    }

    [System.Serializable]
    public class WaitAction : Action
    {
        public float waitTime;
        public int outcomeID;

        public WaitAction (int nID, int nOrderID) : base(ActionType.Wait, nID, nOrderID) {}
    }

    [System.Serializable]
    public class EndAction : Action
    {
        public bool setInteraction; // Whether to set the interaction to something else or not
        /// <summary>
        /// Pairs with setInteraction above; the flag and this id are stored independently.
        /// </summary>
        public int newInteraction; // ID of the interactable to set
        public bool destroyInteractable; // Whether to destroy the interactable after interaction ends or not

        public EndAction (int nID, int nOrderID) : base(ActionType.End, nID, nOrderID) {}
    }
}
