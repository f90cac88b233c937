/*
 * Plays whole games through Game.Do as typed lines and checks the printed screen text, so each
 * assertion depends on Game.View's format: sprite names with positions rounded to two places,
 * lines of text ordered from top to bottom, and the "shown meanwhile" and "sounds:" lines. Each
 * new Game calls Application.Start, which clears all objects, coroutines and played sounds, so a
 * test that makes one starts again from the Splash. Type, Room, Pick, AnswerAll and PlayOn build
 * on each other, walking from the menu to the room, the questions, the phone and the ending.
 * Ending skips the levels and scores answers on a GameManager directly.
 */
using UnityEngine;
using Xunit;

// Each part of the game played through the host's levels, as a player types it
public class GameTests
{
	// Types each line and returns what the game printed after the last
	private static string Type(Game game, params string[] lines)
	{
		// With no lines the result stays null, which is what Room relies on when it is given no
		// menu keys.
		string screen = null;
		foreach (string line in lines)
			screen = game.Do(line);
		return screen;
	}

	// A new game past the Splash and the Menu, its intro over; "down" at the menu plays in Spanish
	private static Game Room(params string[] menu)
	{
		Game game = new Game();
		// The first space only leaves the Splash. Any key does, as the Splash test shows.
		Type(game, "space");
		Type(game, menu);
		// With no menu key, the first of these spaces picks English, where the arrow starts at y
		// 0.3. The other six get through the intro.
		Type(game, "space", "space", "space", "space", "space", "space", "space");
		return game;
	}

	[Fact]
	public void SplashGoesToTheMenuOnAnyKeyOrAfterItsTime()
	{
		Assert.Contains("== Menu", Type(new Game(), "a"));
		Game game = new Game();
		// "wait 4.2" is 252 frames of 1/60 s, and the Splash must still be up. The extra 0.2 s (12
		// frames) must bring the Menu.
		Assert.DoesNotContain("== Menu", Type(game, "wait 4.2"));
		Assert.Contains("== Menu", Type(game, "wait 0.2"));
	}

	[Fact]
	public void MenuMovesTheArrowAndStartsWhatIsChosen()
	{
		Game game = new Game();
		Type(game, "space");
		// The arrow starts on the top item at y 0.3, as placed in Levels, so "up" leaves it there.
		Assert.Contains("Arrow (0.8, 0.3) |", Type(game, "up"));
		string screen = Type(game, "s");
		Assert.Contains("Arrow (0.8, 0) |", screen);
		Assert.Contains("sounds: selectSound", screen);
		// The first "down" reaches Credits at y -0.3, and the second cannot go lower.
		Assert.Contains("Arrow (0.8, -0.3) |", Type(game, "down", "down"));
		Assert.Contains("Arrow (0.8, 0) |", Type(game, "w"));
		// The arrow is on y 0, which is Español, so the room opens with its Spanish line.
		screen = Type(game, "return");
		Assert.Contains("== MainScene", screen);
		Assert.DoesNotContain("confirmSound", screen);
		Assert.Contains("¿Ya es de día?", Type(game, "space"));

		game = new Game();
		// The second space confirms English straight away, because the arrow has not moved from
		// it.
		screen = Type(game, "space", "space");
		Assert.Contains("confirmSound", screen);
		Assert.Contains("Morning already?", Type(game, "space"));

		Assert.Contains("== Credits", Type(new Game(), "space", "down", "down", "space"));
	}

	[Fact]
	public void CreditsShowAndActionGoesBackToTheMenu()
	{
		// Action still held as the credits open
		Game game = new Game();
		// "s", "s" move the arrow to Credits, and "space 5" holds Action for five frames, past the
		// moment the level changes.
		Assert.Contains("This is a game created by Example Studio for the Global Game Jam 2014", Type(game, "space", "s", "s", "space 5"));
		Assert.Contains("== Menu", Type(game, "space"));
	}

