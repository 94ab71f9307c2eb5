using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	public static void Load(int level)
	{
		Application.levels[0] = Levels.Title;
		Application.levels[1] = Levels.Battle;
		Time.timeScale = 1;
		Application.LoadLevel(level);
		Frames(2);
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Engine.Frame();
	}

	public static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent(typeof(T)) as T;
}
