using UnityEngine;

/// <summary>
/// Copy and rename this class, fill in the required sections.
/// Use this to script other/new functionality for buttons.
/// </summary>
public class ButtonOutput_TEMPLATE : ButtonOutput
{
    [Header("Button Extension Settings")] [SerializeField]
    private bool TEMPLATEBOOL;

    public override void OnButtonPressed()
    {
    }
}
