using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace NucleusCity
{
    public class DialogueUI : MonoBehaviour
    {
        [System.NonSerialized] public InputManager input;
        [System.NonSerialized] public CharacterManager charMan;
        [System.NonSerialized] public int selectedChoice;
        [System.NonSerialized] public bool choiceIsOn;

        [SerializeField] private TextMeshProUGUI lines;
        [SerializeField] private Button continueButton;
        [SerializeField] private TextMeshProUGUI continueText;
        [SerializeField] private List<Button> choiceButtons = new List<Button>();
        [SerializeField] private List<TextMeshProUGUI> choiceTexts = new List<TextMeshProUGUI>();
        private List<Choice> choices = new List<Choice>();

        private void Update()
        {
            if (choiceIsOn)
            {
                // Arrow navigation is clamped to 0..choices.Count-1, and only while a choice is
                // open.
                if (input.downPress && selectedChoice < choices.Count - 1)
                {
                    SelectChoice(selectedChoice + 1);
                }
                else if (input.upPress && selectedChoice > 0)
                {
                    SelectChoice(selectedChoice - 1);
                }
            }
        }

        public void NewDialogue(Dialogue dialogue)
        {
            // Appends rather than replaces, so the log keeps growing until ClearDialogue.
            lines.text += charMan.GetName(dialogue.character) + ": " + dialogue.text + "\n";
        }

        public void NewContinue(Interactable inter, bool end)
        {
            continueText.text = end ? "End" : "Continue";
            // Clearing first stops a reused button from also calling an earlier interactable's
            // MoveAlong.
            continueButton.onClick.RemoveAllListeners();
            continueButton.onClick.AddListener(inter.MoveAlong);
            continueButton.gameObject.SetActive(true);
        }

        public void DestroyContinue()
        {
            continueButton.gameObject.SetActive(false);
        }

        public void NewChoice(Interactable inter, ChoiceAction choiceAct)
        {
            DestroyContinue();
            choices = choiceAct.choices;
            for (int i = 0; i < choiceButtons.Count; i++)
            {
                // Per-iteration copy for the closure. Capturing i would give every button the
                // final loop value.
                int choice = i;
                choiceButtons[i].onClick.RemoveAllListeners();
                choiceButtons[i].onClick.AddListener(() =>
                {
                    SelectChoice(choice);
                    inter.ClickChoice();
                });
                // Buttons past the number of choices are hidden. Choices past the button count get
                // no button.
                choiceButtons[i].gameObject.SetActive(i < choices.Count);
            }
            SelectChoice(0);
        }

        private void SelectChoice(int choice)
        {
            selectedChoice = choice;
            // choiceTexts needs at least choices.Count entries. With two choices and 1 selected:
            // "1. Yes", "> 2. No".
            for (int i = 0; i < choices.Count; i++)
            {
                choiceTexts[i].text = (i == choice ? "> " : "") + (i + 1) + ". " + choices[i].text;
            }
        }

        public void ClearChoice(string text)
        {
            foreach (Button button in choiceButtons)
            {
                button.gameObject.SetActive(false);
            }
            // The picked choice's text is echoed into the dialogue log.
            lines.text += text + "\n";
        }

        public void ClearDialogue()
        {
            lines.text = "";
            DestroyContinue();
        }
    }
}
