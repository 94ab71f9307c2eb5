// Stand-in for the standard-asset Joystick: reads the host's touch that lies on its GUITexture.
using UnityEngine;

public class Joystick : MonoBehaviour
{
	public Vector2 position;
	public int tapCount;

	public void Update()
	{
		var inset = (GetComponent(typeof(GUITexture)) as GUITexture).pixelInset;
		position = Vector2.zero;
		tapCount = 0;
		foreach (var touch in Input.touches)
		{
			if (inset.Contains(touch.position))
			{
				position = new Vector2((touch.position.x - inset.center.x) / (inset.width / 2), (touch.position.y - inset.center.y) / (inset.height / 2));
				tapCount = touch.tapCount;
			}
		}
	}
}
