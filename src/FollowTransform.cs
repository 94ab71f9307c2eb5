using System;
using UnityEngine;

/// <summary>
/// Follow transform.
/// </summary>
[Serializable]
public class FollowTransform : MonoBehaviour
{
	public Transform  targetTransform;
	public bool  faceForward;
	private Transform  thisTransform;
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	public void Start()
	{
		// The transform is cached once, in Start.
		thisTransform = transform;
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	public void Update()
	{
		// Position is copied every frame. Orientation is copied only when faceForward is set.
		thisTransform.position = targetTransform.position;
		if (faceForward) thisTransform.forward = targetTransform.forward;
	}
	
	/// <summary>
	/// Main function.
	/// </summary>
	public void Main(){}
}