	[Fact]
	public void IntroTypesOneLineAtEachAction()
	{
		Game game = new Game();
		// The second space picks English. The intro's first screen shows only "..." on its own
		// line.
		Assert.Contains("\n...\n", Type(game, "space", "space"));
		string[] lines = { "Morning already?", "What a terrible headache...", "I can't remember anything about last night...", "The house is a bloody mess...", "WHAT HAPPENED HERE?" };
		foreach (string line in lines)
			Assert.Contains("\n" + line + "\n", Type(game, "space"));
		// A sixth space after the five lines clears the intro text.
		Assert.DoesNotContain("WHAT HAPPENED HERE?", Type(game, "space"));
	}

	// Picks the answer so many places down the list of the question the player faces
	private static string Pick(Game game, int down)
	{
		Type(game, "space", "wait 2");
		for (int i = 0; i < down; i++)
			Type(game, "down");
		return Type(game, "space");
	}

	[Fact]
	public void PlayerWalksOneAxisAtATimeFacesItsWayAndIsStopped()
	{
		Game game = new Game();
		Type(game, "space", "space");
		// The intro is still running, so holding "right" does not move the player.
		Assert.Contains("PlayerAnimator (0, 0) |", Type(game, "right 30"));
		Type(game, "space", "space", "space", "space", "space", "space");
		// 30 frames of 1/60 s make 0.5 s, so reaching 0.5 means one unit a second. A single axis
		// key also leaves the IdleRight bool set.
		Assert.Contains("PlayerAnimator (0.5, 0) IdleRight |", Type(game, "d 30"));
		Assert.Contains("PlayerAnimator (0.5, 0.5) IdleUp |", Type(game, "w 30"));
		// Calling Application.Frame directly skips the 120 idle frames that Do adds, so the
		// animator can be read while the keys are still held.
		for (int i = 0; i < 10; i++)
			Application.Frame("left", "down");
		for (int i = 0; i < 10; i++)
			Application.Frame("s");
		Animator animator = GameObject.FindWithTag("PlayerAnimator").GetComponent<Animator>();
		Assert.Equal(true, animator.parameters["IsMoving"]);
		Assert.Equal(false, animator.parameters["IdleUp"]);
		Assert.Equal(-1f, animator.parameters["MoveVer"]);
		Assert.Contains("PlayerAnimator (0.5, 0) IdleDown |", Type(game, "s 20"));
		// The knife's 0.3 box at x 0.8 and the player's 0.2 box may not come within 0.25 of each
		// other. The player therefore halts at 0.53, one 1/60 step short of 0.55.
		Assert.Contains("PlayerAnimator (0.53, 0) IdleRight |", Type(game, "right 60"));
	}

	[Fact]
	public void FootstepsSoundWhileWalking()
	{
		Game game = Room();
		Assert.Contains("footSteps x2", Type(game, "left 30"));
		Assert.DoesNotContain("footSteps", Type(game, "wait 1"));
	}

	[Fact]
	public void QuestionOpensWhenFacedAndAddsTheAnswerPicked()
	{
		Game game = Room("down");
		string screen = Type(game, "right 60");
		Assert.Contains("Exclamation (", screen);
		Assert.Contains("exclamationSound", screen);
		Assert.DoesNotContain("exclamationSound", Type(game, "left 1"));
		// After "left 1" the player faces away from the knife, so Action opens nothing.
		Assert.DoesNotContain("cuchillo", Type(game, "space", "wait 2"));
		screen = Type(game, "right 1", "space", "wait 2");
		Assert.Contains("Fade (0, 0) alpha 0.65", screen);
		// "> " marks the chosen answer, and the first one starts chosen.
		Assert.Contains("¿Qué te hace pensar este cuchillo?\n> Alguien intentó atacarme\nLo usé contra alguien\nLos cuchillos me hablan\nCocinamos juntos anoche\n", screen);
		Assert.Contains("selectSound", screen = Type(game, "up"));
		// "up" from the first answer wraps to the last one.
		Assert.Contains("\n> Cocinamos juntos anoche", screen);
		Assert.Contains("\n> Alguien intentó atacarme", Type(game, "down"));
		// One "down" from the first answer chooses the second, which is worth 200 to Taxi.
		screen = Type(game, "down", "space");
		Assert.Contains("confirmSound", screen);
		Assert.Contains("Taxi: 200", screen);
		Assert.DoesNotContain("cuchillo", screen);
		Assert.DoesNotContain("Exclamation (", screen);
		// Walking left for 30 frames from 0.53 moves the player 0.5, to 0.03.
		Assert.Contains("PlayerAnimator (0.03, 0)", Type(game, "left 30"));
		screen = Type(game, "right 30", "space", "wait 2");
		// The knife has been answered, so facing it again gives neither the exclamation nor the
		// question.
		Assert.DoesNotContain("Exclamation", screen);
		Assert.DoesNotContain("cuchillo", screen);
	}

