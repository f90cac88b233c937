/*
 * While the player stays inside the phone's trigger, it shows the exclamation if the parent Phone
 * can call, and on Action it starts the call and locks movement. If the phone cannot call, Action
 * flashes the empty-battery message.
 */
using UnityEngine;

public class PhoneTrigger : MonoBehaviour {

	private void OnTriggerStay2D(Collider2D col)
	{
		if (col.tag == "Player" && transform.parent.GetComponent<Phone>().canCall)
		{
			col.GetComponent<MainCharControl>().exclamation.enabled = true;
			if (Input.GetButtonDown("Action") && col.GetComponent<MainCharControl>().canMove)
			{
				col.GetComponent<MainCharControl>().exclamation.enabled = false;
				transform.parent.GetComponent<Phone>().Call();
				col.GetComponent<MainCharControl>().canMove = false;
			}
		}
		if (col.tag == "Player" && !transform.parent.GetComponent<Phone>().canCall && Input.GetButtonDown("Action"))
		{
			StartCoroutine(transform.parent.GetComponent<Phone>().ShowEmpty());
		}
	}
	
	private void OnTriggerExit2D(Collider2D col)
	{
		col.GetComponent<MainCharControl>().exclamation.enabled = false;
	}
	
}
