// The Unity player's part: runs the game's frames from typed lines and shows what the screen shows and what plays.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public class Game
{
	private string _level;
	private HashSet<string> _seen = new HashSet<string>();

	public Game()
	{
		Levels.Register();
		Application.Start("Splash");
	}

	// "KEY [FRAMES]" holds a key, then runs on about two seconds; "wait SECONDS" runs on with no key held
	public string Do(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length > 0 && words[0] == "wait")
		{
			this.Run((int)(float.Parse(words[1], CultureInfo.InvariantCulture) * 60));
		}
		else if (words.Length > 0)
		{
			this.Run(words.Length > 1 ? int.Parse(words[1]) : 1, words[0]);
			this.Run(120);
		}
		return this.View();
	}

	private void Run(int frames, params string[] keys)
	{
		for (int i = 0; i < frames; i++)
		{
			string level = Application.loadedLevelName;
			Application.Frame(keys);
			// a level just built has not started, nor been shown
			if (Application.loadedLevelName == level)
				this._seen.UnionWith(Visible().Select(s => s.gameObject.name));
		}
	}

	// Sprites on active objects, enabled and not wholly faded out
	private static SpriteRenderer[] Visible() => GameObject.FindObjectsOfType<SpriteRenderer>().Where(s => s.enabled && s.material.color.a > 0).ToArray();

	// The level when it changes, the sprites, what showed and went meanwhile, the texts from top to bottom and the sounds
	public string View()
	{
		StringBuilder screen = new StringBuilder();
		if (Application.loadedLevelName != this._level)
			screen.AppendLine("== " + (this._level = Application.loadedLevelName));
		SpriteRenderer[] sprites = Visible();
		screen.AppendLine(string.Join(" | ", sprites.Select(Describe)));
		string[] gone = this._seen.Except(sprites.Select(s => s.gameObject.name)).ToArray();
		if (gone.Length > 0)
			screen.AppendLine("shown meanwhile: " + string.Join(", ", gone));
		this._seen.Clear();
		var texts = GUI.labels.Select(l => (y: l.rect.y, x: l.rect.x, l.text)).Concat(GameObject.FindObjectsOfType<GUIText>()
			.Select(t => (y: (1 - t.transform.position.y) * Screen.height, x: t.transform.position.x * Screen.width, t.text)));
		foreach (var row in texts.Where(t => !string.IsNullOrEmpty(t.text)).GroupBy(t => t.y).OrderBy(r => r.Key))
			screen.AppendLine(string.Join(" ", row.OrderBy(t => t.x).Select(t => t.text)));
		if (AudioSource.played.Count > 0)
			screen.AppendLine("sounds: " + string.Join(", ", AudioSource.played.GroupBy(n => n).Select(n => n.Count() > 1 ? n.Key + " x" + n.Count() : n.Key)));
		AudioSource.played.Clear();
		return screen.ToString();
	}

	// Name and place, the alpha when see-through, and what is set on its animator
	private static string Describe(SpriteRenderer sprite)
	{
		Vector2 at = sprite.transform.position;
		// rounded, and no "-0"
		string text = string.Format(CultureInfo.InvariantCulture, "{0} ({1}, {2})", sprite.gameObject.name, Math.Round(at.x, 2) + 0.0, Math.Round(at.y, 2) + 0.0);
		if (sprite.material.color.a < 1)
			text += string.Format(CultureInfo.InvariantCulture, " alpha {0:0.##}", sprite.material.color.a);
		Animator animator = sprite.GetComponent<Animator>();
		if (animator != null)
			foreach (var p in animator.parameters.Where(p => !p.Value.Equals(false) && !p.Value.Equals(0f)))
				text += p.Value is bool ? " " + p.Key : string.Format(CultureInfo.InvariantCulture, " {0}={1}", p.Key, p.Value);
		return text;
	}
}
