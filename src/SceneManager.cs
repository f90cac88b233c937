/*
 * Runs the intro and ending dialogue of a scene by typing lines one character at a time through a
 * shared TypedString and waiting for an Action press between lines. Update samples the button each
 * frame into _continue, and the StartHistory and EndHistory coroutines poll that flag. OnGUI draws
 * whatever has been typed so far. StartHistory starts from Start and locks player movement until
 * the intro ends. EndHistory picks one of six endings from GameManager.CalculateFinalAnswer, then
 * plays that ending's dialogue, image, music and epilogue before returning to Menu.
 */
using UnityEngine;
using System.Collections;

public class SceneManager : MonoBehaviour
{
	/// <summary>
	/// Every sequence shares this single typewriter, so its buffer must be cleared with Restart
	/// between lines, or new text is appended to the old.
	/// </summary>
	private TypedString tString;
	/// <summary>
	/// True only on a frame when Action went down; a press counts only if it lands on a frame when
	/// a wait loop is polling.
	/// </summary>
	private bool _continue;
	public SpriteRenderer fade;
	public GameObject retry;
	/// <summary>
	/// Dialogue tables are indexed [language, line]: row 0 holds the Spanish text, row 1 the
	/// English text, and GetLength(1) gives the number of lines.
	/// </summary>
	private string[,] _intro;
	private string[,] _endPolicia;
	private string[,] _endPsicologo;
	private string[,] _endPareja;
	private string[,] _endPasota;
	private string[,] _endTaxi;
	private string[,] _endMenInBlack;
	/// <summary>
	/// Set once the epilogue begins, so OnGUI gives the longer epilogue text a label twice the
	/// normal height.
	/// </summary>
	private bool _epiTime;
	/// <summary>
	/// Each epilogue has one string per language, indexed by currentLanguage.
	/// </summary>
	private string[] _epiFinal;
	private string[] _epiPolicia;
	private string[] _epiPsicologo;
	private string[] _epiPareja;
	private string[] _epiPasota;
	private string[] _epiTaxi;
	private string[] _epiMenInBlack;
	public GameObject mainAudio;
	/// <summary>
	/// Indexed by the CalculateFinalAnswer result, so the order of the images must match the switch
	/// cases in EndHistory.
	/// </summary>
	public GameObject[] finalImages;
	public Animator _mainCharAnim;

