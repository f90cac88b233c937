using UnityEngine;
using Xunit;

// Each job played through the host's levels, as a player types it
public class GameTests
{
	// Types each line and returns what the game printed after the last
	private static string Type(Game game, params string[] lines)
	{
		string screen = null;
		foreach (string line in lines)
			screen = game.Do(line);
		return screen;
	}

	// A new game past the Splash and the Menu, its intro over; "down" at the menu plays in Spanish
	private static Game Room(params string[] menu)
	{
		Game game = new Game();
		Type(game, "space");
		Type(game, menu);
		Type(game, "space", "space", "space", "space", "space", "space", "space");
		return game;
	}

	[Fact]
	public void SplashGoesToTheMenuOnAnyKeyOrAfterItsTime()
	{
		Assert.Contains("== Menu", Type(new Game(), "a"));
		Game game = new Game();
		Assert.DoesNotContain("== Menu", Type(game, "wait 4.2"));
		Assert.Contains("== Menu", Type(game, "wait 0.2"));
	}

	[Fact]
	public void MenuMovesTheArrowAndStartsWhatIsChosen()
	{
		Game game = new Game();
		Type(game, "space");
		Assert.Contains("Arrow (0.8, 0.3) |", Type(game, "up"));
		string screen = Type(game, "s");
		Assert.Contains("Arrow (0.8, 0) |", screen);
		Assert.Contains("sounds: selectSound", screen);
		Assert.Contains("Arrow (0.8, -0.3) |", Type(game, "down", "down"));
		Assert.Contains("Arrow (0.8, 0) |", Type(game, "w"));
		screen = Type(game, "return");
		Assert.Contains("== MainScene", screen);
		Assert.DoesNotContain("confirmSound", screen);
		Assert.Contains("¿Ya es de día?", Type(game, "space"));

		game = new Game();
		screen = Type(game, "space", "space");
		Assert.Contains("confirmSound", screen);
		Assert.Contains("Morning already?", Type(game, "space"));

		Assert.Contains("== Credits", Type(new Game(), "space", "down", "down", "space"));
	}

	[Fact]
	public void CreditsShowAndActionGoesBackToTheMenu()
	{
		Game game = new Game();
		Assert.Contains("This is a game created by Example Studio for the Global Game Jam 2014", Type(game, "space", "s", "s", "space"));
		Assert.Contains("== Menu", Type(game, "space"));
	}

	[Fact]
	public void IntroTypesOneLineAtEachAction()
	{
		Game game = new Game();
		Assert.Contains("\n...\n", Type(game, "space", "space"));
		string[] lines = { "Morning already?", "What a terrible headache...", "I can't remember anything about last night...", "The house is a bloody mess...", "WHAT HAPPENED HERE?" };
		foreach (string line in lines)
			Assert.Contains("\n" + line + "\n", Type(game, "space"));
		Assert.DoesNotContain("WHAT HAPPENED HERE?", Type(game, "space"));
	}
}
