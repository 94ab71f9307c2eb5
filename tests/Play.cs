using System.Linq;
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

	// Clicks the middle of the control drawn with this text, or at a share of its width.
	public static void Click(string text, float x = 0.5f)
	{
		var rect = GUI.drawn.First(d => d.text == text || d.kind == text).rect;
		GUI.Click(rect.x + rect.width * x, rect.y + rect.height / 2);
		Engine.Frame();
	}

	public static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent(typeof(T)) as T;
}
