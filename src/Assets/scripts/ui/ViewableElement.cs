using UnityEngine;
using System.Collections;

public class ViewableElement : MonoBehaviour {

	// Sentence showed on viewable element
	public string spanishSentence;
	public string englishSentence;
	private TypedString tString;

	private bool _show;     // We can see this element
	private bool _writting; // We're showing the element

	private void Start()
	{
		// Chosen once in Start, so a later language change does not reach this element. Any
		// language other than English shows the Spanish text.
		if (GameManager.instance.currentLanguage == GameManager.Language.English)
			this.tString = new TypedString(this.englishSentence);
		else
			this.tString = new TypedString(this.spanishSentence);
	}

	// Show letter by letter the desired string
	public IEnumerator Activate()
	{
		// Set before the fade so Action presses during the fade or typing neither reopen nor close
		// the element.
		_writting = true;

		// Same as question, lock it until fade in is completed.
		yield return StartCoroutine(GUIManager.instance.FadeIn());

		_show = true;
		yield return StartCoroutine(this.tString.Write());
		this._writting = false;
	}

	public IEnumerator Deactivate()
	{
		_show = false;

		yield return StartCoroutine(GUIManager.instance.FadeOut());

		// Reset after the fade-out so the next Activate types from the first letter.
		this.tString.Restart(); // Restart typing effect

	}

	private void Update()
	{
		if (Input.GetButtonDown("Action"))
		{
			// Action closes the element only once typing is done, and opens it only when closed
			// and the player faces this collider.
			if (this._show && !this._writting)
			{
				StartCoroutine(this.Deactivate());
			}
			else if (!_writting && !_show &&
			         GameObject.FindWithTag("Player").GetComponent<MainCharView>().IsWatchingMe(this.collider2D))
			{
				StartCoroutine(this.Activate());
			}
		}
	}

	private void OnGUI() {
		GUI.skin = GameManager.instance.guiSkin;

		if (this._show)
		{
			GUI.skin.label.alignment = TextAnchor.UpperCenter;
			GUI.Label (new Rect(GUIManager.instance.mLeft, Screen.height / 2, GUIManager.instance.rWidth, GUIManager.instance.lHeight * 2), this.tString.letterByLetter);
		}
	}
}
