/*
 * Exercises shooting, damage, kills, respawn, turrets and the kill feed in the battle level. Most
 * tests load the level, place units at known spots, run frames, then read unit fields and the five
 * KillLog GUIText lines. Duel scripts one shot at a victim with chosen armour and health. The
 * static player and victim fields carry its two units to the asserts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests
{
	static Unit player, victim;

	// A red bot without its AI, out in open space with the player, away from the turrets and the
	// other ships.
	static void Duel(float armour, float health)
	{
		// This name is what the kill feed prints for the shooter.
		PlayerPrefs.SetString("PlayerName", "Ace");
		Play.Load(1);
		player = Play.Get<Unit>("Player");
		victim = Play.Get<Unit>("Red bot");
		victim.AISCR.enabled = false;
		player.transform.position = new Vector3(200, 0, 0);
		// The victim sits 3 units above the player. Forty frames run before the single Fire, and
		// ten after it for the bullet to arrive.
		victim.transform.position = new Vector3(200, 3, 0);
		victim.armour = armour;
		victim.health = health;
		Play.Frames(40);
		player.Fire();
		Play.Frames(10);
	}

	/// <summary>
	/// KillLog#1 holds the newest line and KillLog#5 the oldest.
	/// </summary>
	static string[] Feed => Enumerable.Range(1, 5).Select(i => Play.Get<GUIText>("KillLog#" + i).text).ToArray();

	[Fact]
	public void BulletTakesArmourBeforeHealth()
	{
		// Traced: the bullet deals 10. Armour 5 absorbs 5 and drops to 0, and the other 5 takes
		// health from 100 to 95.
		Duel(5, 100);
		Assert.Equal(0, victim.armour);
		Assert.Equal(95, victim.health);
	}

	[Fact]
	public void ShotKeepsTheShootersVelocity()
	{
		Play.Load(1);
		var bot = Play.Get<Unit>("Red bot");
		bot.rigidbody2D.velocity = new Vector2(-6, 0);
		// Clearing the last shot time keeps Fire from being held back.
		bot.LastShotTime = -1;
		bot.Fire();
		var shot = GameObject.FindGameObjectsWithTag("Bullet").Last();
		// The bullet keeps the shooter's (-6, 0) and adds 30 along the bot's facing, which here
		// points down the y axis.
		Assert.Equal("(-6.0, -30.0)", shot.rigidbody2D.velocity.ToString());
	}

	[Fact]
	public void KillHidesTheShipFeedsAndCounts()
	{
		// No armour and 5 health, so the one bullet kills.
		Duel(0, 5);
		Assert.False(victim.SR.enabled || victim.BC2D.enabled);
		Assert.Equal("Ace убил " + victim.NickName, Feed[0]);
		// The line is coloured by the victim's team: a red-team victim gives green.
		Assert.Equal(Color.green, Play.Get<GUIText>("KillLog#1").color);
		Assert.Equal((1, 1), (player.kills, victim.loses));
		// The counter reads enemies killed, then allies lost.
		Assert.Equal("1:0", Play.Get<PlayerControl>("Main Camera").ShipCounter.text);
	}

	[Fact]
	public void RespawnComesAfterRespawnTimeAtTheTeamsSpawn()
	{
		Play.Load(1);
		var red = Play.Get<Unit>("Red bot");
		var green = Play.Get<Unit>("Player");
		red.MaxHealth = 50;
		// A kill with no killer. Both ships then wait out the respawn, which these frame counts
		// pin between 599 and 601 frames.
		red.Kill(false, null);
		green.Kill(false, null);
		Play.Frames(599);
		Assert.Equal(0, red.health);
		Play.Frames(2);
		Assert.Equal("HP100", red.HealthBAR.sprite.name);
		// Health returns as MaxHealth, so 50 of 50 reads HP100. Armour returns at 100. Red spawns
		// at (0,45) facing 180 degrees, green at (0,-45) facing 0.
		Assert.Equal((50f, 100f, "(0.0, 45.0, 0.0)", 180f), (red.health, red.armour, red.transform.position.ToString(), red.transform.rotation.eulerAngles.z));
		Assert.Equal(("(0.0, -45.0, 0.0)", 0f), (green.transform.position.ToString(), green.transform.rotation.eulerAngles.z));
		Assert.True(red.AISCR.enabled && red.SR.enabled && red.BC2D.enabled);
	}

	[Fact]
	public void TurretAndUnknownKillsCreditNoShip()
	{
		Play.Load(1);
		var turret = Play.Get<Unit>("base_RED").turrets[0];
		var ship = Play.Get<Unit>("Player");
		// TransformPoint puts the ship 10 units along the turret's own local y axis.
		ship.transform.position = turret.transform.TransformPoint(new Vector3(0, 10, 0));
		ship.armour = 0;
		ship.health = 1;
		Play.Frames(120);
		// A turret kill credits no ship, yet counts a loss for the victim and one AlliesKilled for
		// the player's side.
		Assert.Equal(ship.NickName + " убит турелью", Feed[0]);
		Assert.Equal(1, ship.loses);
		Assert.Equal(1, Play.Get<PlayerControl>("Main Camera").AlliesKilled);
		// The ship is already dead from the turret; this killer-less Kill writes the plain line,
		// and loses stays at 1.
		ship.Kill(false, null);
		Assert.Equal(ship.NickName + " убит", Feed[0]);
		Assert.Equal(1, ship.loses);
	}

	[Fact]
	public void FeedKeepsFiveLinesColouredByTheVictimsTeam()
	{
		Play.Load(1);
		var units = GameObject.FindGameObjectsWithTag("Unit").Select(u => u.GetComponent(typeof(Unit)) as Unit).ToArray();
		// Six kills for five lines: the first kill is pushed off, leaving units 1 to 5, newest
		// first.
		foreach (var unit in units.Take(6))
			unit.Kill(false, null);
		Assert.Equal(units.Skip(1).Take(5).Reverse().Select(u => u.NickName + " убит"), Feed);
		var colours = Enumerable.Range(1, 5).Select(i => Play.Get<GUIText>("KillLog#" + i).color);
		Assert.Equal(units.Skip(1).Take(5).Reverse().Select(u => u.Team == 0 ? Color.red : Color.green), colours);
	}

	[Fact]
	public void TurretTurnsToItsTargetAndFiresEveryFireRate()
	{
		Play.Load(1);
		var turret = Play.Get<Unit>("base_RED").turrets[0];
		var ship = Play.Get<Unit>("Player");
		// (10,10) in turret space lies 45 degrees off its y axis, so the turret has to turn before
		// its angle settles within 10 degrees.
		ship.transform.position = turret.transform.TransformPoint(new Vector3(10, 10, 0));
		var shots = Enumerable.Range(0, 120).Select(i =>
		{
			Engine.Frame();
			return turret.LastShotTime;
		}).Where(t => t > 0).Distinct().ToArray();
		Assert.True(turret.target == ship.transform);
		Assert.InRange(turret.angle, -10f, 10f);
		Assert.True(shots.Length >= 2);
		// Consecutive distinct shot times must be 0.3 to 0.32 seconds apart.
		Assert.All(shots.Zip(shots.Skip(1), (a, b) => b - a), gap => Assert.InRange(gap, 0.3f, 0.32f));
	}
}
