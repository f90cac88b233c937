using UnityEngine;

public class QuestionTrigger : MonoBehaviour {

	private bool _canSound = true;
	private void OnTriggerStay2D(Collider2D col)
	{
		// Only enable question trigger if it's the main character and
		// The player hasn't selected answer to this question
		if (col.tag == "Player" && !transform.parent.GetComponent<Question>().alreadySelected)
		{
			transform.parent.GetComponent<Question>().triggerEnabled = true;
			col.GetComponent<MainCharControl>().exclamation.enabled = true;
			// OnTriggerStay2D fires every physics step, so _canSound limits the sound to once per
			// entry; exit resets it.
			if (GameManager.instance.exclamationSound && _canSound) {
				GameManager.instance.audio.PlayOneShot(GameManager.instance.exclamationSound);
			}
			_canSound = false;
		}
	}
	
	private void OnTriggerExit2D(Collider2D col)
	{
		// Disable question if player isn't collisioning with trigger
		if (col.tag == "Player")
		{
			// Clearing this ends the EnableAnswer loop, which then restarts WaitEnabled.
			transform.parent.GetComponent<Question>().triggerEnabled = false;
			col.GetComponent<MainCharControl>().exclamation.enabled = false;
			_canSound = true;
		}
	}
}
