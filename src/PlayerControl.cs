/*
 * Drives the player's unit from two on-screen joysticks and device tilt, makes the camera it sits
 * on follow that unit, and toggles pause with Escape. It also holds the kill counters that bullets
 * increment and refreshes the radar's icon slots from all tagged units each frame. Health and
 * armour are shown by picking a pre-made bar texture. After death the view zooms out and blurs
 * instead of following.
 */
using System;
using UnityEngine;



[Serializable]
public class PlayerControl : MonoBehaviour
{
	public Unit Player;

	public Transform plTrans;

	public Joystick JoyRight;

	public GUITexture RJOY_Texture;

	public Joystick JoyLeft;

	public GUITexture LJOY_Texture;

	public int AlliesKilled;

	public int EnemysKilled;

	public bool pause;

	public bool RedBaseDestroyed;

	public bool GrnBaseDestroyed;

	public Unit REDBASE;

	public Unit GRNBASE;

	public GUIText ShipCounter;

	public GUITexture HealthBAR;

	public GUITexture ArmourBAR;

	public Vignetting Vig;

	public RADAR radar;
	
	public Texture[] Health_HB;

	public Texture[] Armour_HB;

	public PlayerControl()
	{
		// There is one texture per whole point from 0 to 100, indexed by rounded health or armour.
		Health_HB = new Texture[101];
		Armour_HB = new Texture[101];
	}

	public virtual void Awake()
	{
		Time.timeScale = 1;
		plTrans = Player.transform;
		Vig = gameObject.GetComponent(typeof(Vignetting)) as Vignetting;
		LJOY_Texture = JoyLeft.GetComponent(typeof(GUITexture)) as GUITexture;
		RJOY_Texture = JoyRight.GetComponent(typeof(GUITexture)) as GUITexture;
		var LInset = LJOY_Texture.pixelInset;
		// Both joysticks become squares one sixth of the screen width. At 1200 wide they are 200
		// pixels, with the left one at x 200, the right one at x 800, and both 200 up.
		LInset.width = Screen.width/6;
		LInset.height = Screen.width/6;
        LInset.x = Screen.width / 6;
        LInset.y = Screen.width / 6;
		LJOY_Texture.pixelInset = LInset;
		var RInset = RJOY_Texture.pixelInset;
        RInset.width = Screen.width/6;
		RInset.height = Screen.width/6;
		RInset.x = Screen.width/6*4;
		RInset.y = Screen.width/6;
		RJOY_Texture.pixelInset = RInset;
		REDBASE = (Unit) GameObject.Find("base_RED").GetComponent(typeof(Unit));
		GRNBASE = (Unit) GameObject.Find("base_GREEN").GetComponent(typeof(Unit));
	}

	public virtual void LateUpdate()
	{
        if (Player && Player.health > 0)
        {
            Player.Move(JoyLeft.position);

			// Tilt is doubled and then clamped, so a reading of 0.3 gives Rotate(-0.6), and
			// anything past 0.5 turns at the full rate.
			var TiltForw = Mathf.Clamp(Input.acceleration.x * 2, -1f, 1f);
			Player.Rotate(-TiltForw);

            if (JoyRight.tapCount > 0)
            {
				Player.Fire();
            }


			// Vector2.Lerp drops z, so the next lines put the camera back at z -10 to keep the
			// scene in front of it.
			transform.position = Vector2.Lerp(transform.position, plTrans.position, Time.deltaTime*10);
			var cTr = transform.position;
			cTr.z = -10;
			this.transform.position = cTr;
			transform.rotation = Quaternion.Lerp(transform.rotation, plTrans.rotation, Time.deltaTime*5);

			Vig.intensity = 0;
			Vig.blur = 0;

			camera.orthographicSize = Mathf.Lerp(camera.orthographicSize, 20, Time.deltaTime*5);
        }
        else
        {
            Vig.intensity = Mathf.Lerp(Vig.intensity, 5, Time.deltaTime);
            Vig.blur = Mathf.Lerp(Vig.blur, 25, Time.deltaTime);

			camera.orthographicSize = Mathf.Lerp(camera.orthographicSize, 40, Time.deltaTime);
		}
		
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			pause = !pause;

			if (!pause)
			{
				Time.timeScale = 1;
	            Vig.intensity = 0;
				Vig.blur = 0;
			}
			else
			{
				Time.timeScale = 0;
				Vig.intensity = 5;
				Vig.blur = 15;
			}
		}
		// Keeps physics steps in line with game time. While paused, both are 0.
		Time.fixedDeltaTime = 0.02f * Time.timeScale;

        GameObject[] ships = GameObject.FindGameObjectsWithTag("Unit");
        for (int i = 0; i < ships.Length; i++) 
        {
			var Us = ships[i].GetComponent(typeof(Unit)) as Unit;
			SpriteRenderer SP2 = ships[i].GetComponent(typeof(SpriteRenderer)) as SpriteRenderer;
            // Slot i follows the ship at index i in this frame's search, so radar.Icon needs at
            // least as many slots as there are units.
            radar.Icon[i].active = true;
            radar.Icon[i].target = ships[i].transform;
            radar.Icon[i].color = SP2.color;
            if (Us.IsBASE)
            {
                radar.Icon[i].type = 0;
            }
            else
            {
				radar.Icon[i].type = 1;
            }
        }
		// Slots left by units that are gone no longer mark anything.
		for (int i = ships.Length; i < radar.Icon.Length; i++)
		{
			radar.Icon[i].active = false;
		}
	}

	public virtual void OnGUI()
	{
		var SCR = new Vector2(Screen.width, Screen.height);
        
		if (Player.health > 0)
        {
            HealthBAR.texture = Health_HB[Mathf.RoundToInt(Player.health)];
				ArmourBAR.texture = Armour_HB[Mathf.RoundToInt(Player.armour)];
		}
        else
        {
            if (Player.health <= 0)
            {
				 HealthBAR.texture = Health_HB[0];
				ArmourBAR.texture = Armour_HB[0];
		    }
		}
			
			
		if (pause)
		{
			if (GUI.Button(new Rect(SCR.x/2 - SCR.x/16*3/2, SCR.y/2 - SCR.x/16/2, SCR.x/16*3, SCR.x/16), "выход"))
			{
				Application.LoadLevel(0);
				Time.timeScale = 1f;
			}
		}

		// The counter shows enemies killed first, then allies lost.
		ShipCounter.text = EnemysKilled+":"+ AlliesKilled;
	}
}
