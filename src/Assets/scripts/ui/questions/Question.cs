using UnityEngine;
using System.Collections;
using System.Collections.Generic; // For using lists
using System.IO;
using System;

/// <summary>
/// Loads one question from a ';'-separated TextAsset: the first line is the title and each further
/// line is an answer. Columns 0-4 are points for the five ways, followed by one column per
/// language.
/// </summary>
public class Question : MonoBehaviour {

	// Intern  [Private or protected]
	private TypedString _question; // Title of this question
	
	private List<Answer> _answers; // List of possible answers
	private int _currentAnswer;    // Index of current answer's selected

	private GameObject _mainChar; // Main character

	private bool _show;     // True if must be shown (Player gets into trigger + action)
	private bool _triggerEnabled; // True if player is in trigger
	private bool _viewEnabled;  // If mainchar is watching 
	private bool _alreadySelected;  // True if action is executed when [_show]
	private bool _canSelect;
	

	// Public
	public TextAsset questionFile;  // Reference to questions file. Use Unity inspector to change file.

	public bool show {
		get {
			return _show;
		}
		set {
			_show = value;
		}
	}
	public bool triggerEnabled {
		get {
			return _triggerEnabled;
		}
		set {
			_triggerEnabled = value;
		}
	}
	public bool viewEnabled {
		get {
			return _viewEnabled;
		}
		set {
			_viewEnabled = value;
		}
	}

	public bool alreadySelected {
		get {
			return this._alreadySelected;
		}
	}

	public bool canSelect {
		get {
			return this._canSelect;
		}
	}

	public void Awake()
	{
		// We initialize the list of possible answers
		this._answers = new List<Answer>();

		// We initialize the string reader with our new file
		StringReader fileReader = new StringReader(questionFile.text);
		
		// Read first line, it holds the question's title
		string fileLine = fileReader.ReadLine();
		string[] columns = fileLine.Split(';');
		// Ignore elements from 0 to 4, use the current language's column as title
		string title = columns[(int)GameManager.instance.currentLanguage + GameManager.instance.posibleEnds];
		// Drops the first and last character; the field needs at least 2 characters or Substring
		// throws.
		this._question = new TypedString(title.Substring(1, title.Length - 2));

		// Read the rest of the lines
		int position = 1;
		while ((fileLine = fileReader.ReadLine()) != null) {
			
			columns = fileLine.Split(';');
			GameObject tAnswer = new GameObject("Answer");
			tAnswer.transform.parent = this.transform;
			
			string label = columns[(int)GameManager.instance.currentLanguage + GameManager.instance.posibleEnds];
			label = label.Substring(1, label.Length-2);

			tAnswer.AddComponent<Answer>().SetValues(
					Convert.ToInt32("0" + columns[0]), // We have added an 0 so it can try to convert an empty string ""
					Convert.ToInt32("0" + columns[1]),
					Convert.ToInt32("0" + columns[2]), 
					Convert.ToInt32("0" + columns[3]), 
					Convert.ToInt32("0" + columns[4]),
					label, // Ignoring first 5, use the current language's column as label
					this,
					position);
			
			this._answers.Add(tAnswer.GetComponent<Answer>());
			
			// Disabled so its OnGUI stays silent until Show enables it.
			tAnswer.GetComponent<Answer>().enabled = false;

			// The first answer is preselected, matching _currentAnswer = 0.
			if (position == 1) {
				tAnswer.GetComponent<Answer>().selected = true;
			}

			position++;
		}
		this._currentAnswer = 0;
		// Needs an object tagged "Player" with MainCharView at Awake.
		this.mainCharView = GameObject.FindWithTag("Player").GetComponent<MainCharView>();
	}

	// Use this for initialization
	public void Start () 
	{
		// Started by name so these coroutines can stop one another by name.
		this.StartCoroutine("WaitEnabled");
	}

	// Wait for trigger enabled (player is in collision with this element)
	public IEnumerator WaitEnabled()
	{
		// Cycle: WaitEnabled leads to EnableAnswer, which returns to WaitEnabled on leaving the
		// trigger or moves on to Show.
		this.StopCoroutine("EnableAnswer");
		// While not enabled, return null
		while (!this._triggerEnabled)
			yield return null;
		
		this.StartCoroutine("EnableAnswer");
	}

