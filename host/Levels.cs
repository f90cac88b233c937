// The game's four levels, built in code in place of Unity's scene files and wired as the inspector would.
// Art and sounds are blank placeholders named after what they stand for.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Levels
{
	public static void Register()
	{
		Application.levels["Splash"] = SplashLevel;
		Application.levels["Menu"] = MenuLevel;
		Application.levels["Credits"] = CreditsLevel;
		Application.levels["MainScene"] = MainSceneLevel;
	}

	private static void SplashLevel()
	{
		GameObject manager = new GameObject("GameManager");
		GameManager gameManager = manager.AddComponent<GameManager>();
		manager.AddComponent<AudioSource>();
		gameManager.guiSkin = new GUISkin { customStyles = new[] { new GUIStyle() } };
		foreach (FieldInfo field in typeof(GameManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
			field.SetValue(gameManager, new AudioClip { name = field.Name });
		Sprite("Splash", 0, 0).AddComponent<Splash>();
	}

	private static void MenuLevel()
	{
		new GameObject("MainMenu").AddComponent<MainMenu>().arrow = Sprite("Arrow", 0.8f, 0.3f);
		Sprite("English", 0, 0.3f);
		Sprite("Español", 0, 0);
		Sprite("Credits", 0, -0.3f);
	}

	private static void CreditsLevel()
	{
		new GameObject("Credits").AddComponent<Credits>();
		Fade();
	}

	// The room: the player starts in the middle, a question object to the right, left and above, the photo below and the phone down to the right
	private static void MainSceneLevel()
	{
		Fade();

		// The player, on a layer outside the raycast mask 9
		GameObject player = new GameObject("Player") { tag = "Player", layer = 8 };
		player.AddComponent<Rigidbody2D>();
		Box(player, 0.2f, false);
		player.AddComponent<MainCharControl>().exclamation = Sprite("Exclamation", 0, 0.2f, player).GetComponent<SpriteRenderer>();
		player.AddComponent<MainCharView>();
		GameObject body = Sprite("PlayerAnimator", 0, 0, player);
		body.tag = "PlayerAnimator";
		body.AddComponent<Animator>().clip = new AnimationClip { name = "Walk", whileBool = "IsMoving", eventName = "StepSound", length = 0.25f };
		body.AddComponent<Steps>();

		GameObject phoneObject = Thing("Phone", 0.8f, -0.9f);
		Phone phone = phoneObject.AddComponent<Phone>();
		phone.emptySprite = Sprite("EmptyBattery", 0.8f, -0.8f, phoneObject);
		phone.fullBatteryScreen = Sprite("FullBatteryScreen", 0.8f, -0.8f, phoneObject);
		phone.fullSprite = Sprite("Ringing", 0.8f, -0.7f, phoneObject);
		phone.emptyMessage = Sprite("EmptyMessage", 0.8f, -0.6f, phoneObject);
		Trigger(phoneObject).AddComponent<PhoneTrigger>();

		QuestionObject("Knife", 0.8f, 0);
		QuestionObject("Pills", -0.8f, 0);
		QuestionObject("Bottle", 0, 0.8f);

		ViewableElement photo = Thing("Photo", 0, -0.8f).AddComponent<ViewableElement>();
		photo.englishSentence = "A photo of us two. We look so happy in it.";
		photo.spanishSentence = "Una foto de los dos. Salimos tan felices.";

		GameObject debugCamera = new GameObject("DebugCamera");
		debugCamera.AddComponent<DebugCamera>();
		GameObject scores = new GameObject("Scores");
		scores.AddComponent<GUIText>();
		scores.transform.position = new Vector2(0, 1);
		scores.transform.parent = debugCamera.transform;

		GameObject music = new GameObject("Music");
		music.AddComponent<FinalAudio>();
		AudioSource source = music.AddComponent<AudioSource>();
		source.clip = new AudioClip { name = "music" };
		source.loop = true;
		source.Play();

		SceneManager scene = new GameObject("SceneManager").AddComponent<SceneManager>();
		scene.mainAudio = music;
		scene.retry = Hidden(Sprite("Retry", 0, -0.5f));
		scene.finalImages = new[] { "PoliceEnding", "PsychologistEnding", "CoupleEnding", "PasotaEnding", "TaxiEnding", "MenInBlackEnding" }
			.Select(name => Hidden(Sprite(name, 0, 0))).ToArray();
	}

	// A placeholder sprite at a place in the room, under a parent if given
	private static GameObject Sprite(string name, float x, float y, GameObject parent = null)
	{
		GameObject sprite = new GameObject(name);
		sprite.AddComponent<SpriteRenderer>();
		sprite.transform.position = new Vector2(x, y);
		if (parent != null)
			sprite.transform.parent = parent.transform;
		return sprite;
	}

	private static GameObject Hidden(GameObject gameObject)
	{
		gameObject.SetActive(false);
		return gameObject;
	}

	// The black sprite that GUIManager fades
	private static void Fade()
	{
		Sprite("Fade", 0, 0).GetComponent<SpriteRenderer>().material.color = new Color(0, 0, 0, 1);
	}

	private static void Box(GameObject gameObject, float size, bool isTrigger)
	{
		Collider2D box = gameObject.AddComponent<Collider2D>();
		box.size = new Vector2(size, size);
		box.isTrigger = isTrigger;
	}

	// A solid object on layer 0, which the player can look at
	private static GameObject Thing(string name, float x, float y)
	{
		GameObject thing = Sprite(name, x, y);
		Box(thing, 0.3f, false);
		return thing;
	}

	// A trigger around an object, outside the raycast mask
	private static GameObject Trigger(GameObject parent)
	{
		GameObject trigger = new GameObject(parent.name + "Trigger") { layer = 2 };
		trigger.transform.position = parent.transform.position;
		trigger.transform.parent = parent.transform;
		Box(trigger, 0.7f, true);
		return trigger;
	}

	private static void QuestionObject(string name, float x, float y)
	{
		GameObject question = Thing(name, x, y);
		string file = Path.Combine(AppContext.BaseDirectory, "Assets", "questions", name + ".txt");
		question.AddComponent<Question>().questionFile = new TextAsset { text = File.ReadAllText(file) };
		Trigger(question).AddComponent<QuestionTrigger>();
	}
}