	// Use this for initialization
	void Start ()
	{
		// For example, _intro[1,5] is the sixth English line, and the loop in StartHistory runs
		// six times.
		_intro = new string[2,6];
		_intro[0,0] = "...";
		_intro[1,0] = "...";
		_intro[0,1] = "¿Ya es de día?";
		_intro[1,1] = "Morning already?";
		_intro[0,2] = "Qué dolor de cabeza...";
		_intro[1,2] = "What a terrible headache...";
		_intro[0,3] = "No recuerdo nada de lo que pasó anoche...";
		_intro[1,3] = "I can't remember anything about last night...";
		_intro[0,4] = "La casa está hecha un desastre...";
		_intro[1,4] = "The house is a bloody mess...";
		_intro[0,5] = "¿QUÉ HA PASADO AQUÍ?";
		_intro[1,5] = "WHAT HAPPENED HERE?";
		
		_endPolicia = new string[2,4];
		_endPolicia[0,0] = "Buenos días...";
		_endPolicia[1,0] = "Good morning...";
		_endPolicia[0,1] = "¿Policía?";
		_endPolicia[1,1] = "Police?";
		_endPolicia[0,2] = "Alguien ha intentado hacerme daño.";
		_endPolicia[1,2] = "Someone tried to hurt me.";
		_endPolicia[0,3] = "¿Puede mandarme un agente?";
		_endPolicia[1,3] = "Can you send me an officer?";

		_endPsicologo = new string[2,6];
		_endPsicologo[0,0] = "Buenos días...";
		_endPsicologo[1,0] = "Good morning...";
		_endPsicologo[0,1] = "¿Doctora Manford?";
		_endPsicologo[1,1] = "Doctor Manford?";
		_endPsicologo[0,2] = "Están pasándome cosas rarísimas...";
		_endPsicologo[1,2] = "Some very weird things are going on...";
		_endPsicologo[0,3] = "...";
		_endPsicologo[1,3] = "...";
		_endPsicologo[0,4] = "Sí, pero esta vez son verdad...";
		_endPsicologo[1,4] = "Yes, but this time they're for real...";
		_endPsicologo[0,5] = "De acuerdo. Esperaré aquí...";
		_endPsicologo[1,5] = "Ok, I'll wait here...";

		_endPareja = new string[2,5];
		_endPareja[0,0] = "Hola cariño.";
		_endPareja[1,0] = "Hi honey.";
		_endPareja[0,1] = "Te has ido pronto. ¿Cómo estás?";
		_endPareja[1,1] = "You left early. How are you?";
		_endPareja[0,2] = "Me alegro, yo he tenido una mañana rara, pero ya esta todo bien.";
		_endPareja[1,2] = "Great, I've had a pretty tough morning, It's ok now.";
		_endPareja[0,3] = "¿Comemos juntos?";
		_endPareja[1,3] = "Wanna grab some lunch?";
		_endPareja[0,4] = "¡Vale! Estaré allí en 25 minutos.";
		_endPareja[1,4] = "Great! Be there in 25 minutes.";
		
		_endPasota = new string[2,4];
		_endPasota[0,0] = "Buenas. ¿Es FlashPizza? ";
		_endPasota[1,0] = "Hi. FlashPizza? ";
		_endPasota[0,1] = "Sí, una pizza boloñesa familiar y unas alitas por favor.";
		_endPasota[1,1] = "Yes, a bolognese pizza king size and some chicken wings.";
		_endPasota[0,2] = "Para la calle del Suceso 27, 4º 1ª.";
		_endPasota[1,2] = "Incident St. Number 27, 4th floor 1st door.";
		_endPasota[0,3] = "Sí sí, ya se que tengo una deuda pendiente, ahora te lo pago todo.";
		_endPasota[1,3] = "Yes yes, I know I owe money, I'll pay everything now.";

		_endTaxi = new string[2,4];
		_endTaxi[0,0] = "Hola colega. ¿Aún trabajas en aquella agencia de viajes?";
		_endTaxi[1,0] = "Hi there. Hey, do you still work at that Travel Agency?";
		_endTaxi[0,1] = "Necesito un vuelo para ya. Bien lejos.";
		_endTaxi[1,1] = "I need to take a flight right now. As far as possible.";
		_endTaxi[0,2] = "He hecho algo horrible. Puede que me estén buscando.";
		_endTaxi[1,2] = "I've done somethig terrible. They might be looking for me.";
		_endTaxi[0,3] = "¿Ahora mismo? Perfecto, voy para allá.";
		_endTaxi[1,3] = "Right now? That's great dude, be right there.";

		_endMenInBlack = new string[2,7];
		_endMenInBlack[0,0] = "¿Ho... Hola?";
		_endMenInBlack[1,0] = "Hh... Hello?";
		_endMenInBlack[0,1] = "Se que hay alguien al otro lado de la línea.";
		_endMenInBlack[1,1] = "I know there's someone here.";
		_endMenInBlack[0,2] = "¡¿QUIÉN ANDA AHÍ?!";
		_endMenInBlack[1,2] = "WHO IS THIS?!";
		_endMenInBlack[0,3] = "...";
		_endMenInBlack[1,3] = "...";
		_endMenInBlack[0,4] = "Ah... ah... De acuerdo.";
		_endMenInBlack[1,4] = "Ah... ah... All right.";
		_endMenInBlack[0,5] = "Sí sí, como ustedes digan.";
		_endMenInBlack[1,5] = "Yes yes, as you please.";
		_endMenInBlack[0,6] = "De acuerdo. Quedará entre nosotros.";
		_endMenInBlack[1,6] = "All right. I won't say a word.";
		
		_epiPolicia = new string[2];
		_epiPolicia[0] = "Gracias a tu astucia la policía ha logrado desarticular una peligrosa banda que cometía robos y abusos a víctimas a las que previamente habían drogado.";
		_epiPolicia[1] = "Thanks to the information you gave to the police, they managed to disarticulate a dangerous gang who commited robberies and abused from their previously drugged victims.";

		_epiPsicologo = new string[2];
		_epiPsicologo[0] = "Tus recientes percepciones han hecho saltar la alarma de tu psiquiatra, quien preventivamente te ha puesto en tratamiento bajo custodia.";
		_epiPsicologo[1] = "Your late perceptions have alerted your psychiatrist, who has put you under custody preemptively.";

		_epiPareja = new string[2];
		_epiPareja[0] = "Has disfrutado de una agradable comida con tu pareja en el restaurante hindú de al lado de su oficina. Ha vuelto ha salir el tema de los hijos. Quizá vaya siendo el momento.";
		_epiPareja[1] = "You enjoyed a peacful meal with your couple in the hindu restaurant near the office. You talked about kids once more. It may be time for it.";

		_epiPasota = new string[2];
		_epiPasota[0] = "Has devorado una enorme pizza boloñesa viendo tu serie favorita. Al final no te llegaba para pagar la deuda con FlashPizza. Ya si eso, la próxima vez.";
		_epiPasota[1] = "You ate a king size bolognese pizza watching your favorite show on TV. You did not have enough money to pay your debt with FlashPizza. Maybe next time.";

		_epiTaxi = new string[2];
		_epiTaxi[0] = "Justo antes de subir al avión has sido detenido. ¿Creías que ibas a salir impune de tu crímen? Vas a pasar una buena temporada a la sombra. Y seguramente no vuelvas a dormir en paz.";
		_epiTaxi[1] = "you have been arrested moments before getting your plane. Did you think you would escape? You are going to spend some long time a long time in jail. You'll probably won't ever sleep peacfully again. ";

		_epiMenInBlack = new string[2];
		_epiMenInBlack[0] = "Una extraña agencia se ha puesto en contacto contigo. Llevan tiempo siguiéndote y piensan que sabes demasiado sobre algo. Dos hombres de negro han venido a recogerte.";
		_epiMenInBlack[1] = "A strange agency has contacted you. They have been following you for some time and they think you know too much. Two men in black have come to pick you up.";

		_epiFinal = new string[2];
		_epiFinal[0] = "Eso es lo que TÚ HAS VISTO que ha pasado en la habitación, pero quizá no sea la única verdad...";
		_epiFinal[1] = "This is what YOU HAVE SEEN happen in this room, but this may not be the only truth...";

		GameManager.instance.LoadQuestions();
		
		// The typewriter starts empty, so OnGUI draws nothing until the first Write adds a
		// character.
		tString = new TypedString(string.Empty);
		StartCoroutine("StartHistory");
	}

