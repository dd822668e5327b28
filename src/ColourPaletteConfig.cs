/*
 * Named colour palette asset that holds a list of colours and reorderable presets;
 * GetColourFromList returns one colour by index.
 */
using SubjectNerd.Utilities;
using UnityEngine;

[CreateAssetMenu(fileName = "ColourPaletteConfig", menuName = "SwitchNShoot/ColourPaletteConfig")]
public class ColourPaletteConfig : ScriptableObject
{
    public string paletteName = "Palette";
    // Colours
    public Color[] colourList = new Color[9];
    [Reorderable]
    public ColourPreset[] presets;

    public Color GetColourFromList(int i)
    {
        // An index at or past the end, such as 9 with the default nine colours, logs an error and
        // returns magenta.
        if (i < colourList.Length)
        {
            return colourList[i];
        }
        else
        {
            Debug.LogError("Requested a colour index (" + i + ") that was greater than the number of colours in the list for this palette (" + colourList.Length + ").");
            return Color.magenta;
        }
    }
}
