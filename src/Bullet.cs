/*
 * Applies a unit's shot to whatever it hits. Enemy units lose armour first and then health, and
 * kills are counted on the camera's PlayerControl. Every collision ends the bullet with an impact
 * effect.
 */
using System;
using UnityEngine;

[Serializable]
public class Bullet : MonoBehaviour
{
	public Unit Parent;

	public float Damage;

	public PlayerControl count;

	public GameObject Effect_BLOW;

	public GameObject Effect_REC;

	public Bullet()
	{
		Damage = 15f;
	}

	public virtual void Start()
	{
		// Bullets that hit nothing expire after 2.5 seconds.
		Destroy(gameObject, 2.5f);
		count = Camera.main.GetComponent(typeof (PlayerControl)) as PlayerControl;
	}

	public virtual void Update()
	{
	}

	public virtual void OnCollisionEnter2D(Collision2D coll)
	{
		if (coll.collider.CompareTag("Unit"))
		{
			Unit u2 = coll.gameObject.GetComponent(typeof(Unit)) as Unit;
			if (Parent.Team != u2.Team)
			{
			    DamageManager(u2);  
			}
			
		}
        GameObject Eff_INS = Instantiate(Effect_REC, transform.position, Quaternion.identity) as GameObject;
		Destroy(Eff_INS, 0.3f);
		Destroy(gameObject);
	}

	public virtual void DamageManager(Unit victim)
	{
		// Armour soaks hits first. With armour 10 and Damage 15, armour drops to 0 and health
		// loses the remaining 5; with armour 20, armour just drops to 5.
		if (victim.armour > Damage)
		{
			victim.armour = victim.armour - Damage;
		}
		else
		{
		    Damage = Damage - victim.armour;
		    victim.armour = 0;
            
            if (victim.health > Damage)
		    {
				victim.health = victim.health - Damage;
		    }
            else
            {
				 victim.Kill(true, Parent);
				 
				var CL_INC = Instantiate(Effect_BLOW, transform.position, Quaternion.identity) as GameObject;
				Destroy(CL_INC, 1f);
				
				// A Team 0 victim counts as an ally loss, and any other team as an enemy kill.
				if (victim.Team == 0)
				{
					count.AlliesKilled = count.AlliesKilled + 1; 
				}
				else
				{
					count.EnemysKilled = count.EnemysKilled + 1; 
				}
			}
		}
	}
}
