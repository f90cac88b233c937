using UnityEngine;

public class Steps : MonoBehaviour {

	private int _startFootstepTime = 2; // Frames to wait before footsteps can sound

	// Use this for initialization
	private void Start () {

	}
	
	// Update is called once per frame
	private void Update () {		
	}

	// Step!
	private void StepSound()
	{
		// Skips footsteps until Time.time passes two frame durations, e.g. 0.04 s at a 0.02 s
		// delta.
		if (Time.time > this._startFootstepTime * Time.deltaTime) {
			GameManager.instance.audio.PlayOneShot(GameManager.instance.footSteps);
		}
	}
}
