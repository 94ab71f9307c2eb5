/*
 * Ends a match by zeroing a base's health, then checks the WINNER text, the objective lines and
 * what happens to the losing team. Ships lists the Unit-tagged objects that are not bases.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MatchTests
{
	static Unit[] Ships => GameObject.FindGameObjectsWithTag("Unit").Select(u => u.GetComponent(typeof(Unit)) as Unit).Where(u => !u.IsBASE).ToArray();

	[Fact]
	public void GreenWinsWhenTheRedBaseFalls()
	{
		Play.Load(1);
		var red = Play.Get<Unit>("base_RED");
		// At 250 health the enemy-base objective reads 75%, while the untouched own base reads
		// 100%.
		red.health = 250;
		Engine.Frame();
		Assert.Contains(GUI.drawn, d => d.text == "[75%] Уничтожьте базу противника");
		Assert.Contains(GUI.drawn, d => d.text == "[100%] Защитите свою базу");
		red.health = 0;
		Engine.Frame();
		var winner = Play.Get<GUIText>("WINNER");
		Assert.Equal(("ЗЕЛЁНЫЕ ПОБЕДИЛИ", Color.green), (winner.text, winner.color));
		// Every losing ship is dead and cannot spawn, and every bot's AI is off.
		Assert.All(Ships.Where(s => s.Team == 1), s => Assert.False(s.CanSpawn || s.health > 0));
		Assert.All(Ships.Where(s => s.Bot), s => Assert.False(s.AISCR.enabled));
		Play.Click("выход");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void RedWinsAndTheGreenTeamStaysDead()
	{
		Play.Load(1);
		Play.Get<Unit>("base_GREEN").health = 0;
		// 700 frames outlast the roughly 600-frame respawn wait, yet every green ship is still at
		// zero health.
		Play.Frames(700);
		var winner = Play.Get<GUIText>("WINNER");
		Assert.Equal(("КРАСНЫЕ ПОБЕДИЛИ", Color.red), (winner.text, winner.color));
		Assert.All(Ships.Where(s => s.Team == 0), s => Assert.Equal(0, s.health));
	}
}
