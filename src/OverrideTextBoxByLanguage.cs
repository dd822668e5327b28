/*
 * Adjusts a Text's layout (line spacing, vertical position, best fit and font size) for Chinese,
 * Japanese and Russian. Awake stores the inspector layout as defaults. UpdateTextBox runs on
 * enable, on App.OnLanguageChanged while enabled, or once in Awake when updateOnEnable is off. It
 * switches on the I2 language code and applies that language's config or restores the defaults.
 * currentlyUsingDefaults skips the restore when no override has been applied.
 */
using UnityEngine;
using UnityEngine.UI;

public class OverrideTextBoxByLanguage : MonoBehaviour {
	
	#region Variables
	///////////////////
	// Serializable
	//////
	
	//Base
	[SerializeField] private Text cText;
	[SerializeField] private RectTransform cRectTransform;
	/// <summary>
	/// When false the box is not refreshed on enable, but language change events still update it
	/// while it is enabled.
	/// </summary>
	[SerializeField] private bool updateOnEnable = true;

	//Defaults
	private float lineSpacingDefault;
	/// <summary>
	/// This is the anchored Y of the rect, restored as the top margin.
	/// </summary>
	private float topMarginDefault;
	private bool bestFitDefault;
	private int bestFitMinDefault;
	private int bestFitMaxDefault;
	private int fontSizeDefault;

	//Per Language
	[SerializeField] private LanguageBasedTextOverrideConfig overrideConfigChinese;
	[SerializeField] private LanguageBasedTextOverrideConfig overrideConfigJapanese;
	[SerializeField] private LanguageBasedTextOverrideConfig overrideConfigRussian;

	//Optimisation
	private bool currentlyUsingDefaults = true;

	#endregion

	#region Class Functions

	/// <summary>
	/// Defaults must be stored before any override is applied; once an override runs, these fields
	/// are the only record of the original layout.
	/// </summary>
	private void Awake() {
		
		//store the default points. if first awake event is from another language, indicates that overrideConfig doesn't differ.
		GetDefaults();

		//if not refreshing on enable, set now
		if (!updateOnEnable)
			UpdateTextBox();
	}

	private void GetDefaults() {
		
		lineSpacingDefault = cText.lineSpacing;
		topMarginDefault = cRectTransform.anchoredPosition.y;
		bestFitDefault = cText.resizeTextForBestFit;
		bestFitMinDefault = cText.resizeTextMinSize;
		bestFitMaxDefault = cText.resizeTextMaxSize;
		fontSizeDefault = cText.fontSize;
	}

	/// <summary>
	/// Handles updating tect boxes in edge cases where the localization doesnt kick-in correctly
	/// </summary>
	private void OnEnable () {

		// The subscription lasts only while enabled and is removed in OnDisable.
		App.OnLanguageChanged += UpdateTextBox;

		if (updateOnEnable)
			UpdateTextBox();
	}

	private void OnDisable () {

		App.OnLanguageChanged -= UpdateTextBox;
	}

	#region Updates

	private void UpdateTextBox () {
		
		// Codes must match exactly; for example "zh-TW" or "en" falls to defaults.
		switch (I2.Loc.LocalizationManager.CurrentLanguageCode) {
			case "zh-CN":
				SetChinese();
				break;
			case "ja":
				SetJapanese();
				break;
			case "ru":
				SetRussian();
				break;
			default:
				SetDefaults();
				break;
		}
	}

	///////////////////
	// Default
	//////
	private void SetDefaults() {

		//if we're already using defaults, don't waste time resetting sizing and positioning.
		//this code is here to prevent issues with unity's editor triggering Enable more than awake
		if(currentlyUsingDefaults) {
			// The flag starts true, so a default-language start never touches the layout.
			return;
		}

		//change default flag
		currentlyUsingDefaults = true;

		//reset values
		cText.lineSpacing = lineSpacingDefault;
		cRectTransform.anchoredPosition = new Vector2(cRectTransform.anchoredPosition.x, topMarginDefault);
		cText.resizeTextForBestFit = bestFitDefault;
		cText.resizeTextMinSize = bestFitMinDefault;
		cText.resizeTextMaxSize = bestFitMaxDefault;
		cText.fontSize = fontSizeDefault;
	}

	///////////////////
	// Languages
	//////
	private void SetRussian () {

		// An unassigned config means this language uses no override.
		if (overrideConfigRussian == null) {
			SetDefaults();
			return;
		}
		
		// The flag is cleared before applying, so a later switch to a default language restores
		// the stored values.
		currentlyUsingDefaults = false;
		SetValues(overrideConfigRussian);
	}

	private void SetChinese () {

		if (overrideConfigChinese == null) {
			SetDefaults();
			return;
		}
		
		currentlyUsingDefaults = false;
		SetValues(overrideConfigChinese);
	}

	private void SetJapanese () {

		if (overrideConfigJapanese == null) {
			SetDefaults();
			return;
		}
		
		currentlyUsingDefaults = false;
		SetValues(overrideConfigJapanese);
	}

	///////////////////
	// Configs
	//////

	private void SetValues(LanguageBasedTextOverrideConfig config) {

		// Each value is gated by its own flag; values not set keep whatever the text currently
		// has, which is not always the default.
		if (config.setLineSpacing)
			cText.lineSpacing = config.lineSpacing;

		if (config.setTopMargin)
			cRectTransform.anchoredPosition = new Vector2(cRectTransform.anchoredPosition.x, config.topMargin);

		//bestfit
		if (config.setBestFit) {
			// Best fit is always switched on here, with the config's size range.
			cText.resizeTextForBestFit = true;
			cText.resizeTextMinSize = config.bestFitMin;
			cText.resizeTextMaxSize = config.bestFitMax;
		}

		//base font
		if (config.setBaseFontSize)
			cText.fontSize = config.baseFontsize;
	}
	#endregion
	#endregion
}
