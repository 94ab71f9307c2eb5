/*
 * Drives the Red bot's AI_Controller in the battle level and judges it by what it leaves behind:
 * the target it picks, its rigidbody velocity and its unit's LastShotTime. The first test lets
 * whole frames run until a target appears. The second calls Update directly once per Step, so each
 * ship position is judged on its own.
 */
using UnityEngine;
using Xunit;

public class BotTests
{
	[Fact]
	public void BotFindsAnEnemyTurnsToItAndFires()
	{
		// A fixed seed makes the bot's Random-based choices repeat from run to run.
		UnityEngine.Random.seed = 2;
		Play.Load(1);
		var bot = Play.Get<AI_Controller>("Red bot");
		var ship = Play.Get<Unit>("Player");
		bot.transform.position = new Vector3(300, 0, 0);
		ship.transform.position = new Vector3(315, 0, 0);
		bot.target = null;
		// With the target cleared and LastSearchRange at 0, the bot starts its search from
		// nothing. The loop stops at the first frame that sets a target, or after 100 frames.
		bot.LastSearchRange = 0;
		for (int i = 0; i < 100 && !bot.target; i++)
			Engine.Frame();
		Assert.True(bot.target == ship.transform);
		Play.Frames(120);
		// It fires only once turned within 5 degrees of the target.
		Assert.True(bot.MyUnit.LastShotTime > 0);
		// The ship starts 15 units away; after 120 frames the bot holds it 4 to 8 units off.
		Assert.InRange(Vector2.Distance(bot.transform.position, ship.transform.position), 4f, 8f);
	}

	[Fact]
	public void BotKeepsItsBandsFiresOnlyWhenAlignedAndNearAndDropsTargets()
	{
		Play.Load(1);
		var bot = Play.Get<AI_Controller>("Red bot");
		var body = bot.rigidbody2D;
		var ship = Play.Get<Unit>("Player");
		bot.transform.position = new Vector3(300, 0, 0);
		bot.transform.rotation = Quaternion.identity;
		bot.Shooting = true;
		float lastShot = -1;
		// Each call resets everything that one Update reads. The ship sits at (x, y) from the bot,
		// velocity is zero, and LastShotTime goes back to -1, so a shot shows as LastShotTime
		// equal to Time.time.
		void Step(float x, float y)
		{
			ship.transform.position = new Vector3(300 + x, y, 0);
			bot.target = ship.transform;
			bot.LastSearchRange = 45;
			body.velocity = Vector2.zero;
			bot.MyUnit.LastShotTime = lastShot;
			bot.Update();
		}
		// With the bot facing up, a ship at 10 draws it forward (0,1), at 3 backs it off (0,-1),
		// and at 6 slides it sideways (1,0).
		Step(0, 10);
		Assert.Equal("(0.0, 1.0)", body.velocity.ToString());
		Step(0, 3);
		Assert.Equal("(0.0, -1.0)", body.velocity.ToString());
		Step(0, 6);
		Assert.Equal("(1.0, 0.0)", body.velocity.ToString());
		// Straight ahead at 39 it fires and at 41 it holds. At (5,30) the ship is about 9.5
		// degrees off the nose, so it holds although near.
		Step(0, 39);
		Assert.Equal(Time.time, bot.MyUnit.LastShotTime);
		Step(0, 41);
		Assert.Equal(lastShot, bot.MyUnit.LastShotTime);
		Step(5, 30);
		Assert.Equal(lastShot, bot.MyUnit.LastShotTime);
		// At 46, past the search range of 45, the target is dropped and LastSearchRange becomes
		// 40.
		Step(0, 46);
		Assert.Equal((false, 40f), ((bool)bot.target, bot.LastSearchRange));
		// A ship with zero health is dropped even at 10 units, inside the bands.
		ship.health = 0;
		Step(0, 10);
		Assert.False(bot.target);
	}
}
