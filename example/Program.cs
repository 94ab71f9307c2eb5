// The host's part: plays both levels with scripted input and prints what the screen shows.
using System;
using System.Linq;
using UnityEngine;

static class Program
{
	/// <summary>
	/// GUI.drawn holds only the controls drawn in the last OnGUI pass. First throws when no control
	/// in that pass shows the text.
	/// </summary>
	static GUI.Drawn Find(string text) => GUI.drawn.First(d => d.text == text);

	/// <summary>
	/// Clicks at fraction x of the control's width, at half its height, then runs one frame so the
	/// next OnGUI pass takes the click.
	/// </summary>
	static void Click(GUI.Drawn control, float x = 0.5f)
	{
		GUI.Click(control.rect.x + control.rect.width * x, control.rect.y + control.rect.height / 2);
		Engine.Frame();
	}

	static void Main(string[] args)
	{
		// With no arguments the default name is used, and the ship index defaults to 2.
		string name = args.Length > 0 ? args[0] : "Captain Starlight of Andromeda";
		int ship = args.Length > 1 ? int.Parse(args[1]) : 2;
		// A fixed seed makes every run's random choices repeat.
		UnityEngine.Random.seed = 1;
		// LoadLevel only queues the level, so the builder runs at the end of the first Frame. The
		// Find calls below need that frame to have run.
		Application.levels[0] = Levels.Title;
		Application.levels[1] = Levels.Battle;
		Application.LoadLevel(0);
		Engine.Frame();

		var title = GameObject.Find("Title").transform;
		var plank = GameObject.Find("Plank0").transform;
		var news = GameObject.Find("NewsLine").GetComponent(typeof(GUIText)) as GUIText;
		string shown = "";
		// The loop runs 2501 frames, about 41.7 seconds at 1/60 second a frame.
		for (int frame = 0; frame <= 2500; frame++)
		{
			if (frame % 40 == 0 && frame <= 80)
				Console.WriteLine($"title x = {title.position.x:0.00}, first plank x = {plank.position.x:0.000}, news at {news.pixelOffset.x:0.0} px");
			// The assignment inside the string updates shown, so each new news text prints once.
			if (news.text != shown)
				Console.WriteLine($"news line: {shown = news.text}");
			Engine.Frame();
		}

		Click(Find("ОПЦИИ"));
		Click(GUI.drawn.First(d => d.kind == "TextField"));
		Console.WriteLine("options: " + string.Join(", ", GUI.drawn.Select(d => d.kind + " " + (d.text ?? d.texture.name))));
		// Twenty backspaces clear up to 20 characters already in the focused field before the name
		// is typed.
		GUI.Type(new string('\b', 20) + name);
		Engine.Frame();
		// The click lands at fraction ship / (ShipCount - 1) across the slider. Ship 2 gives 2 / 2
		// = 1, the right edge, and ship 1 gives 0.5, the middle.
		Click(GUI.drawn.First(d => d.kind == "Slider"), ship / (float)(Levels.ShipCount - 1));
		Engine.Frame();
		Console.WriteLine($"name field: {GUI.drawn.First(d => d.kind == "TextField").text}; preview: {GUI.drawn.First(d => d.kind == "Texture").texture}");
		Click(Find("НАЗАД"));
		Console.WriteLine($"PlayerPrefs: PlayerName = {PlayerPrefs.GetString("PlayerName", "")}, PlayerShip = {PlayerPrefs.GetInt("PlayerShip", -1)}");
		Engine.Frame();
		Console.WriteLine("menu: " + string.Join(", ", GUI.drawn.Where(d => d.kind == "Button").Select(d => d.text)));

		Click(Find("ИГРАТЬ"));
		var loader = GameObject.Find("loader").GetComponent(typeof(GUITexture)) as GUITexture;
		// Prints the loading bar once a frame until level 1 has replaced the title.
		while (Application.loadedLevel == 0)
		{
			Console.WriteLine($"loading bar: {loader.pixelInset.width} of {Screen.width} px");
			Engine.Frame();
		}
		Battle();

		Engine.Frame();
		Console.WriteLine("back at the title: " + string.Join(", ", GUI.drawn.Where(d => d.kind == "Button").Select(d => d.text)));
		Click(Find("ВЫХОД"));
		Console.WriteLine($"Application.Quit called: {Application.quit}");
	}

