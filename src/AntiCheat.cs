/*
 * Records that cheating was detected. Each public Fiddling method logs its cause and sets both
 * obscured flags, and PlayerIsFiddling reports the private flag. The instance is assigned in
 * Awake, so callers must not use it before that has run.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class AntiCheat : MonoBehaviour {

	public static AntiCheat instance;
	[HideInInspector]
	public ObscuredBool playerIsFiddling = false;
	[HideInInspector]
	private ObscuredBool playerIsFiddling_Rb = false;
	
	void Awake () {
		instance = this;
	}
	
	public bool PlayerIsFiddling () {
		return ((bool)playerIsFiddling_Rb);
	}
	
	void DetectedFiddling () {
		Debug.Log ("[SNS] Detected fiddling!! Cheeky button.");
		playerIsFiddling = true;
		playerIsFiddling_Rb = true;
	}
	
	public void FiddlingWithInjection () {
		Debug.Log ("[SNS] Detected fiddling!! (Injection)");
		playerIsFiddling = true;
		playerIsFiddling_Rb = true;
	}

	public void FiddlingWithSpeedHack () {
		Debug.Log ("[SNS] Detected fiddling!! (Speed Hack)");
		playerIsFiddling = true;
		playerIsFiddling_Rb = true;
	}

	public void FiddlingWithObscuredCheating () {
		Debug.Log ("[SNS] Detected fiddling!! (Obscured Cheating)");
		playerIsFiddling = true;
		playerIsFiddling_Rb = true;
	}
}
