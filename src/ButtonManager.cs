using System;
using UnityEngine;

/// <summary>
/// Button manager.
/// </summary>
[Serializable]
public class ButtonManager : MonoBehaviour
{
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	public void Start()
	{}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	public void Update()
	{}
	
	/// <summary>
	/// Main function.
	/// </summary>
	public void Main(){}
}