	// If we're in trigger, wait for player action
	public IEnumerator EnableAnswer()
	{
		// While it's enabled
		while (this._triggerEnabled && !this._show)
		{
			// Opening needs both an Action press and the player facing this collider.
			if (Input.GetButtonDown("Action") && this.mainCharView.IsWatchingMe(this.collider2D))
			{
				_show = true;
			}
			yield return null;
		}
		Debug.Log("[Question::EnableAnswer] End enable. show: " + this._show);
		
		if (this._triggerEnabled == false)
			StartCoroutine("WaitEnabled");
		else
			StartCoroutine("Show");
	}
	private MainCharView mainCharView;
	public IEnumerator Show()
	{
		// Movement stays locked for the whole question and is restored after the choice.
		GameObject.FindWithTag("Player").GetComponent<MainCharControl>().canMove = false;
		GameObject.FindWithTag("Player").GetComponent<MainCharControl>().exclamation.enabled = false;
		
		// Fade in
		yield return StartCoroutine(GUIManager.instance.FadeIn());
		// Show question
		yield return StartCoroutine(this._question.Write());
		
		// For each possible answer show option
		foreach (Answer ans in this._answers)
		{
			if (GameManager.instance.showSound) {
				GameManager.instance.audio.PlayOneShot(GameManager.instance.showSound);
			}
			ans.enabled = true;
			// Answers appear one at a time, 0.4 s apart.
			yield return new WaitForSeconds(0.4f);
		}
		
		// Wait for player to pick an answer
		while (!this._alreadySelected) 
		{
			// Up wraps from the first answer to the last; down wraps by modulo, so with 3 answers
			// index 2 goes to 0.
			if (Input.GetAxisRaw("Vertical") == 1)
			{
				if (GameManager.instance.selectSound) {
					GameManager.instance.audio.PlayOneShot(GameManager.instance.selectSound);
				}
				this._answers[this._currentAnswer].selected = false;
				this._currentAnswer -= 1;
				if (this._currentAnswer < 0) {
					this._currentAnswer = this._answers.Count - 1;
				}
				this._answers[this._currentAnswer].selected = true;
				// Holding the axis repeats every 0.2 s instead of every frame.
				yield return new WaitForSeconds(0.2f); // Spam control between answers
			}
			if (Input.GetAxisRaw("Vertical") == -1) 
			{
				if (GameManager.instance.selectSound) {
					GameManager.instance.audio.PlayOneShot(GameManager.instance.selectSound);
				}
				this._answers[this._currentAnswer].selected = false;
				this._currentAnswer = (this._currentAnswer + 1) % this._answers.Count;
				this._answers[this._currentAnswer].selected = true;
				yield return new WaitForSeconds(0.2f);
			}         
			if (Input.GetButtonDown("Action"))
			{
				if (GameManager.instance.confirmSound) {
					GameManager.instance.audio.PlayOneShot(GameManager.instance.confirmSound);
				}
				
				// Set before AddAnswer so each question is scored once and its trigger stops
				// reopening it. AddAnswer may call End on the last answer.
				this._alreadySelected = true;
				GameManager.instance.AddAnswer(this._answers[this._currentAnswer]);
				this._show = false;
				// The fade-out finishes before control returns to the player.
				yield return StartCoroutine(GUIManager.instance.FadeOut());
				GameObject.FindWithTag("Player").GetComponent<MainCharControl>().canMove = true;
				GameObject.FindWithTag("Player").GetComponent<MainCharControl>().exclamation.enabled = false;
			}
			yield return null;
		}
	}
    

	public void OnGUI() {
		// Set as main skin our premade one
		GUI.skin = GameManager.instance.guiSkin;
		// Reset because ViewableElement sets UpperCenter on the same shared skin label.
		GUI.skin.label.alignment = TextAnchor.UpperLeft;

		// Visibility
		
		if (this._show && !this._alreadySelected) {
			// Question title
			GUI.skin = GameManager.instance.guiSkin;
			GUI.Label(new Rect(GUIManager.instance.mLeft, GUIManager.instance.quartH, GUIManager.instance.rWidth, GUIManager.instance.lHeight), this._question.letterByLetter);
		}
	}
	
}
