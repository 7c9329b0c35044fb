/*
 * Keeps this object alive across scene loads once it starts.
 */
using UnityEngine;

public class DontDestroyOnUnload : MonoBehaviour {

	void Start () {
		DontDestroyOnLoad(this);
	}

	void Update () {
		
	}
}
