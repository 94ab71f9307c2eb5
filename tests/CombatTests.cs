using UnityEngine;
using Xunit;

public class CombatTests
{
	[Fact]
	public void BulletTakesArmourBeforeHealth()
	{
		Play.Load(1);
		var player = Play.Get<Unit>("Player");
		var victim = Play.Get<Unit>("Red bot");
		victim.enabled = (victim.GetComponent(typeof(AI_Controller)) as AI_Controller).enabled = false;
		// Out in open space, away from the turrets and the other ships.
		player.transform.position = new Vector3(200, 0, 0);
		victim.transform.position = new Vector3(200, 3, 0);
		victim.armour = 5;
		Play.Frames(40);
		player.Fire();
		Play.Frames(10);
		Assert.Equal(0, victim.armour);
		Assert.Equal(95, victim.health);
	}
}
