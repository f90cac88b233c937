using UnityEngine;

public class MainCharView : MonoBehaviour {
	
	private Vector2 _lookingAt;
	
	// Use this for initialization
	void Start () {
	}
	
	/*
	 * Returns true if MainChar is watching a collider object
	 */
	public bool IsWatchingMe(Collider2D col) {
		RaycastHit2D hit;
		float distance = 0.2f;
		// Casts 0.2 units from the player along the last facing, with 9 as the layer mask. Returns
		// true only when the first hit is the given collider.
		if((hit = Physics2D.Raycast( new Vector2(transform.position.x, transform.position.y), this._lookingAt, distance, 9))) {
			Debug.Log("[MainCharView::IsWatchingMe] yes, is watching me. Ray collider: " + hit.collider + " - col: " + col);
			return (hit.collider == col);
		}
		Debug.Log("[MainCharView::IsWatchingMe] No, isn't watching me");
		return false;
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetAxisRaw("Horizontal") != 0 || Input.GetAxisRaw("Vertical") != 0)
		{
			// Diagonal input is ignored, so _lookingAt stays on one of the four axes, or zero
			// before any input.
			if(Input.GetAxisRaw("Horizontal") == 0 || Input.GetAxisRaw("Vertical") == 0)
			{
				this._lookingAt = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical")).normalized;
			}
		}
	}
}
