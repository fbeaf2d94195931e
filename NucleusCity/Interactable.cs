/*
 * Runs scripted conversations. interactions maps keys to Interaction graphs whose Actions name the
 * next action by outcomeID, and Activate walks that graph one step per call. Dialogue lines,
 * choices and Wait pauses stop the walk until the player moves on, picks a choice (by number key
 * in Update or through ClickChoice) or the timer fires. Effect actions such as animations, audio
 * and switch or variable writes run and chain straight on. Global switches can redirect which
 * interaction starts next, and an End action restores player control, fires endEvent and may pick
 * a new interaction or disable the object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace NucleusCity
{
    [System.Serializable]
    public class Interactable : Activator, ISerializationCallbackReceiver
    {
        /// <summary>
        /// interKeys and interValues are the serialized form of interactions: parallel lists filled
        /// by OnBeforeSerialize and paired back by index in OnAfterDeserialize.
        /// </summary>
        public List<int> interKeys = new List<int>();    
        [SerializeReference] public List<Interaction> interValues = new List<Interaction>();    
        [SerializeReference] public Dictionary<int, Interaction> interactions = new Dictionary<int, Interaction>();

        /// <summary>
        /// Same parallel-list form for interVars, the per-interactable booleans that SetInterVar
        /// actions write and SwitchInterVar actions read by name.
        /// </summary>
        public List<string> interVarKeys = new List<string>();    
        public List<bool> interVarValues = new List<bool>();    
        [SerializeReference] public Dictionary<string, bool> interVars = new Dictionary<string, bool>();   
        
        /// <summary>
        /// Checked when each interaction starts; LevelDataManager saves and restores this same
        /// list, so fulfilled flags carry across scene visits.
        /// </summary>
        public List<InterSwitcher> interSwitches = new List<InterSwitcher>();

        public List<Animationer> anims = new List<Animationer>();
        public bool hasAnim;
        public int howManyAnims;

        public bool hasAudio;
        public Audioer audioer;
        
        /// <summary>
        /// Key into interactions for the conversation that the next fresh Activate starts;
        /// switchers, End actions and restored level data can change it.
        /// </summary>
        public int currentInteraction;
        private UI ui;
        private DialogueUI diaUI;
        /// <summary>
        /// Each jump sets currentActionID first and then reloads currentAction from it, so the two
        /// stay paired until an End action clears currentAction.
        /// </summary>
        private Action currentAction;
        private int currentActionID;
        /// <summary>
        /// Index of the next line to show within a multi-line DialogueAction; reset to 0 after the
        /// action's last line is shown.
        /// </summary>
        private int currentDiaID;
        private bool inInteraction;
        /// <summary>
        /// While choiceIsOn or pause is set, Activate does not run the current action; an open
        /// choice instead commits the selected answer.
        /// </summary>
        private bool choiceIsOn;
        private bool pause;

        private ActionType prevConqAct;
        
        /// <summary>
        /// Invoked at the end of every interaction, after the dialogue UI is stopped and before the
        /// player can move again; IntroHack listens to it.
        /// </summary>
        public UnityEvent endEvent;

        /// <summary>
        /// Caches ui and diaUI from the manager; every later step uses these, so manager.ui and its
        /// diaUI must exist by the time StartUp runs.
        /// </summary>
        protected override void StartUp()
        {
            base.StartUp();
            ui = manager.ui;
            diaUI = ui.diaUI;
            currentActionID = 0;
            inInteraction = false;
            prevConqAct = ActionType.Dialogue;
        }

        /// <summary>
        /// Keyboard path for choices: while a choice is open, number key n picks choices[n − 1], so
        /// pressing 2 selects choices[1]. Numbers above the choice count, including the 99 set when
        /// the choice opens, are ignored.
        /// </summary>
        protected override void Update()
        {
            base.Update();
            if (choiceIsOn && input.number != 0)
            {
                ChoiceAction choiceAct = (ChoiceAction)currentAction;
                if (choiceAct.choices.Count >= input.number)
                {
                    ProcessChoice(choiceAct, input.number - 1);
                }
            }
        }

        /// <summary>
        /// Lets other components, such as InteractableActivator, trigger the protected Activate.
        /// </summary>
        public void PublicActivate()
        {
            Activate();
        }

        /// <summary>
        /// Polled by InteractableActivator every frame to detect when an interaction ends.
        /// </summary>
        public bool PublicInInteraction()
        {
            return inInteraction;
        }
        
        /// <summary>
        /// Each call either starts an interaction at action 0 or advances the running one, then
        /// runs currentAction by type. Dialogue, Choice, Wait and End stop the walk; the effect
        /// types apply their change, jump to their outcome and, unless the next action is Dialogue
        /// or End, call Activate again, so a chain of effects runs inside one call.
        /// </summary>
        protected override void Activate()
        {
            // The start-up block runs only while no interaction is active, so calls made during a
            // conversation advance it rather than restart it.
            if (!inInteraction)
            {
                // Each switcher fires at most once, guarded by fulfilled; if several are on in the
                // same pass, the last one in the list decides currentInteraction.
                foreach (InterSwitcher sw in interSwitches)
                {
                    if (manager.globalSwitches.switches[sw.whichSwitch] && sw.fulfilled == false)
                    {
                        currentInteraction = sw.whichInteraction;
                        sw.fulfilled = true;
                    }
                }
                
                // Set here and cleared only when an End action runs.
                holdOn = true;
                if (!manager.levelManager.noPlayer)
                {
                    manager.player.CanMoveSwitch(false);
                }
                ui.StartDialogue();
                inInteraction = true;
                currentActionID = 0;
                currentDiaID = 0;
                // Every interaction needs an action under key 0, which the Interaction constructor
                // creates; a missing key throws KeyNotFoundException.
                currentAction = interactions[currentInteraction].actions[currentActionID];
            }

            // Skipped whenever the current action has key 0, which includes the first step of
            // every interaction.
            if (currentActionID != 0)
            {
                if (currentAction.ActionType == ActionType.Dialogue || currentAction.ActionType == ActionType.Choice)
                {
                    ui.PressButton(2);
                }
            }

            if (!choiceIsOn && !pause)
            {
                if (currentAction.ActionType == ActionType.Dialogue)
                {
                    ProcessDialogueAction((DialogueAction) currentAction);
                }
                else if (currentAction.ActionType == ActionType.Choice)
                {
                    ProcessChoiceAction((ChoiceAction)currentAction);
                }
                else if (currentAction.ActionType == ActionType.Anim)
                {
                    AnimAction animAct = (AnimAction) currentAction;
                    // animAct.animator is an index into anims, so it must be below anims.Count.
                    anims[animAct.animator].PlayAnim(animAct.anim);

                    // Same tail in every effect branch: jump to outcomeID, then hand a following
                    // Dialogue or End to diaUI.NewContinue (passing true only before End), or run
                    // any other action at once through Activate.
                    currentActionID = animAct.outcomeID;
                    currentAction = interactions[currentInteraction].actions[currentActionID];

                    if (currentAction.ActionType == ActionType.Dialogue)
                    {
                        if (prevConqAct == ActionType.Dialogue)
                        {
                            ui.PressButton(2);
                            diaUI.NewContinue(this, false);
                        }
                        else
                        {
                            ui.PressButton(2);
                            ProcessDialogueAction((DialogueAction)currentAction);
                        }
                    }
                    else if (currentAction.ActionType == ActionType.End)
                    {
                        ui.PressButton(2);
                        diaUI.NewContinue(this, true);
                    }
                    else
                    {
                        // Example: Anim followed by SetSwitch followed by Dialogue runs both
                        // effects within this one call and stops at the NewContinue for the
                        // dialogue.
                        Activate();
                    }
                }
                else if (currentAction.ActionType == ActionType.Audio)
                {
                    AudAction audAct = (AudAction) currentAction;
                    // audioer must be assigned for any Audio action; onOff true plays and false
                    // stops.
                    if (audAct.onOff)
                    {
                        audioer.PlayAudio(false);
                    }
                    else
                    {
                        audioer.StopAudio();
                    }

                    currentActionID = audAct.outcomeID;
                    currentAction = interactions[currentInteraction].actions[currentActionID];
                    
                    if (currentAction.ActionType == ActionType.Dialogue)
                    {
                        if (prevConqAct == ActionType.Dialogue)
                        {
                            ui.PressButton(2);
                            diaUI.NewContinue(this, false);
                        }
                        else
                        {
                            ui.PressButton(2);
                            ProcessDialogueAction((DialogueAction)currentAction);
                        }
                    }
                    else if (currentAction.ActionType == ActionType.End)
                    {
                        ui.PressButton(2);
                        diaUI.NewContinue(this, true);
                    }
                    else
                    {
                        Activate();
                    }
                }
                else if (currentAction.ActionType == ActionType.SetInterVar)
                {
                    SetInterVar setInterAct = (SetInterVar) currentAction;
                    // Assigning through the indexer adds the name if it is missing, so a
                    // SetInterVar action can introduce new variables.
                    interVars[setInterAct.interVar] = setInterAct.onOff;

                    currentActionID = setInterAct.outcomeID;
                    currentAction = interactions[currentInteraction].actions[currentActionID];
                    
                    if (currentAction.ActionType == ActionType.Dialogue)
                    {
                        if (prevConqAct == ActionType.Dialogue)
                        {
                            ui.PressButton(2);
                            diaUI.NewContinue(this, false);
                        }
                        else
                        {
                            ui.PressButton(2);
                            ProcessDialogueAction((DialogueAction)currentAction);
                        }
                    }
                    else if (currentAction.ActionType == ActionType.End)
                    {
                        ui.PressButton(2);
                        diaUI.NewContinue(this, true);
                    }
                    else
                    {
                        Activate();
                    }
                }
                else if (currentAction.ActionType == ActionType.SetSwitch)
                {
                    SetSwitch setSwAct = (SetSwitch) currentAction;
                    // The switch table belongs to the manager and is shared by all interactables,
                    // so this write can change which interaction another interactable's switchers
                    // select.
                    manager.globalSwitches.switches[setSwAct.whichSwitch] = setSwAct.onOff;

                    currentActionID = setSwAct.outcomeID;
                    currentAction = interactions[currentInteraction].actions[currentActionID];
                    
                    if (currentAction.ActionType == ActionType.Dialogue)
                    {
                        if (prevConqAct == ActionType.Dialogue)
                        {
                            ui.PressButton(2);
                            diaUI.NewContinue(this, false);
                        }
                        else
                        {
                            ui.PressButton(2);
                            ProcessDialogueAction((DialogueAction)currentAction);
                        }
                    }
                    else if (currentAction.ActionType == ActionType.End)
                    {
                        ui.PressButton(2);
                        diaUI.NewContinue(this, true);
                    }
                    else
                    {
                        Activate();
                    }
                }
                else if (currentAction.ActionType == ActionType.SwitchInterVar)
                {
                    SwitchInterVar switchInterAct = (SwitchInterVar) currentAction;
                    
                    // Reading through the indexer requires the variable to exist already, from
                    // serialized data or an earlier SetInterVar; otherwise it throws
                    // KeyNotFoundException.
                    if (interVars[switchInterAct.interVar])
                    {
                        currentActionID = switchInterAct.trueOutcomeID;
                    }
                    else
                    {
                        currentActionID = switchInterAct.falseOutcomeID;
                    }

                    currentAction = interactions[currentInteraction].actions[currentActionID];
                    
                    if (currentAction.ActionType == ActionType.Dialogue)
                    {
                        if (prevConqAct == ActionType.Dialogue)
                        {
                            ui.PressButton(2);
                            diaUI.NewContinue(this, false);
                        }
                        else
                        {
                            ui.PressButton(2);
                            ProcessDialogueAction((DialogueAction)currentAction);
                        }
                    }
                    else if (currentAction.ActionType == ActionType.End)
                    {
                        ui.PressButton(2);
                        diaUI.NewContinue(this, true);
                    }
                    else
                    {
                        Activate();
                    }
                }
                else if (currentAction.ActionType == ActionType.SwitchSwitch)
                {
                    SwitchSwitch switchSwAct = (SwitchSwitch) currentAction;
                    
                    if (manager.globalSwitches.switches[switchSwAct.whichSwitch])
                    {
                        currentActionID = switchSwAct.trueOutcomeID;
                    }
                    else
                    {
                        currentActionID = switchSwAct.falseOutcomeID;
                    }

                    currentAction = interactions[currentInteraction].actions[currentActionID];
                    
                    if (currentAction.ActionType == ActionType.Dialogue)
                    {
                        if (prevConqAct == ActionType.Dialogue)
                        {
                            ui.PressButton(2);
                            diaUI.NewContinue(this, false);
                        }
                        else
                        {
                            ui.PressButton(2);
                            ProcessDialogueAction((DialogueAction)currentAction);
                        }
                    }
                    else if (currentAction.ActionType == ActionType.End)
                    {
                        ui.PressButton(2);
                        diaUI.NewContinue(this, true);
                    }
                    else
                    {
                        Activate();
                    }
                }
                else if (currentAction.ActionType == ActionType.Wait)
                {
                    WaitAction waitAct = (WaitAction) currentAction;
                    // pause blocks every Activate until the coroutine ends; the next action is
                    // loaded now but runs only after waitTime seconds.
                    pause = true;
                    currentActionID = waitAct.outcomeID;
                    currentAction = interactions[currentInteraction].actions[currentActionID];
                    StartCoroutine(Wait(waitAct.waitTime));
                }
                else if (currentAction.ActionType == ActionType.End)
                {
                    EndAction endAct = (EndAction) currentAction;

                    // An unknown key only logs and leaves currentInteraction unchanged, so the
                    // same conversation replays next time.
                    if (endAct.setInteraction)
                    {
                        if (interactions.ContainsKey(endAct.newInteraction))
                        {
                            currentInteraction = endAct.newInteraction;
                        }
                        else
                        {
                            Debug.Log("SET INTERACTION USING NONEXISTANT KEY! DUMBASS.");
                        }
                    }
                    
                    // Clearing inInteraction makes the next Activate start afresh at action 0 of
                    // currentInteraction.
                    currentAction = null;
                    inInteraction = false;
                    diaUI.ClearDialogue();
                    ui.StopDialogue();
                    holdOn = false;
                    endEvent.Invoke();
                    if (!manager.levelManager.noPlayer)
                    {
                        manager.player.CanMoveSwitch(true);
                    }
                    // Deactivation comes last, after the endEvent listeners have run and player
                    // movement is restored.
                    if (endAct.destroyInteractable)
                    {
                        gameObject.SetActive(false);
                    }
                }
            }
            else if (choiceIsOn)
            {
                // With a choice open, this call commits diaUI.selectedChoice instead of stepping.
                ProcessChoice((ChoiceAction) currentAction, diaUI.selectedChoice);
            }
        }

        private void ProcessDialogueAction(DialogueAction diaAction)
        {
            diaUI.DestroyContinue();
            diaUI.NewDialogue(diaAction.dialogues[currentDiaID]);
            
            if (diaAction.dialogues.Count > currentDiaID + 1)
            {
                ui.PressButton(2);
                diaUI.NewContinue(this, false);
                currentDiaID++;
            }
            else
            {
                currentDiaID = 0;
                currentActionID = diaAction.outcomeID;
                currentAction = interactions[currentInteraction].actions[currentActionID];
                
                // A following Dialogue or End waits on NewContinue, with true passed only before
                // End; any other action runs immediately.
                if (currentAction.ActionType == ActionType.Dialogue)
                {
                    ui.PressButton(2);
                    diaUI.NewContinue(this, false);
                }
                else if (currentAction.ActionType == ActionType.End)
                {
                    ui.PressButton(2);
                    diaUI.NewContinue(this, true);
                }
                else
                {
                    Activate();
                }
            }
        }

        /// <summary>
        /// Puts the shared InputManager into number mode. Setting number to 99 keeps a number left
        /// from an earlier key press from picking a choice at once, because Update ignores numbers
        /// above the choice count.
        /// </summary>
        private void ProcessChoiceAction(ChoiceAction choiceAct)
        {
            diaUI.NewChoice(this, choiceAct);
            choiceIsOn = true;
            diaUI.choiceIsOn = true;
            input.careAboutNumbers = true;
            input.number = 99;
        }

        /// <summary>
        /// choice is a zero-based index into choiceAct.choices and must be in range. Number mode is
        /// switched off before jumping to the chosen outcome and running it immediately.
        /// </summary>
        private void ProcessChoice(ChoiceAction choiceAct, int choice)
        {
            choiceIsOn = false;
            diaUI.choiceIsOn = false;
            input.careAboutNumbers = false;
            input.number = 99;
            
            diaUI.ClearChoice(choiceAct.choices[choice].text);

            currentActionID = choiceAct.choices[choice].outcomeID;
            currentAction = interactions[currentInteraction].actions[currentActionID];
            
            Activate();
        }

        /// <summary>
        /// Same commit as the choice branch of Activate, for callers outside this class.
        /// </summary>
        public void ClickChoice()
        {
            ProcessChoice((ChoiceAction) currentAction, diaUI.selectedChoice);
        }

        /// <summary>
        /// Public step entry; IntroHack uses it to start the intro conversation without player
        /// input.
        /// </summary>
        public void MoveAlong()
        {
            Activate();
        }

        /// <summary>
        /// Unity's serializer does not store Dictionary fields, so both dictionaries are copied
        /// into parallel key and value lists before saving. The lists are cleared first so entries
        /// are not duplicated on repeated saves.
        /// </summary>
        public void OnBeforeSerialize()
        {
            if (interKeys != null)
            {
                interKeys.Clear();
            }
            else
            {
                interKeys = new List<int>();
            }

            if (interValues != null)
            {
                interValues.Clear();
            }
            else
            {
                interValues = new List<Interaction>();
            }
            
            if (interactions != null)
            {
                foreach (KeyValuePair<int, Interaction> entry in interactions)
                {
                    interKeys.Add(entry.Key);
                    interValues.Add(entry.Value);
                }
            }

            if (interVarKeys != null)
            {
                interVarKeys.Clear();
            }
            else
            {
                interVarKeys = new List<string>();
            }

            if (interVarValues != null)
            {
                interVarValues.Clear();
            }
            else
            {
                interVarValues = new List<bool>();
            }
            
            if (interVars != null)
            {
                foreach (KeyValuePair<string, bool> entry in interVars)
                {
                    interVarKeys.Add(entry.Key);
                    interVarValues.Add(entry.Value);
                }    
            }
            
        }

        /// <summary>
        /// Pairs keys and values by index and stops at the shorter list, so an unmatched trailing
        /// key or value is dropped; Add throws if a key list holds a repeated key.
        /// </summary>
        public void OnAfterDeserialize()
        {
            interactions = new Dictionary<int, Interaction>();
            int i = 0;
            int count = System.Math.Min(interKeys.Count, interValues.Count);
            while (i != count)
            {
                interactions.Add(interKeys[i], interValues[i]);
                i++;
            }

            interVars = new Dictionary<string, bool>();
            i = 0;
            count = System.Math.Min(interVarKeys.Count, interVarValues.Count);
            while (i != count)
            {
                interVars.Add(interVarKeys[i], interVarValues[i]);
                i++;
            }
        }

        /// <summary>
        /// Resumes after a Wait action: clears pause, then handles the next action, already loaded
        /// before the wait, the same way the effect branches do.
        /// </summary>
        private System.Collections.IEnumerator Wait(float seconds)
        {
            yield return new WaitForSeconds(seconds);
            pause = false;
            
            if (currentAction.ActionType == ActionType.Dialogue)
            {
                if (prevConqAct == ActionType.Dialogue)
                {
                    diaUI.NewContinue(this, false);
                }
                else
                {
                    ProcessDialogueAction((DialogueAction) currentAction);
                }
            }
            else if (currentAction.ActionType == ActionType.End)
            {
                diaUI.NewContinue(this, true);
            }
            else
            {
                Activate();
            }
        }
    }
}