	public IEnumerator StartHistory()
	{
		// Movement is locked for the whole intro and is unlocked only after the fade at the end.
		GameObject.FindWithTag("Player").GetComponent<MainCharControl>().canMove = false;
		for(int i = 0; i < _intro.GetLength(1); i++)
		{
			// Waits until every character of the line is typed, then waits for a press, so a press
			// during typing does not skip the line.
			yield return StartCoroutine(tString.Write(_intro[(int)GameManager.instance.currentLanguage,i], 0.03f));
			while(!_continue)
				yield return null;
			
			// Clears the typed line so the next Write starts on an empty label.
			tString.Restart();
		}

		// The player regains control and the phone is marked not empty only after FadeOut
		// completes.
		yield return StartCoroutine(GUIManager.instance.FadeOut());
		GameObject.FindWithTag("Player").GetComponent<MainCharControl>().canMove = true;
		GameObject.Find("Phone").GetComponent<Phone>().empty = false;
	}

	public IEnumerator EndHistory()
	{
		// Sets the pickedPhone animation flag; it is cleared again after the epilogue.
		GameObject.FindGameObjectWithTag("PlayerAnimator").GetComponent<Animator>().SetBool("pickedPhone",true);
		GameObject.FindWithTag("Player").GetComponent<MainCharControl>().canMove = false;
		string[,] endLines = new string[0,0];
		string[] endEpilogue = new string[0];

		AudioClip finalAudio = GameManager.instance.policeAudio; 

		// Answers 0 to 5 choose the dialogue, the epilogue and the music clip; policeAudio is the
		// clip used if no case assigns another.
		switch(GameManager.instance.CalculateFinalAnswer())
		{
			case 0:
				endLines = _endPolicia;
				endEpilogue = _epiPolicia;
				finalAudio = GameManager.instance.policeAudio;
				break;
			case 1:
				endLines = _endPsicologo;
				endEpilogue = _epiPsicologo;
				finalAudio = GameManager.instance.psychAudio;
				break;
			case 2:
				endLines = _endPareja;
				endEpilogue = _epiPareja;
				finalAudio = GameManager.instance.parejaAudio;
				break;
			case 3:
				endLines = _endPasota;
				endEpilogue = _epiPasota;
				finalAudio = GameManager.instance.pasotaAudio;
				break;
			case 4:
				endLines = _endTaxi;
				endEpilogue = _epiTaxi;
				finalAudio = GameManager.instance.taxiAudio;
				break;
			case 5:
				endLines = _endMenInBlack;
				endEpilogue = _epiMenInBlack;
				finalAudio = GameManager.instance.MiBAudio;
				break;
		}

		yield return StartCoroutine(GUIManager.instance.FadeIn());
		// Types six dots at one per second, a slow pause before the ending dialogue.
		yield return StartCoroutine(tString.Write("......", 1f));
		// Stops the current track and turns looping on, so the ending clip started later repeats
		// until looping is turned off after the epilogue.
		GameManager.instance.audio.Stop();
		GameManager.instance.audio.loop = true;
		mainAudio.SetActive(false);
		tString.Restart();
		// Uses the same type-then-wait-for-press pattern as the intro, over the chosen ending's
		// lines.
		for(int i = 0; i < endLines.GetLength(1); i++)
		{
			yield return StartCoroutine(tString.Write(endLines[(int)GameManager.instance.currentLanguage,i], 0.03f));
			while(!_continue)
				yield return null;
			
			tString.Restart();
		}

		// One more prompt line that needs its own press before the epilogue.
		yield return StartCoroutine(tString.Write("\u00b7Click\u00b7", 0.03f));
		while(!_continue)
			yield return null;
		
		tString.Restart();

		// From here on OnGUI uses the double-height label.
		_epiTime = true;
		GUIManager.instance.fadeAlpha = 1f;

		yield return StartCoroutine(GUIManager.instance.FadeIn());

		// Calls CalculateFinalAnswer a second time, so it must return the same index it gave for
		// the switch.
		finalImages[GameManager.instance.CalculateFinalAnswer()].SetActive(true);
		GameManager.instance.audio.clip = finalAudio;
		GameManager.instance.audio.Play();

		// The epilogue is a single long string typed at the normal speed.
		yield return StartCoroutine(tString.Write(endEpilogue[(int)GameManager.instance.currentLanguage], 0.03f));
		while(!_continue)
				yield return null;
		tString.Restart();
		GameObject.FindGameObjectWithTag("PlayerAnimator").GetComponentInChildren<Animator>().SetBool("pickedPhone",false);

		// Looping is turned off, so the ending clip stops after its current pass.
		GameManager.instance.audio.loop = false;

		// The closing line is appended to an empty buffer because Restart ran just before.
		yield return StartCoroutine(tString.Write(_epiFinal[(int)GameManager.instance.currentLanguage], 0.03f));

		while(!_continue)
			yield return null;

		// Shows the retry object after the closing line has been confirmed.
		retry.SetActive(true);

		// Skips one frame so Update can refresh _continue; without it the press that passed the
		// previous loop would also pass the next one at once.
		yield return null;

		while(!_continue)
		yield return null;

		GameManager.instance.audio.Stop();

		// A second press stops the audio and loads the Menu scene.
		Application.LoadLevel("Menu");
	}

	public void OnGUI()
	{
		GUI.skin = GameManager.instance.guiSkin; 
		// The label is drawn only while the typewriter holds text, so every Restart clears it from
		// the screen.
		if(tString.letterByLetter != string.Empty)
		{
			// This changes the label style of the shared skin, which affects every other label
			// drawn with that skin.
			GUI.skin.label.alignment = TextAnchor.UpperCenter;
			if(_epiTime)
			{
				GUI.Label(new Rect(GUIManager.instance.mLeft, Screen.height/2, 
			                   GUIManager.instance.rWidth, GUIManager.instance.lHeight*2), tString.letterByLetter);	
			}
			else
			{
				GUI.Label(new Rect(GUIManager.instance.mLeft, Screen.height/2, 
			                   GUIManager.instance.rWidth, GUIManager.instance.lHeight), tString.letterByLetter);
			}
		}
	}
	
	void Update()
	{
		// GetButtonDown is true only on the frame the button goes down, so holding the button does
		// not carry past further lines.
		_continue = Input.GetButtonDown("Action");
	}
}
