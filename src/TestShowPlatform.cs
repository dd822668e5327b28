/*
 * Destroys its own GameObject in Start.
 */
using UnityEngine;

public class TestShowPlatform : MonoBehaviour {
	
	void Start () {
		Destroy ( this.gameObject );
	}
	
}