	[Fact]
	public void ViewableElementShowsItsSentenceWhenFaced()
	{
		Game game = Room();
		Assert.DoesNotContain("A photo", Type(game, "space"));
		string screen = Type(game, "down 60", "space");
		Assert.Contains("Fade (0, 0) alpha 0.65", screen);
		Assert.Contains("\nA photo of us two. We look so happy in it.\n", screen);
		Assert.DoesNotContain("A photo", Type(game, "space"));
		Assert.DoesNotContain("A photo", Type(game, "left 1", "space"));
	}

	[Fact]
	public void ScoreDisplayShowsTheFiveScores()
	{
		Game game = Room();
		Assert.Contains("Policia: 0 - Psicologo: 0 - Pareja: 0 - Pasota: 0 - Taxi: 0", Type(game, "right 60"));
		// The knife is still faced, so Pick(game, 2) takes its third answer, worth 315 to the
		// psychologist.
		Assert.Contains("Policia: 0 - Psicologo: 315 - Pareja: 0 - Pasota: 0 - Taxi: 0", Pick(game, 2));
	}

	// Walks to the knife, the pills and the bottle in turn and picks so many places down each list
	private static string AnswerAll(Game game, int knife, int pills, int bottle)
	{
		Type(game, "right 60");
		Pick(game, knife);
		// 120 frames westward from near the knife carry the player across the room until the pills
		// at x -0.8 stop and face them.
		Type(game, "left 120");
		Pick(game, pills);
		// "right 33" brings x back near 0, under the bottle at (0, 0.8), and "up 60" walks to it
		// and faces it.
		Type(game, "right 33", "up 60");
		return Pick(game, bottle);
	}

	// Action, then time for the next line to type, until the Menu is back; returns all it printed
	private static string PlayOn(Game game)
	{
		string all = "";
		// The loop runs at most 20 rounds. Each round is Action plus its 120 frames, then 7 s (420
		// frames), and it stops once the Menu header has been printed.
		for (int i = 0; i < 20 && !all.Contains("== Menu"); i++)
			all += game.Do("space") + game.Do("wait 7");
		return all;
	}

	[Fact]
	public void FlatPhoneBlinksAndShowsItIsEmpty()
	{
		Game game = Room();
		Assert.Contains("EmptyBattery", Type(game, "wait 2"));
		string screen = Type(game, "down 60", "right 30", "space");
		// EmptyMessage was seen on some frame but is no longer visible when the screen prints, so
		// it appears only in the "shown meanwhile" line.
		Assert.Contains("shown meanwhile: EmptyMessage", screen);
		Assert.Contains("noBattery", screen);
		Assert.DoesNotContain("Exclamation", screen);
	}

	[Fact]
	public void PhoneRingsWhenTheLastQuestionIsAnswered()
	{
		Game game = Room();
		string screen = AnswerAll(game, 0, 0, 1);
		Assert.Contains("Ringing", screen);
		Assert.Contains("beepSound", screen);
		Assert.Contains("Exclamation (", Type(game, "down 90", "right 30"));
	}

