// The host's part: builds level 0 (the title menu) and level 1 (the battle) in code, as their scene files would.
using System.Linq;
using UnityEngine;

/// <summary>
/// Program registers Title and Battle in Application.levels as builders 0 and 1. Engine.Load runs a
/// builder after removing every object of the old scene, then wakes the new objects, so these
/// methods only create objects and set fields.
/// </summary>
public static class Levels
{
	/// <summary>
	/// ShipCount sets the length of the ship texture and sprite arrays. Program places its slider
	/// click at ship / (ShipCount - 1), so ShipCount must stay above 1. BotsPerTeam bots fly for
	/// each side, in addition to the player on green and one base per team.
	/// </summary>
	public const int ShipCount = 3, BotsPerTeam = 3;

	static T[] Blank<T>(string prefix, int count) where T : Object, new()
	{
		// Makes count placeholder assets named prefix plus index. For example,
		// Blank<Texture>("ship", 3) gives ship0, ship1 and ship2. Object.ToString returns the
		// name, so these names are what the printed output shows.
		return Enumerable.Range(0, count).Select(i => new T { name = prefix + i }).ToArray();
	}

	public static void Title()
	{
		var title = new GameObject("Title");
		title.transform.position = new Vector3(-10, 3, 0);
		title.AddComponent<TextMesh>();
		var script = title.AddComponent<Title>();
		script.loader = new GameObject("loader").AddComponent<GUITexture>();
		script.loader_bg = new GameObject("loader_bg").AddComponent<GUITexture>();
		// The previews are ship0 to ship2, one for each selectable ship.
		script.ships = Blank<Texture>("ship", ShipCount);
		var news = new GameObject("NewsLine");
		var line = news.AddComponent<NewsLine>();
		line.nl_bg = news.AddComponent<GUITexture>();
		// Program reads the news text through GetComponent on NewsLine, which finds this GUIText
		// because it is the only one on that object.
		line.nl_Text = news.AddComponent<GUIText>();
		// Makes three planks at y = 1, 0 and -1, each with its own button holding the plank's
		// transform. Program follows Plank0, the one at y = 1.
		for (int i = 0; i < 3; i++)
		{
			var plank = new GameObject("Plank" + i);
			plank.transform.position = new Vector3(-0.2f, 1 - i, 0);
			new GameObject("Button" + i).AddComponent<Button>().Plank = plank.transform;
		}
		new GameObject("ButtonManager").AddComponent<ButtonManager>();
	}

	public static void Battle()
	{
		// Bullets share their team's layer, and the project settings let a layer skip itself.
		Physics2D.IgnoreLayerCollision(12, 12);
		// Ship puts red (team 1) on layer 12 and green (team 0) on layer 9. The ignored pairs sit
		// in a static set that a level load does not clear, so building the battle again adds
		// nothing new.
		Physics2D.IgnoreLayerCollision(9, 9);
		// The feed lines are numbered from 1, and Program reads KillLog#1 by that name.
		for (int i = 1; i <= 5; i++)
			new GameObject("KillLog#" + i).AddComponent<GUIText>();
		new GameObject("WINNER").AddComponent<GUIText>();
		// Every ship, the bases included, shares these three arrays, and Ship reads them by
		// position: 0 is ship types, 1 is HP, 2 is AP. HP and AP have 101 entries, so indices 0
		// through 100 exist.
		var sprites = new[] { Blank<Sprite>("ship", ShipCount), Blank<Sprite>("HP", 101), Blank<Sprite>("AP", 101) };
		// Red (team 1) and green (team 0) bases are built before any ship; Base puts them at y =
		// 55 and y = -55.
		Base("base_RED", 1, sprites);
		Base("base_GREEN", 0, sprites);
		// The player flies for green at (0, -45), right under the camera placed below.
		var player = Ship("Player", 0, 0, -45, sprites);
		player.Bot = false;
		// Red bots go to x = i * 6 - 6, giving -6, 0 and 6 at y = 40. Green bots go to x = -3, 3
		// and 9 at y = -40.
		for (int i = 0; i < BotsPerTeam; i++)
		{
			Ship("Red bot", 1, i * 6 - 6, 40, sprites).gameObject.AddComponent<AI_Controller>();
			Ship("Green bot", 0, i * 6 - 3, -40, sprites).gameObject.AddComponent<AI_Controller>();
		}
		// The tag lets Camera.main find this object, and Program reaches PlayerControl through
		// Camera.main.
		var camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.transform.position = new Vector3(0, -45, -10);
		// The screen's height spans 2 * 20 = 40 world units. On the 768-pixel screen that is 19.2
		// pixels per unit.
		camera.AddComponent<Camera>().orthographicSize = 20;
		var control = camera.AddComponent<PlayerControl>();
		control.Player = player;
		control.JoyLeft = Stick("JoyLeft");
		control.JoyRight = Stick("JoyRight");
		control.HealthBAR = new GameObject("HealthHUD").AddComponent<GUITexture>();
		control.ArmourBAR = new GameObject("ArmourHUD").AddComponent<GUITexture>();
		control.Health_HB = Blank<Texture>("health", 101);
		control.Armour_HB = Blank<Texture>("armour", 101);
		control.ShipCounter = new GameObject("ShipCounter").AddComponent<GUIText>();
		control.radar = camera.AddComponent<RADAR>();
		control.radar.icons = Blank<Texture>("icon", 2);
		// Fills every slot of the radar's Icon array with a fresh mapIcon, so no slot is left
		// null.
		for (int i = 0; i < control.radar.Icon.Length; i++)
			control.radar.Icon[i] = new mapIcon();
		camera.AddComponent<Vignetting>();
		// Program finds this object by the name Game to check GameOver.
		new GameObject("Game").AddComponent<GAME_DestBase>();
	}

