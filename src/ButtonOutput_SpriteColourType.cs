/*
 * Chooses which sprite type the linked colour buttons edit: a press passes setSpriteTypeInChildren
 * and the example's SetSpriteColourByIndex to every button in setColourButtons, then shows the
 * example object. With no example object the buttons receive null and fall back to tinting the
 * camera background.
 */
using UnityEngine;

public class ButtonOutput_SpriteColourType : ButtonOutput
{
    [Header("Button Extension Settings")] [SerializeField]
    private GameObject exampleSpriteObject;

    [SerializeField] private ColouredSpriteType setSpriteTypeInChildren;
    [SerializeField] private ButtonOutput_SpriteColour[] setColourButtons;

    private SetSpriteColourByIndex exampleSpriteObjectSetColour;

    private void Awake()
    {
        if (exampleSpriteObject != null)
        {
            exampleSpriteObjectSetColour = exampleSpriteObject.GetComponent<SetSpriteColourByIndex>();
        }
    }

    public override void OnButtonPressed()
    {
        for (int i = 0; i < setColourButtons.Length; i++)
        {
            setColourButtons[i].SetType(setSpriteTypeInChildren, exampleSpriteObjectSetColour);
        }

        if (exampleSpriteObject != null) { exampleSpriteObject.SetActive(true); }
    }
}
