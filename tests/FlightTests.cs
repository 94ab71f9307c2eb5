/*
 * Checks the player's flight controls, the pause menu, the HUD, the floating unit bars and the
 * radar in the battle level. Tests fill Input.touches, Input.acceleration and Input.keysDown, run
 * frames, and then read transforms, textures and GUI.drawn, the record of drawn controls. Control
 * reaches the PlayerControl on the Main Camera, which gives access to the player, the joysticks
 * and the HUD.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FlightTests
{
	static PlayerControl Control => Play.Get<PlayerControl>("Main Camera");

	[Fact]
	public void PlayerFliesByJoysticksAndTiltWithTheChosenShip()
	{
		// The prefs are written before Load, so the spawned player takes this name and ship 2.
		PlayerPrefs.SetString("PlayerName", "Ace");
		PlayerPrefs.SetInt("PlayerShip", 2);
		UnityEngine.Random.seed = 5;
		Play.Load(1);
		var player = Control.Player;
		Assert.Equal("Ace", player.NickName);
		Assert.Equal("ship2", player.spr.sprite.name);
		var left = Control.LJOY_Texture.pixelInset;
		// The left touch sits on the top edge of the left joystick. The right touch taps the
		// centre of the right joystick, and the asserts below expect a recent shot.
		Input.touches = new[] { new Touch { position = left.center + new Vector2(0, left.height / 2) }, new Touch { position = Control.RJOY_Texture.pixelInset.center, tapCount = 1 } };
		// A tilt of 0.25 on x turns the ship; after 60 frames its heading lies between 320 and 340
		// degrees.
		Input.acceleration = new Vector3(0.25f, 0, 0);
		Play.Frames(60);
		Input.touches = new Touch[0];
		Input.acceleration = new Vector3(0, 0, 0);
		Assert.True(player.transform.position.y > -42);
		Assert.InRange(player.transform.rotation.eulerAngles.z, 320f, 340f);
		Assert.True(player.LastShotTime > Time.time - 0.5f);
		var camera = Control.transform.position;
		// The camera trails below the ship, above y -44, and sits at z -10.
		Assert.InRange(camera.y, -44f, player.transform.position.y - 0.1f);
		Assert.Equal(-10, camera.z);
	}

	[Fact]
	public void EscapePausesAndResumes()
	{
		Play.Load(1);
		// The first Escape pauses: timeScale becomes 0 and Vignetting intensity becomes 5.
		Input.keysDown.Add(KeyCode.Escape);
		Engine.Frame();
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(5, (Control.GetComponent(typeof(Vignetting)) as Vignetting).intensity);
		// The exit rect is saved now because the second Escape hides the menu. A third Escape
		// reopens it, and the click on that rect loads level 0.
		var exit = GUI.drawn.Single(d => d.text == "выход").rect;
		Input.keysDown.Add(KeyCode.Escape);
		Engine.Frame();
		Assert.Equal(1, Time.timeScale);
		Assert.DoesNotContain(GUI.drawn, d => d.text == "выход");
		Input.keysDown.Add(KeyCode.Escape);
		Engine.Frame();
		GUI.Click(exit.center.x, exit.center.y);
		Engine.Frame();
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void HudFollowsThePlayersRoundedValues()
	{
		Play.Load(1);
		// Values round to the nearest whole number: 57.4 gives health57 and 12.6 gives armour13.
		Control.Player.health = 57.4f;
		Control.Player.armour = 12.6f;
		Control.EnemysKilled = 3;
		Control.AlliesKilled = 1;
		Engine.Frame();
		Assert.Equal("health57", Control.HealthBAR.texture.name);
		Assert.Equal("armour13", Control.ArmourBAR.texture.name);
		Assert.Equal("3:1", Control.ShipCounter.text);
	}

	[Fact]
	public void BarsFollowTheirUnit()
	{
		Play.Load(1);
		var bot = Play.Get<Unit>("Red bot");
		// The Unit is disabled and faceForward switched on. After one frame, the bar's position
		// and forward are compared with the bot's.
		bot.enabled = false;
		(bot.HealthBAR.GetComponent(typeof(FollowTransform)) as FollowTransform).faceForward = true;
		bot.transform.position = new Vector3(7, 8, 0);
		bot.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
		Engine.Frame();
		Assert.Equal(bot.transform.position.ToString(), bot.HealthBAR.transform.position.ToString());
		Assert.Equal(bot.transform.forward.ToString(), bot.HealthBAR.transform.forward.ToString());
	}

	[Fact]
	public void BotBarsShowPercentagesAndTurnWithTheCamera()
	{
		Play.Load(1);
		var bot = Play.Get<Unit>("Red bot");
		bot.health = 50;
		bot.armour = 30;
		// The player's ship is tilted 30 degrees and disabled. Within 120 frames the bot's bars
		// turn to about the same z, and the player's own bar stays fully transparent.
		Control.Player.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 30));
		Control.Player.enabled = false;
		Play.Frames(120);
		Assert.Equal("HP50", bot.HealthBAR.sprite.name);
		Assert.Equal("AP30", bot.ArmourBAR.sprite.name);
		Assert.InRange(bot.HealthBAR.transform.rotation.eulerAngles.z, 27f, 31f);
		Assert.Equal(0, Control.Player.HealthBAR.color.a);
	}

	[Fact]
	public void RadarMarksTheFarBase()
	{
		Play.Load(1);
		Engine.Frame();
		var units = GameObject.FindGameObjectsWithTag("Unit");
		// One radar icon per unit, in tag order, must be active; icon 0 has type 0 and icon 2 has
		// type 1.
		Assert.All(units.Select((u, i) => Control.radar.Icon[i]), icon => Assert.True(icon.active));
		Assert.Equal(0, Control.radar.Icon[0].type);
		Assert.Equal(1, Control.radar.Icon[2].type);
		// Exactly one icon0 is drawn. It is red with rotation near 0, and after its unit is
		// destroyed the last icon goes inactive within 2 frames.
		var bases = GUI.drawn.Where(d => d.texture && d.texture.name == "icon0").ToList();
		var marker = Assert.Single(bases);
		Assert.Equal(Color.red, marker.color);
		Assert.InRange(marker.rotation, -1f, 1f);
		Object.Destroy(units.Last());
		Play.Frames(2);
		Assert.False(Control.radar.Icon[units.Length - 1].active);
	}
}
