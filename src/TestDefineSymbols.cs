/*
 * Destroys its own GameObject as soon as it starts.
 */
using UnityEngine;

public class TestDefineSymbols : MonoBehaviour {
	
	void Start () {
		Destroy ( this.gameObject );
	}
	
}
