/*
 * At Awake, fills the text with one stat per line from Stats.instance, with blank lines between
 * the groups, then removes itself so the text stays fixed.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Handles statistics (such as gameplay) on the calibration scene.
/// This should be disabled when not needed.
/// </summary>
public class StatsPopup : MonoBehaviour {
	
	[SerializeField] private Text textComponent;

	#region Class Functions

	// Use this for initialization
	private void Awake () {

		//fetch stats container.
		Stats stats = Stats.instance;
		if (stats == null) {
			// Without Stats the text keeps its template contents and this component stays.
			Debug.LogError(gameObject.name + " was unable to find Stats_Rb component.");
			return;
		}

		//newline
		string newLine = "\n";

		// For example, 200 bullets with 50 missed gives 150 * 100 / 200 = 75. Zero bullets gives 0
		// / 0 in float, which is NaN and not an exception.
		float accuracy = (stats.statBullets - stats.statBulletsMissed) * 100f / stats.statBullets;
		// Keeps the value between 0 and 100, for example when misses exceed bullets.
		accuracy = Mathf.Clamp(accuracy, 0, 100);
		accuracy = Mathf.Round(accuracy);

		// NaN passes through Clamp and Round, so it is replaced here and shows as 0%.
		if (float.IsNaN(accuracy))
			accuracy = 0f;

		//entire string
		string displayStats = stats.statKills + newLine +
							  stats.statMisses + newLine +
							  stats.statSwitches + newLine +
							  accuracy + "%" + newLine +
							  stats.statDeaths + newLine + newLine +
							  stats.statPowerups + newLine +
							  stats.statPowerupsMissed + newLine +
							  stats.statShields + newLine +
							  stats.statShieldsMissed + newLine + newLine +
							  stats.statHyperdrives + newLine +
							  stats.statSector + newLine +
							  stats.statBosses;

		//update text body
		textComponent.text = displayStats;

		// Only this component is removed; the text it wrote remains.
		Destroy(this);  //this behaviour is part of the prefab template. destroy to clean up.
	}
	#endregion
}
