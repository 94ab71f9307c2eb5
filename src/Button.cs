using System;
using UnityEngine;

/// <summary>
/// Button script.
/// </summary>
[Serializable]
public class Button : MonoBehaviour
{
	public Transform Plank;	//Plank - Деревяшка
	public buttonType BT_type;
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	public void Start()
	{}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	public void Update()
	{
		// Slides 0.005 per frame until it reaches 0.16, then holds there. From x = 0 this takes 32
		// frames, so the speed depends on frame rate.
		if(Plank.localPosition.x < 0.16f)
			Plank.localPosition = new Vector3(Plank.localPosition.x + 0.005f, Plank.localPosition.y, Plank.localPosition.z);
		else
			Plank.localPosition = new Vector3(0.16f, Plank.localPosition.y, Plank.localPosition.z);
	}
	
	/// <summary>
	/// Main function.
	/// </summary>
	public void Main(){}
}
