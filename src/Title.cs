/*
 * Runs a title menu. Start reads the saved player name and ship index from PlayerPrefs, and OnGUI
 * draws the main menu or the options screen according to state. The options screen writes SaveNick
 * and SaveShip back under the same keys that Unit reads. Choosing play starts an async scene load
 * and sets loading, which sizes the loader bar.
 */
using System;
using UnityEngine;

/// <summary>
/// Title.
/// </summary>
[Serializable]
public class Title : MonoBehaviour
{
	public TextMesh _3dText;					//3D Text
	public AsyncOperation ASYNLoading;			//Async loading process
	public GUITexture loader;					//Loader
	public GUITexture loader_bg;				//Loader background
	public bool loading  =  false;				//Loading?
	public int state = 0;						//State (0 - Main, 1 - Options)
	public Texture[] ships;
	public int SaveShip = 0;
	public string SaveNick;
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	public void Awake(){}
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	public void Start()
	{
		_3dText = GetComponent(typeof(TextMesh)) as TextMesh;
		SaveNick = PlayerPrefs.GetString("PlayerName", "Player");
		SaveShip = PlayerPrefs.GetInt("PlayerShip", 0);
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	public void Update()
	{
		// Slides the object right by 0.05 each frame until x reaches -6.25, then pins it there;
		// starting from x = -7, this takes 15 frames.
		if(transform.localPosition.x < -6.25f)
			transform.localPosition = new Vector3(transform.localPosition.x + 0.05f, transform.localPosition.y, transform.localPosition.z);
		else
			transform.localPosition = new Vector3(-6.25f, transform.localPosition.y, transform.localPosition.z);
	}
	
	/// <summary>
	/// On GUI.
	/// </summary>
	public void OnGUI()
	{
		float W = Screen.width;
		float H = Screen.height;
		//MenuLayer
		if(state == 0)
		{
			// Rows sit at 5/16, 7/16 and 9/16 of the height, and each is 3/16 of the width wide
			// and 1/16 of the width tall.
			if(GUI.Button(new Rect((W / 16), (H / 16) * 5, (W / 16) * 3, (W / 16)), "ИГРАТЬ"))
			{
				ASYNLoading  =  Application.LoadLevelAsync(1);
				loading = true;
			}
			if(GUI.Button(new Rect((W / 16), (H / 16) * 7, (W / 16) * 3, (W / 16)), "ОПЦИИ"))
				state = 1;
			if(GUI.Button(new Rect((W / 16), (H / 16) * 9, (W / 16) * 3, (W / 16)), "ВЫХОД"))
				Application.Quit();
		}
		//Options
		if(state == 1)
		{
			GUI.contentColor = Color.black;
			GUI.Label(new Rect(W / 16, (H / 16) * 4, (W / 16) * 4, 20), "Имя игрока:");
			SaveNick = GUI.TextField(new Rect(W / 16, (H / 16) * 5, (W / 16) * 4, 20), SaveNick, 16);
			GUI.DrawTexture(new Rect((W / 1.5f), (H / 2) - (W / 16), (W / 8), W / 8), ships[SaveShip], ScaleMode.ScaleToFit);
			// The slider returns a float, and the cast truncates it to a ship index from 0 to
			// ships.Length - 1.
			SaveShip = (int)GUI.HorizontalSlider(new Rect(W / 16, (H / 16) * 7, (W / 16) * 4, 20), SaveShip, 0, ships.Length - 1);
			if(GUI.Button(new Rect((W / 16), (H / 16) * 9, (W / 16) * 3, (W / 16)), "НАЗАД"))
				state = 0;
			// Saved on every OnGUI call while options show, so no separate save step exists.
			PlayerPrefs.SetInt("PlayerShip", SaveShip);
			PlayerPrefs.SetString("PlayerName", SaveNick);
		}
		//Loading Bar
		Rect loaderInset = loader.pixelInset;
		Rect loaderBgInset = loader_bg.pixelInset;
		if(loading)
		{
			// progress runs from 0 to 1, so with W = 1024 and half loaded the bar is 512 pixels
			// wide.
			loaderInset.width     =   (W * ASYNLoading.progress);
			loaderInset.height    =   (H / 32);
			loaderBgInset.width   =   (W);
			loaderBgInset.height  =   (H / 32);
		}
		else
		{
			loaderInset.width     =   0;
			loaderInset.height    =   (H / 32);
			loaderBgInset.width   =   (W);
			loaderBgInset.height  =   (H / 32);
		}
		loader.pixelInset = loaderInset;
		loader_bg.pixelInset = loaderBgInset;
	}
	
	/// <summary>
	/// Main function.
	/// </summary>
	public void Main(){}
}
