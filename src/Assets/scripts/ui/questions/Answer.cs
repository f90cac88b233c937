/*
 * Holds one answer's five way scores, label, row and parent Question, all set once by SetValues.
 * It draws the label only while the parent question is shown.
 */
using UnityEngine;

public class Answer : MonoBehaviour {

	private int _policia;
	private int _psicologo;
	private int _pareja;
	private int _pasota;
	private int _taxi;
	private int _position;
	private string _myAnswer;
	private string _myAnswerLetterByLetter;
	private Question _parent;
	private bool _selected;
	
	public int policia {
		get {
			return this._policia;
		}
	}
	
	public int psicologo {
		get {
			return this._psicologo;
		}
	}

	public int pareja {
		get {
			return this._pareja;
		}
	}
	
	public int pasota {
		get {
			return this._pasota;
		}
	}

	public int taxi {
		get {
			return this._taxi;
		}
	}

	public bool selected {
		get {
			return this._selected;
		}
		set {
			this._selected = value;
		}
	}
	
	/// <summary>
	/// Question passes positions starting at 1, because row 0 belongs to the question title.
	/// </summary>
	public void SetValues(int policia, int psicologo, int pareja, int pasota, int taxi, string myAnswer, Question par, int position) {
		this._policia = policia;
		this._psicologo = psicologo;
		this._pareja = pareja;
		this._pasota = pasota;
		this._taxi = taxi;
		this._myAnswer = myAnswer;
		this._position = position;
		this._parent = par;
	}
	
	public void OnGUI() {
		GUI.skin = GameManager.instance.guiSkin;
		if (_parent.show) {
			if (_selected && _parent.show && !_parent.alreadySelected) {
				// Rows sit at quartH plus lHeight times position. At 512x288, lHeight is 42 and
				// quartH is 72, so row 1 is drawn at y 114. The ">" marker is lHeight/2 wide, and
				// the label is moved right by that same width.
				GUI.Label(new Rect(GUIManager.instance.mLeft, GUIManager.instance.quartH + GUIManager.instance.lHeight * _position, GUIManager.instance.lHeight / 2, GUIManager.instance.lHeight), ">");
			}
			GUI.Label(new Rect(GUIManager.instance.mLeft + GUIManager.instance.lHeight / 2, GUIManager.instance.quartH + GUIManager.instance.lHeight * _position, GUIManager.instance.rWidth, GUIManager.instance.lHeight), this._myAnswer);
		}
	}
}
