/*
 * Ends the match when either base's health reaches zero. The losing side's remaining ships are
 * killed and barred from respawning, controllers are switched off, and a winner banner with an
 * exit button replaces the objective readout. Base, ship and banner references are fetched once in
 * Start, so ships that appear later are not covered by KillTeam or DisableTeam. GameOver stops the
 * checks on later frames.
 */
using System;
using UnityEngine;

[Serializable]
public class GAME_DestBase : MonoBehaviour
{
    public Unit RED_BASE;

    public Unit GREEN_BASE;

    public int WinTeam;

    public GUIText ENDTitle;

    public bool GameOver;

    public GameObject[] ships;

    public GAME_DestBase()
    {
    }

    public virtual void Start()
    {
        RED_BASE = (Unit) GameObject.Find("base_RED").GetComponent(typeof(Unit));
        GREEN_BASE = (Unit) GameObject.Find("base_GREEN").GetComponent(typeof(Unit));
        ships = GameObject.FindGameObjectsWithTag("Unit");
        ENDTitle = (GUIText) GameObject.Find("WINNER").GetComponent(typeof(GUIText));
    }

    public virtual void Update()
    {
        if (!GameOver)
        {
            if (RED_BASE.health <= 0)
            {
                // A destroyed red base means team 1 loses and team 0 wins. The green branch
                // mirrors this.
                KillTeam(1);
                DisableTeam(0);
                WinTeam = 0;
                GameOver = true;
            }
            if (GREEN_BASE.health <= 0)
            {
                KillTeam(0);
                DisableTeam(1);
                WinTeam = 1;
                GameOver = true;
            }
        }
    }

    public virtual void KillTeam(int team)
    {
        for (int i = 0; i < ships.Length; i++) 
        {
            Unit s = ships[i].GetComponent(typeof (Unit)) as Unit;
            if (!s.IsBASE)
            {
                if (s.Team == team)
                {
                    // Units at exactly 0 health still pass this test.
                    if (s.health >= 0)
                    {
                        s.Kill(false, null);
                        s.CanSpawn = false;
                    }
                }
            }
        }
    }

    public virtual void DisableTeam(int team)
    {
        // Turns off the AI and player controllers on every ship in the snapshot, whichever team it
        // belongs to.
        for (int i = 0; i < ships.Length; i++) 
        {
			var AIc = ships[i].GetComponent(typeof (AI_Controller)) as AI_Controller;
            if (AIc)
            {
                AIc.enabled = false;
            }
			var PlC = ships[i].GetComponent(typeof (PlayerControl)) as PlayerControl;
            if (PlC)
            {
                PlC.enabled = false;
            }
        }
    }

    public virtual void OnGUI()
    {
        var SCR = new Vector2(Screen.width, Screen.height);

        if (GameOver)
        {
            switch (WinTeam)
            {
                case 0:
				    ENDTitle.text = "ЗЕЛЁНЫЕ ПОБЕДИЛИ";
                    ENDTitle.color = Color.green;
                    break;

                case 1:
                    ENDTitle.text = "КРАСНЫЕ ПОБЕДИЛИ";
                    ENDTitle.color = Color.red;
                    break;
            }

			// The button is centred, 3/16 of the screen width wide and 1/16 tall; at 1600 pixels
			// wide that is 300 by 100, placed at x 650. timeScale is put back to 1 as the first
			// scene loads.
			if (GUI.Button(new Rect(SCR.x/2 - SCR.x/16*3/2, SCR.y/2 - SCR.x/16/2, SCR.x/16*3, SCR.x/16), "выход"))
			{
				Application.LoadLevel(0);
				Time.timeScale = 1f;
			}
        }
		else
		{
			GUI.Label(new Rect(10, 10, 200, 20), "Цели:");
		    
            GUI.contentColor = Color.red;
			// The red line shows the damage dealt and the green line the health left. With a base
			// at 300 of 400, red shows 25% and green shows 75%.
			GUI.Label(new Rect(10, 25, 200, 20), "["+(100 - Mathf.RoundToInt((RED_BASE.health / RED_BASE.MaxHealth) *100)) + "%] Уничтожьте базу противника");
		    
            GUI.contentColor = Color.green;
            GUI.Label(new Rect(10, 40, 200, 20), "[" + Mathf.RoundToInt((GREEN_BASE.health / GREEN_BASE.MaxHealth) * 100) + "%] Защитите свою базу");
		}
	}
}
