/*
 * Checks how a bot, a turret and the title news line choose among their candidates.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SelectionTests
{
	[Fact]
	public void BotCanTargetTheLastUnit()
	{
		Play.Load(1);
		var ships = GameObject.FindGameObjectsWithTag("Unit");
		var bot = Play.Get<AI_Controller>("Red bot");
		// Every unit but the last gets zero health, so the last is the only live choice. The loop
		// tries FindNewEnemy with range 1000 up to 100 times.
		foreach (var ship in ships.Take(ships.Length - 1))
			(ship.GetComponent(typeof(Unit)) as Unit).health = 0;
		for (int i = 0; i < 100 && !bot.target; i++)
			bot.FindNewEnemy(1000);
		Assert.True(bot.target == ships.Last().transform);
	}

	[Fact]
	public void NewsLineShowsEveryLaterMessage()
	{
		Play.Load(0);
		var news = Play.Get<NewsLine>("NewsLine");
		var shown = Enumerable.Range(0, 40).Select(i =>
		{
			// Pushing the text to -768 before each frame makes that frame show a newly chosen
			// message.
			news.nl_Text.pixelOffset = new Vector2(-768, 0);
			Engine.Frame();
			return news.nl_Text.text;
		}).Distinct().OrderBy(t => t);
		// Over 40 frames every message after RandNews[0] turns up.
		Assert.Equal(news.RandNews.Skip(1).OrderBy(t => t), shown);
	}

	[Fact]
	public void TurretPicksTheNearestEnemy()
	{
		Play.Load(1);
		// Takes the first team-1 BaseTurret among untagged objects. The player 10 units below it
		// and the last unit 20 below both lie within range 30, and the nearer one must win.
		var turret = GameObject.FindGameObjectsWithTag("Untagged").Select(o => o.GetComponent(typeof(BaseTurret)) as BaseTurret).First(t => t && t.Team == 1);
		var near = Play.Get<Unit>("Player");
		var far = GameObject.FindGameObjectsWithTag("Unit").Last();
		near.transform.position = turret.transform.position + new Vector3(0, -10, 0);
		far.transform.position = turret.transform.position + new Vector3(0, -20, 0);
		turret.target = null;
		turret.FindNewEnemy(30);
		Assert.True(turret.target == near.transform);
	}
}