	static void Battle()
	{
		Console.WriteLine("level 1 loaded: the battle");
		var control = Camera.main.GetComponent(typeof(PlayerControl)) as PlayerControl;
		var game = GameObject.Find("Game").GetComponent(typeof(GAME_DestBase)) as GAME_DestBase;
		var feed = GameObject.Find("KillLog#1").GetComponent(typeof(GUIText)) as GUIText;
		var winner = GameObject.Find("WINNER").GetComponent(typeof(GUIText)) as GUIText;
		Engine.Frame();
		Vector2 left = control.LJOY_Texture.pixelInset.center, right = control.RJOY_Texture.pixelInset.center;
		// The touch lies 0.45 of the stick's height above its centre. Joystick divides by half the
		// height, so it reads y = 0.9, nearly full forward.
		var forward = new Touch { position = left + new Vector2(0, control.LJOY_Texture.pixelInset.height * 0.45f) };
		string lastKill = "";
		int frame = 0;
		// The cap of 600 * 60 frames is 600 simulated seconds.
		for (; frame < 600 * 60 && !game.GameOver; frame++)
		{
			int second = frame / 60;
			// The right stick is held each frame and tapped on every 20th frame, three times a
			// second.
			Input.touches = new[] { forward, new Touch { position = right, tapCount = frame % 20 == 0 ? 1 : 0 } };
			// The tilt is 0.2 during every sixth second (0, 6, 12 and so on) and 0 otherwise.
			Input.acceleration = new Vector3(second % 6 == 0 ? 0.2f : 0, 0, 0);
			// Escape goes down at frames 300 and 420, the 5th and 7th seconds. Engine.Frame clears
			// keysDown, so each press lasts one frame.
			if (frame == 300 || frame == 420)
				Input.keysDown.Add(KeyCode.Escape);
			Engine.Frame();
			if (frame == 300 || frame == 420)
				Console.WriteLine($"Escape: paused = {control.pause}, timeScale = {Time.timeScale}, выход button shown: {GUI.drawn.Any(d => d.text == "выход")}");
			if (feed.text != lastKill)
				Console.WriteLine($"[{Time.time:0.0}s] kill feed: {lastKill = feed.text} ({feed.color})");
			// A report prints every 1200 frames, once every 20 simulated seconds.
			if (frame % 1200 == 0)
				Report(control);
		}
		// When no base falls in time, Escape opens the pause menu so its выход button can be
		// clicked.
		if (!game.GameOver)
		{
			Console.WriteLine($"no base fell within {frame / 60} simulated seconds");
			Input.keysDown.Add(KeyCode.Escape);
			Engine.Frame();
			Click(Find("выход"));
			return;
		}
		Engine.Frame();
		Report(control);
		Console.WriteLine($"[{Time.time:0.0}s] match over: WINNER reads \"{winner.text}\" in {winner.color}");
		Click(Find("выход"));
	}

	static void Report(PlayerControl control)
	{
		Console.WriteLine($"[{Time.time:0.0}s] objectives: " + string.Join(" | ", GUI.drawn.Where(d => d.kind == "Label").Select(d => d.text)));
		Console.WriteLine($"  counter {control.ShipCounter.text}; HUD {control.HealthBAR.texture} / {control.ArmourBAR.texture}; player {control.Player.NickName} flies {control.Player.spr.sprite} at {control.Player.transform.position}");
		var markers = GUI.drawn.Where(d => d.kind == "Texture").ToList();
		Console.WriteLine($"  radar: {markers.Count} markers: " + string.Join(", ", markers.Take(4).Select(d => $"{d.texture} {d.rotation:0}° {d.color}")));
	}
}
