/*
 * The face a dialogue line is shown with. DialogueManager plays a matching animator state for
 * Surprised, Sad and Angry; Neutral, the default, plays none.
 */
public enum Emotion
{
    Neutral,
    Surprised,
    Sad,
    Angry
}
