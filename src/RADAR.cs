/*
 * Draws edge markers for tracked units around the screen centre, each pointing toward its target
 * and tinted with its stored colour. PlayerControl writes the slots. A marker appears when its
 * target is off camera, or when it is far enough from the radar's position on screen.
 */
using System;
using UnityEngine;

[Serializable]
public class mapIcon
{
    public bool active;

	public Transform target;

    public Color color;

    public int type;

    public mapIcon()
    {
        this.color = Color.white;
    }
}

[Serializable]
public class RADAR : MonoBehaviour
{
	public Texture[] icons;

    public mapIcon[] Icon;

	private Vector2 SCR;

    public RADAR()
    {
        this.Icon = new mapIcon[50];
    }

	public virtual void Start()
	{
		this.SCR = new Vector2(Screen.width, Screen.height);
	}

	public virtual void Update()
	{
	}

	public virtual void OnGUI()
	{
		for (int i = 0; i < this.Icon.Length; i++)
		{
			if (this.Icon[i].active)
			{
				if (this.Icon[i].target.renderer.isVisible)
				{
                    var icScrPos = Camera.main.WorldToScreenPoint(Icon[i].target.position);
                    var cntScrPos = Camera.main.WorldToScreenPoint(transform.position);
                    float distance = Vector2.Distance(icScrPos, cntScrPos);

					// The threshold is 3/8 of the screen height, the same radius the markers are
					// drawn at. At 800 pixels high that is 300 pixels.
					if (distance > this.SCR.y/2 - this.SCR.y/8)
					{
						UpdateMarker(i);
					}
				}
				else
				{
					UpdateMarker(i);
				}
			}
		}
	}

	public virtual void UpdateMarker(int mark)
	{
		Vector3 vector = transform.InverseTransformPoint(this.Icon[mark].target.position);
		float angle;
        if (Vector3.up.x > vector.x)
        {
            angle = -Vector2.Angle(Vector3.up, vector);
        }
	    else
	    {
	        angle = Vector2.Angle(Vector3.up, vector);
	    }
        // Rotates the GUI around the screen centre and draws the icon at the top of that ring. The
        // GUI is then rotated back so later drawing is not tilted.
        GUIUtility.RotateAroundPivot(angle, new Vector2(this.SCR.x/2, this.SCR.y/2));
		GUI.color = this.Icon[mark].color;
		GUI.DrawTexture(new Rect(this.SCR.x/2 - this.SCR.y/64/2, this.SCR.y/8 - this.SCR.y/64/2, this.SCR.y/64, this.SCR.y/64), this.icons[this.Icon[mark].type], ScaleMode.ScaleToFit, true);
		GUIUtility.RotateAroundPivot(-angle, new Vector2(this.SCR.x/2, this.SCR.y/2));
	}
}
