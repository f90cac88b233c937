/*
 * Sets its own game object active on start; per-frame update does nothing.
 */
using UnityEngine;

public class FinalAudio : MonoBehaviour {

	private void Start() {
		gameObject.SetActive(true);
	}

	private void Update() {

	}
}
