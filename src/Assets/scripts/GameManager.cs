using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Survives scene loads and holds the language, the points for each of the five ways, and the
/// shared sounds.
/// </summary>
public class GameManager : MonoBehaviour {

	// Current language the player is watching the game
	public enum Language {Spanish, English};

	// Toggles and vars
	public Language currentLanguage;
	private int _policia = 0; // Points in chart in each of the 5 ways
	private int _psicologo = 0;
	private int _pareja = 0;
	private int _pasota = 0;
	private int _taxi = 0;
	private int nQuestions;
	
	public GUISkin guiSkin;

	// Sounds
	public AudioClip typeSound;
	public AudioClip selectSound;
	public AudioClip confirmSound;
	public AudioClip showSound;
	public AudioClip beepSound;
	public AudioClip dialSound;
	public AudioClip noBattery;
	public AudioClip exclamationSound;
	public AudioClip footSteps;
	public AudioClip policeAudio;
	public AudioClip psychAudio;
	public AudioClip parejaAudio;
	public AudioClip pasotaAudio;
	public AudioClip taxiAudio;
	public AudioClip MiBAudio;

	public int posibleEnds = 5;
	// List of every answer selected
	private List<Answer> answers = new List<Answer>();

	// Maximum of char's to call 'Loqueria'
	private int MAX_LOQUER = 630;

	#region Singleton
	private static GameManager s_Instance = null;

	public static GameManager instance
	{ 
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(GameManager)) as GameManager;
			}
			
			if (s_Instance == null)
			{
				GameObject container = new GameObject("GameManager");
				s_Instance = container.AddComponent(typeof(GameManager)) as GameManager;
				Debug.Log ("Could not locate an GameManager object. \n GameManager was Generated Automaticly.");
				// The generated object gets an AudioSource because sound is played through this
				// object's audio source.
				container.AddComponent<AudioSource>();
			}
			
			return s_Instance;
		}
	}
	// Make sure the instance isn't referenced anymore when the user quit, just in case.
	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	#endregion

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

	// Granja de taxistas is what we call this way
	public int taxi {
		get {
			return this._taxi;
		}
	}

	public void Awake()
	{
		DontDestroyOnLoad(this);
	}

	/// <summary>
	/// Call this only once every Question is in the scene. nQuestions is the count that ends the
	/// round in AddAnswer, and scores restart at zero.
	/// </summary>
	public void LoadQuestions() {
		// Load questions
		nQuestions = FindObjectsOfType<Question>().Length;
		this.answers = new List<Answer>(); // Restart question list
		this._policia = this._psicologo = this._pareja = this._pasota = this._taxi = 0; // and the points
	}

	public void AddAnswer(Answer answer) {
		// Add answer to the answer list
		this.answers.Add(answer);
		// Calculate new points to ways
		this._policia += answer.policia;
		this._psicologo += answer.psicologo;
		this._pareja += answer.pareja;
		this._pasota += answer.pasota;
		this._taxi += answer.taxi;

		// End question if all questions have been answered
		if(this.answers.Count == nQuestions)
		{
			this.End();
		}
	}

	public void End() {
		Debug.Log("Telephone is ringing");
		// Needs a Phone in the scene.
		FindObjectOfType<Phone>().Enable(); // Enable phone
	}

	public int CalculateFinalAnswer() {
		// Ties go to the first match in this order: police, psychologist, pareja, pasota, taxi.
		// For example, police 10 and taxi 10 returns 0. A psychologist total of MAX_LOQUER (630)
		// or more returns 5 instead of 1, so results range from 0 to 5.
		int higher = Mathf.Max(new int[5]{this._policia, this._psicologo, this._pareja, this._pasota, this._taxi});
		int phoneNumber = 0;
		if(higher == this._policia) {
			phoneNumber = 0; // Police
		}
		else if(higher == this._psicologo) {
			phoneNumber = 1; // Psychologist
			if (this._psicologo >= MAX_LOQUER)
				phoneNumber = 5; // Loquer monitor service
		}
		else if(higher == this._pareja) {
			phoneNumber = 2; // Love
		}
		else if(higher == this._pasota) {
			phoneNumber = 3; // Pasota
		}
		else if(higher == this._taxi) {
			phoneNumber = 4; // Taxi driver
		}
		return phoneNumber;
	}
}
