/*
 * Plays a screen wipe animation, loads a scene after a fixed delay, and clears the wipe when a
 * scene finishes loading. The sceneLoaded handler is added in OnEnable and removed in OnDisable,
 * so the wipe is cleared only while this object is active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScreenWipe : MonoBehaviour
{
	public static ScreenWipe instance;

	[SerializeField] private Animator cAnimator;
	[SerializeField] private float delayBeforeLoad = 0.5f;

	string animatorBool = "displayScreenWipe";

	[SerializeField] bool isTitleScreen;

	private void Awake()
	{
		instance = this;

		// On the title screen the object deactivates itself when the app flag says not to show the
		// wipe.
		if (isTitleScreen && !App.instance.showTitleScreenWipe)
		{
			gameObject.SetActive(false);
		}
	}

	private void OnEnable()
	{
		SceneManager.sceneLoaded += OnLevelFinishedLoading;
	}

	private void OnDisable()
	{
		SceneManager.sceneLoaded -= OnLevelFinishedLoading;
	}

	public void HideScreenWipe()
	{
		cAnimator.SetBool (animatorBool, false);
	}

	public void StartScreenWipeThenLoadLevel(string loadLevelWhenDone)
	{
		cAnimator.SetBool (animatorBool, true);
		StartCoroutine (DelayBeforeLevelLoad(loadLevelWhenDone));
	}
	
	IEnumerator DelayBeforeLevelLoad(string levelName)
	{
		yield return new WaitForSeconds(delayBeforeLoad);
		SceneManager.LoadScene (levelName);
	}

	void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
	{		
		HideScreenWipe();
	}

}
