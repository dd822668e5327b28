/*
 * Displays a character's speech line with a typewriter effect. A line comes in raw or as a
 * DialogueLine whose token is translated, plays an emotion animation and is then revealed one
 * character per typewriterDelay in Update. When typing ends the line either stays until
 * HideDialogue is called or lingers for lingerTime and hides itself; SkipText jumps straight to
 * that lingering phase. The state field drives Update, which does nothing while Hidden.
 */
using System;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Serializable so lines can be filled in the inspector; DisplayDialogueAsClass reads only
/// localisedToken and dialogueEmotion, and the constructor does not set the token.
/// </summary>
[Serializable]
public class DialogueLine
{
    public string localisedToken;
    public string dialogueText;
    public Emotion dialogueEmotion;
    public bool localise = true;

    public DialogueLine(string text, Emotion emotion)
    {
        dialogueText = text;
        dialogueEmotion = emotion;
    }
}

public class DialogueManager : MonoBehaviour
{
    public static DialogueManager instance;

    enum DialogueState
    {
        Hidden,
        Typing,
        DisplayingForever,
        DisplayingForTime
    }

    [Header("Punctuations (OBSOLETE)")] [SerializeField]
    private string[] punctuationGood;

    [SerializeField] private string[] punctuationBad;
    [SerializeField] private string[] punctuationGreeting;


    private DialogueState state;
    private string currentText;
    [SerializeField] private float typewriterDelay = 0.04f;
    [SerializeField] private AudioClip typewriterSound;

    private int typingIndex;
    private int typingMaxChars;
    private float timeToDisplayNextChar;
    private bool hideAfterDelay;
    [SerializeField] private float lingerTime = 3.0f;
    private float timeToHide;

    [Header("Components")] [SerializeField]
    private Image cImage;

    [SerializeField] private Animator cAnimator;
    [SerializeField] private Text cText;
    [SerializeField] private Image textBackground;
    [SerializeField] private Image textBorder;

    [Header("DEBUG")] [SerializeField] private bool testTextStrings;


    private void Awake()
    {
        instance = this;
        ChangeState(DialogueState.Hidden);
        cImage.enabled = false;
        textBackground.enabled = false;

        if (textBorder != null)
        {
            textBorder.enabled = false;
        }

        cText.text = "";
    }

    private void ChangeState(DialogueState newState)
    {
        if (newState != state)
        {
            state = newState;
        }
    }

    public void DisplayDialogueRaw(string dialogueText, Emotion dialogueEmotion, bool _hideAfterDelay)
    {
        DisplayDialogue(dialogueText, dialogueEmotion, _hideAfterDelay);
    }

    public void DisplayDialogueAsClass(DialogueLine dialogue, bool displayThenHide)
    {
        // A missing or empty translation logs an error and shows nothing, leaving any current line
        // as it is.
        string translation = LocalizationManager.GetTranslation(dialogue.localisedToken);
        if (string.IsNullOrEmpty(translation))
        {
            Debug.LogError("Empty string");
            return;
        }

        DisplayDialogue(translation, dialogue.dialogueEmotion, displayThenHide);
    }


    private void DisplayDialogue(string dialogueText, Emotion dialogueEmotion, bool _hideAfterDelay)
    {
        cImage.enabled = true;
        textBackground.enabled = true;

        if (textBorder != null)
        {
            textBorder.enabled = true;
        }

        cAnimator.ResetTrigger("EndSpeechAnim");

        currentText = dialogueText;
        if (currentText == null)
        {
            Debug.LogWarning(dialogueText + " string is empty.");
            return;
        }

        // Only these three emotions start an animation; any other value leaves the animator in
        // whatever state it is in.
        if (dialogueEmotion == Emotion.Surprised)
        {
            cAnimator.Play("Surprise");
        }
        else if (dialogueEmotion == Emotion.Sad)
        {
            cAnimator.Play("Sad");
        }
        else if (dialogueEmotion == Emotion.Angry)
        {
            cAnimator.Play("Angry");
        }

        typingIndex = 0;
        typingMaxChars = currentText.Length;
        cText.text = "";
        // Setting the next-character time to now makes the first reveal happen on the next Update.
        timeToDisplayNextChar = Time.time;
        hideAfterDelay = _hideAfterDelay;
        ChangeState(DialogueState.Typing);
    }

    private void FinishedTyping()
    {
        cAnimator.SetTrigger("EndSpeechAnim");

        // With hideAfterDelay the line lingers and Update hides it; otherwise DisplayingForever is
        // left only through HideDialogue or SkipText.
        if (hideAfterDelay)
        {
            SetTimeToHide();
        }
        else
        {
            ChangeState(DialogueState.DisplayingForever);
        }
    }

    private void DisplayCharacter()
    {
        // The untyped remainder is still written, inside a color tag, so the whole string stays in
        // the text while the typed prefix grows.
        cText.text = currentText.Substring(0, typingIndex) + "<color=#0000>" + currentText.Substring(typingIndex) +
                     "</color>";

        if (!testTextStrings)
        {
            AudioPlayer.PlaySoundEffectSpeech(typewriterSound);
        }

        timeToDisplayNextChar = Time.time + typewriterDelay;
        typingIndex++;
    }

    private void Update()
    {
        // Display text character by character
        if (state == DialogueState.Hidden)
        {
            return;
        }

        if (state == DialogueState.Typing && Time.time >= timeToDisplayNextChar)
        {
            // The check is <=, so a line of n characters takes n + 1 reveals: for 'Hi' the
            // prefixes are '', 'H' and 'Hi', each with a typewriter sound, and the fourth tick
            // calls FinishedTyping.
            if (typingIndex <= typingMaxChars)
            {
                DisplayCharacter();
            }
            else
            {
                FinishedTyping();
            }
        }
        else if (state == DialogueState.DisplayingForTime)
        {
            if (Time.time >= timeToHide)
            {
                HideDialogue();
                return;
            }
        }
    }

    public void SkipText()
    {
        if (state == DialogueState.Typing)
        {
            cText.text = currentText;
        }

        // Forcing hideAfterDelay means a skipped line always lingers for lingerTime and then
        // hides, even one shown to stay.
        hideAfterDelay = true;
        FinishedTyping();
    }

    private void SetTimeToHide()
    {
        timeToHide = Time.time + lingerTime;
        ChangeState(DialogueState.DisplayingForTime);
    }

    public void HideDialogue()
    {
        cText.text = "";
        cImage.enabled = false;
        textBackground.enabled = false;

        if (textBorder != null)
        {
            textBorder.enabled = false;
        }

        ChangeState(DialogueState.Hidden);
    }
}
