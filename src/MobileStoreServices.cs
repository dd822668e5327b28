/*
 * Holds the social service calls for the mobile store. Most methods only log or do nothing. The
 * disconnect and connection-failure handlers tell App the player is signed out, and SignOut stores
 * 0 under SocialAutoSignIn. Only StartManually assigns instance, so that call must come before
 * anything else uses it.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class MobileStoreServices : MonoBehaviour {
	
	public static MobileStoreServices instance;
	
	public void StartManually () {
		instance = this;
		Debug.Log ("MobileStoreServices started manually");
	}
	
	void OnDestroy () {
	
	}
	
	void OnPlayerDisconnected() {
		Debug.Log ("[SNS] << DISCONNECTED >>");
		App.instance.SocialSignedIn(false);
	}
	
	void ActionConnectionResultReceived() {
		Debug.Log ("[SNS] << FAILED TO CONNECT >> Result code: ");
		
		App.instance.SocialSignedIn(false);
	}
	
	public void SignIn () {
		
		Debug.Log ("[SNS] Not signing in.");
		
	}
	
	public void SignOut () {
		Debug.Log ("[SNS] Signing out...");
		// Save writes the change to disk now rather than waiting until quit.
		PlayerPrefs.SetInt("SocialAutoSignIn", 0);
		PlayerPrefs.Save();
	}
	
	public void ToggleSignedIn () {
		
	}
	
	public void ShowLeaderboard ( string leaderboardName ) {
		
	}
	
	public void ShowLeaderboards () {
		
	}
	
	public void PostToLeaderboard ( int score, string leaderboardName ) {
		Debug.Log ("[SNS] Attempting to post to leaderboard: " + leaderboardName + ", score = " + score);
	}
	
	/// <summary>
	/// The obscured score is turned into text only for the log line.
	/// </summary>
	public void PostToLeaderboardObscured ( ObscuredInt score, string leaderboardName ) {
		Debug.Log ("[SNS] Attempting to post to leaderboard: " + leaderboardName + ", obscured score = " + score);
	}
	
	public void ShowAchievements() {
	
	}
	
	public void UnlockAchievement(string achievementName) {
		Debug.Log ("[SNS] Attempting to unlock achievement: " + achievementName);
	}
	
	public void IncrementAchievement(string achievementName, int value) {
		Debug.Log ("[SNS] Attempting to increment achievement: " + achievementName + ", value = " + value);
		
	}
	
	void OnAchievementUpdated () {
		
		
	}
	
	void OnScoreSubmited () {
		Debug.Log ("[SNS] Score Submit Fail:  ");
	}
	
}
