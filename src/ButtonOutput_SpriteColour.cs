/*
 * One colour swatch button. ButtonOutput_SpriteColourType calls SetType to say which sprite type
 * it edits and which example sprite to refresh; a press then stores colourIndex as the preference
 * for that type and refreshes the example, or tints the main camera background when there is no
 * example.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonOutput_SpriteColour : ButtonOutput
{
    [Header("Button Extension Settings")] [SerializeField]
    private Image colourSprite;

    /// <summary>
    /// Indexes the current palette; the inspector limits it to 0 through 15.
    /// </summary>
    [Range(0, 15)] public int colourIndex;


    private Camera mainCam;

    private ColouredSpriteType typeToSet;
    private SetSpriteColourByIndex exampleSprite;

    private void Awake()
    {
        mainCam = Camera.main;
    }

    public override void OnButtonPressed()
    {
        ColourManager.instance.ChangeColourPref(typeToSet, colourIndex);
        Color changedColour = ColourManager.GetColourFromCurrentPalette(colourIndex);
        if (exampleSprite != null)
        {
            exampleSprite.ForceColourUpdate();
        }
        else
        {
            mainCam.backgroundColor = changedColour;
        }
    }

    public void SetType(ColouredSpriteType type, SetSpriteColourByIndex example)
    {
        typeToSet = type;
        exampleSprite = example;
    }

    public void InitialiseButton()
    {
        colourSprite.color = ColourManager.GetColourFromCurrentPalette(colourIndex);
    }
}
