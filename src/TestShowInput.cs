/*
 * Assigns itself as instance in Awake and exposes a Text field.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestShowInput : MonoBehaviour {
	
	public static TestShowInput instance;
	public Text testText;
	
	void Awake () {
		instance = this;
	}
	
}
