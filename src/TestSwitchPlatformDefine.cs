/*
 * Logs "Not Switch" once when it starts.
 */
using UnityEngine;

public class TestSwitchPlatformDefine : MonoBehaviour {
	
	void Start () {
		Debug.Log ("Not Switch");
	}
	
}
