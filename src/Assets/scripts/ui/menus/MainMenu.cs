/*
 * Runs the title menu: up and down keys move an arrow over three rows, and Action starts the game
 * in English or Spanish or opens the credits.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {

	public GameObject arrow;
	private int _actual;
	private float[] _positions;

	// Use this for initialization
	void Start () {
		GameManager.instance.currentLanguage = GameManager.Language.English;
		this._actual = 0;
		// Arrow heights for rows 0, 1 and 2, indexed by _actual; the arrow's x stays at 0.8.
		this._positions = new float[]{ 0.3f, 0.0f , -0.3f};
	}
	
	// Update is called once per frame
	void Update () {
		// Arrow control
		if (Input.GetKeyDown("w") || Input.GetKeyDown(KeyCode.UpArrow)) {
			this._actual--;
			// The row is clamped, not wrapped: pressing up on row 0 leaves it at 0 but still plays
			// the select sound.
			if(this._actual < 0) {
				this._actual = 0;
			}
			this.arrow.transform.position = new Vector2(0.8f, this._positions[this._actual]);
			GameManager.instance.GetComponent<AudioSource>().PlayOneShot(GameManager.instance.selectSound);
		} else if (Input.GetKeyDown("s") || Input.GetKeyDown(KeyCode.DownArrow)) {
			this._actual++;
			if(this._actual > 2) {
				this._actual = 2;
			}
			this.arrow.transform.position = new Vector2(0.8f, this._positions[this._actual]);
			GameManager.instance.GetComponent<AudioSource>().PlayOneShot(GameManager.instance.selectSound);
		}
		
		// if we press action
		if (Input.GetButtonDown("Action")) {
			// Row 0 is English, row 1 is Spanish and row 2 is Credits; Question later picks its
			// text column from the language set here.
			if(this._actual == 0) {
				GameManager.instance.GetComponent<AudioSource>().PlayOneShot(GameManager.instance.confirmSound);
				GameManager.instance.currentLanguage = GameManager.Language.English;
				Application.LoadLevel("MainScene");
			}
			else if(this._actual == 2) {
				Application.LoadLevel("Credits");
			}
			else if (this._actual == 1)
				{
				GameManager.instance.currentLanguage = GameManager.Language.Spanish;
				Application.LoadLevel("MainScene");
				}
		}
	}
}
