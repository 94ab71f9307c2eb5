/*
 * Runs the title level: its exit and play buttons, the options screen, and the sliding title,
 * planks and news line. Buttons are pressed through Play.Click by their drawn text or control
 * kind, and the results are read from Application, PlayerPrefs and GUI.drawn.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TitleTests
{
	[Fact]
	public void PlayLoadsTheBattleBehindAGrowingBarAndExitQuits()
	{
		Play.Load(0);
		// quit is cleared first, so only the exit click can set it.
		Application.quit = false;
		Play.Click("ВЫХОД");
		Assert.True(Application.quit);
		Play.Click("ИГРАТЬ");
		var loader = Play.Get<Title>("Title").loader;
		var widths = new List<float>();
		while (Application.loadedLevel == 0)
		{
			widths.Add(loader.pixelInset.width);
			Engine.Frame();
		}
		// The loader bar grows 256 pixels a frame, 0, 256, 512, before the battle level replaces
		// the title.
		Assert.Equal(new float[] { 0, 256, 512 }, widths);
		Assert.NotNull(GameObject.Find("base_RED"));
	}

	[Fact]
	public void OptionsSaveACutNameAndTheShipThenGoBack()
	{
		Play.Load(0);
		Play.Click("ОПЦИИ");
		Play.Click("TextField");
		// Twenty backspaces clear the field before twenty characters are typed; the saved name
		// keeps only the first 16.
		GUI.Type(new string('\b', 20) + "Twenty letters long!");
		Engine.Frame();
		// Clicking the slider at its right end picks ship 2, previewed as the ship2 texture.
		Play.Click("Slider", 1);
		Engine.Frame();
		Assert.Equal("ship2", GUI.drawn.Single(d => d.kind == "Texture").texture.name);
		Play.Click("НАЗАД");
		Assert.Equal("Twenty letters l", PlayerPrefs.GetString("PlayerName", ""));
		Assert.Equal(2, PlayerPrefs.GetInt("PlayerShip", 0));
		Engine.Frame();
		Assert.Contains(GUI.drawn, d => d.text == "ИГРАТЬ");
		Assert.DoesNotContain(GUI.drawn, d => d.kind == "TextField");
	}

	[Fact]
	public void TitlePlanksAndNewsLineSlide()
	{
		Play.Load(0);
		var news = Play.Get<NewsLine>("NewsLine");
		Assert.Equal(news.RandNews[0], news.nl_Text.text);
		float start = news.nl_Text.pixelOffset.x;
		Play.Frames(100);
		// In 100 frames the news moves 150 pixels left, 1.5 a frame, while Title and Plank0 reach
		// fixed x positions.
		Assert.Equal(start - 150, news.nl_Text.pixelOffset.x, 0.01);
		Assert.Equal(-6.25f, GameObject.Find("Title").transform.position.x);
		Assert.Equal(0.16f, GameObject.Find("Plank0").transform.position.x);
	}
}
