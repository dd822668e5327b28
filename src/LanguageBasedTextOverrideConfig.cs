/*
 * Asset of text layout overrides, each paired with a flag that says whether to apply it: best-fit
 * size range, base font size, line spacing and top margin.
 */
using SubjectNerd.Utilities;
using UnityEngine;
using UnityEngine.UI;

[CreateAssetMenu(fileName = "LanguageBasedTextOverride_", menuName = "SwitchNShoot/Language Based Text Override Config")]
public class LanguageBasedTextOverrideConfig : ScriptableObject
{
    [Header("Best Fit")]
    public bool setBestFit = false;
    public int bestFitMin = 8;
    public int bestFitMax = 16;

    [Header("Font Size")]
    public bool setBaseFontSize = false;
    public int baseFontsize = 8;

    [Header("Line Spacing")]
    public bool setLineSpacing = true;
    public float lineSpacing = 1;

    [Header("Margins")]
    public bool setTopMargin = true;
    public float topMargin = -4f;
}