	/// <summary>
	/// Joystick looks up its GUITexture with GetComponent in each Update, so the texture must sit
	/// on the same object.
	/// </summary>
	static Joystick Stick(string name)
	{
		var stick = new GameObject(name);
		stick.AddComponent<GUITexture>();
		return stick.AddComponent<Joystick>();
	}

	static Unit Ship(string name, int team, float x, float y, Sprite[][] sprites)
	{
		// Team 1 is red on layer 12, and any other team is green on layer 9. Bullets share these
		// layers, so the ignored layer pairs in Battle keep a team's bodies from reporting hits on
		// each other.
		var ship = new GameObject(name) { tag = "Unit", layer = team == 1 ? 12 : 9 };
		ship.transform.position = new Vector3(x, y, 0);
		// Red ships turn 180 degrees about z, so they face the green side.
		ship.transform.rotation = Quaternion.Euler(new Vector3(0, 0, team == 1 ? 180 : 0));
		ship.AddComponent<SpriteRenderer>().color = team == 1 ? Color.red : Color.green;
		ship.AddComponent<BoxCollider2D>();
		// Rigidbody2D.Step scales velocity by 1 / (1 + dt * drag). At dt = 1/60 that is 6/7, about
		// 0.857, each frame.
		ship.AddComponent<Rigidbody2D>().drag = 10;
		var unit = ship.AddComponent<Unit>();
		unit.Team = team;
		unit.armour = 100;
		unit.WeapSFX = ship.AddComponent<AudioSource>();
		unit.SFX = Blank<AudioClip>("sound", 2);
		unit.ShipType = sprites[0];
		unit.HP_sprite = sprites[1];
		unit.AP_sprite = sprites[2];
		// Each ship gets its own bullet prefab. The prefab flag keeps it out of Engine.objects, so
		// it is never updated or hit and serves only as a template to copy.
		var bullet = Projectile(1);
		var shot = bullet.AddComponent<Bullet>();
		// The effect prefabs are empty objects that stay out of the scene.
		shot.Effect_BLOW = new GameObject("explosion", true);
		shot.Effect_REC = new GameObject("spark", true);
		unit._bullet = bullet;
		unit.HealthBAR = Bar("HealthBAR", ship.transform);
		unit.ArmourBAR = Bar("ArmourBAR", ship.transform);
		return unit;
	}

	static void Base(string name, int team, Sprite[][] sprites)
	{
		// A base is a ship with changed fields, placed at y = 55 for red and y = -55 for green.
		var unit = Ship(name, team, 0, team == 1 ? 55 : -55, sprites);
		unit.IsBASE = true;
		unit.health = unit.MaxHealth = 1000;
		unit.armour = 0;
		(unit.GetComponent(typeof(BoxCollider2D)) as BoxCollider2D).size = new Vector2(6, 6);
		for (int i = 0; i < 4; i++)
		{
			var turret = new GameObject(name + " turret");
			// Integer division places the four turrets 4 units off each axis. i = 0 gives (-4,
			// -4), 1 gives (4, -4), 2 gives (-4, 4) and 3 gives (4, 4).
			turret.transform.position = unit.transform.position + new Vector3(i % 2 * 8 - 4, i / 2 * 8 - 4, 0);
			turret.transform.rotation = unit.transform.rotation;
			// The turret has a body but no collider, so Physics2D moves it yet never reports a
			// collision for it.
			turret.AddComponent<Rigidbody2D>();
			var script = turret.AddComponent<BaseTurret>();
			script.Team = team;
			script.WeapSFX = turret.AddComponent<AudioSource>();
			script.SFX = Blank<AudioClip>("turret sound", 1);
			// AddRelativeForce divides by mass, so the same force gives a turret bullet of mass
			// 0.1 ten times the speed of a ship bullet of mass 1.
			script._bullet = Projectile(0.1f);
			var shot = script._bullet.AddComponent<TurretBullet>();
			shot.Effect_BLOW = new GameObject("explosion", true);
			shot.Effect_REC = new GameObject("spark", true);
			// This fills turrets slots 0 to 3.
			unit.turrets[i] = script;
		}
	}

	static GameObject Projectile(float mass)
	{
		var bullet = new GameObject("bullet", true);
		bullet.AddComponent<SpriteRenderer>();
		bullet.AddComponent<Rigidbody2D>().mass = mass;
		bullet.AddComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.3f);
		return bullet;
	}

	/// <summary>
	/// Returns the renderer, which the ship stores as its health or armour bar.
	/// </summary>
	static SpriteRenderer Bar(string name, Transform target)
	{
		var bar = new GameObject(name);
		var follow = bar.AddComponent<FollowTransform>();
		// Only the position is followed: Unit.Update turns the bar with the camera.
		follow.targetTransform = target;
		return bar.AddComponent<SpriteRenderer>();
	}
}
