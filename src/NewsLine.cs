using System;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// News line.
/// </summary>
[Serializable]
public class NewsLine : MonoBehaviour
{
	public GUITexture nl_bg;										//News line background
	public GUIText nl_Text;											//News line text
	public string[] RandNews = new string[] {
	"< Добро пожаловать в SpaceArcade! >",
	"< Нажмите <ИГРАТЬ> для начала игры. >",
	"< Нажмите <ОПЦИИ> для настроек игры. >",
	"< Нажмите <ВЫХОД> для выхода из игры. >"};		//Random news
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	public void Start()
	{	
		// The first message is used only for the opening pass. It starts 5 pixels past the right
		// screen edge.
		nl_Text.text           = 		RandNews[0];
		Vector2 offset = nl_Text.pixelOffset;
		offset.x = Screen.width + 5;
		nl_Text.pixelOffset = offset;
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	public void Update()
	{
		Rect bgInset = nl_bg.pixelInset;
		bgInset.width = Screen.width;
		// The background width follows the screen width every frame, so it keeps up with
		// resolution changes.
		nl_bg.pixelInset = bgInset;
		Vector2 offset = nl_Text.pixelOffset;
		// Moves 1.5 pixels per frame, so the scroll speed depends on frame rate.
		offset.x -= 1.5f;
		nl_Text.pixelOffset = offset;
		if(nl_Text.pixelOffset.x < -768)
		{
			// Any message but the opening one.
			nl_Text.text  =  RandNews[Random.Range(1, RandNews.Length)];
			offset = nl_Text.pixelOffset;
			offset.x = Screen.width + 5;
			nl_Text.pixelOffset = offset;
		}
	}
	
	/// <summary>
	/// Main function.
	/// </summary>
	public void Main(){}
}