	[Fact]
	public void CallPlaysTheEndingAndGoesBackToTheMenu()
	{
		Game game = Room();
		AnswerAll(game, 0, 0, 0);
		Assert.Contains("dialSound", Type(game, "down 90", "right 30", "space"));
		string screen = Type(game, "left 30", "wait 7");
		Assert.Contains("PlayerAnimator (0.52, -0.53)", screen);
		Assert.Contains("\nGood morning...\n", screen);
		// Find returns only live, active objects, so the Music object has been destroyed or
		// deactivated by this point.
		Assert.Null(GameObject.Find("Music"));
		string all = PlayOn(game);
		string[] parts = { "\nPolice?\n", "\nCan you send me an officer?\n", "\n·Click·\n", "PoliceEnding (", "Thanks to the information", "policeAudio", "\nThis is what YOU HAVE SEEN", "Retry (", "== Menu" };
		// Each part must appear after the one before it in the whole printed run.
		for (int i = 1; i < parts.Length; i++)
			Assert.True(all.IndexOf(parts[i - 1]) < all.IndexOf(parts[i]), parts[i]);
	}

	// The ending chosen by the points of these answers: police, taxi, psychologist (or men in black from 630), couple, pasota
	private static int Ending(params int[][] answers)
	{
		// This object is made outside a level build, so its Awake runs at once, inside
		// AddComponent.
		GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
		foreach (int[] p in answers)
		{
			Answer answer = new GameObject("Answer").AddComponent<Answer>();
			// As the asserts below show, p[0] to p[4] are police, psychologist, couple, pasota and
			// taxi. The returned number follows the order of finalImages in Levels, where 5 is
			// MenInBlackEnding.
			answer.SetValues(p[0], p[1], p[2], p[3], p[4], "", null, 1);
			manager.AddAnswer(answer);
		}
		return manager.CalculateFinalAnswer();
	}

	[Fact]
	public void HighestScoreChoosesTheEnding()
	{
		Assert.Equal(0, Ending(new[] { 200, 0, 0, 0, 0 }));
		// 315 + 314 = 629 stays the psychologist ending, while 315 + 315 = 630 turns it into men
		// in black.
		Assert.Equal(1, Ending(new[] { 0, 315, 0, 0, 0 }, new[] { 0, 314, 0, 0, 0 }));
		Assert.Equal(5, Ending(new[] { 0, 315, 0, 0, 0 }, new[] { 0, 315, 0, 0, 0 }));
		Assert.Equal(2, Ending(new[] { 0, 0, 200, 0, 0 }));
		Assert.Equal(3, Ending(new[] { 0, 0, 0, 200, 0 }));
		Assert.Equal(4, Ending(new[] { 0, 0, 0, 0, 200 }));
		// ties go to the first of police, psychologist, couple, pasota, taxi
		Assert.Equal(0, Ending(new[] { 630, 630, 630, 630, 630 }));
		// With police at 0, the psychologist's 630 ties the others and becomes men in black.
		Assert.Equal(5, Ending(new[] { 0, 630, 630, 630, 630 }));
		Assert.Equal(2, Ending(new[] { 0, 0, 200, 200, 200 }));
		Assert.Equal(3, Ending(new[] { 0, 0, 0, 200, 200 }));
	}

	[Fact]
	public void SecondGameEndsByItsOwnAnswers()
	{
		Game game = Room();
		AnswerAll(game, 0, 0, 0);
		Type(game, "down 90", "right 30", "space", "wait 7");
		PlayOn(game);
		// Back at the Menu, the first space picks English and the other six pass the intro, as in
		// Room.
		Type(game, "space", "space", "space", "space", "space", "space", "space");
		// Different answers from the first game must give the taxi ending, so no score is carried
		// over from that game.
		AnswerAll(game, 1, 1, 1);
		Type(game, "down 90", "right 30", "space", "wait 7");
		string all = PlayOn(game);
		Assert.Contains("TaxiEnding (", all);
		Assert.Contains("\nI need to take a flight right now. As far as possible.\n", all);
	}
}
