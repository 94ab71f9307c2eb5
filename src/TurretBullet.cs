/*
 * Carries damage for turret shots. On hitting a unit of another team it spends armour and then
 * health. A lethal hit kills the unit with no killer passed, plays a blast effect and updates the
 * camera's kill counters. Every collision destroys the bullet.
 */
using System;
using UnityEngine;

[Serializable]
public class TurretBullet : MonoBehaviour
{
	public BaseTurret Parent;

	public float Damage;

	public PlayerControl count;

	public GameObject Effect_BLOW;

	public GameObject Effect_REC;

	public TurretBullet()
	{
		Damage = 2f;
	}

	public virtual void Start()
	{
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
			// Team comes from the firing turret, so Parent must be set at spawn, as
			// BaseTurret.Fire does.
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
				 victim.Kill(true, null);
				
				GameObject CL_INC = Instantiate(Effect_BLOW, transform.position, Quaternion.identity) as GameObject;
				Destroy(CL_INC, 1f);

				if (victim.Team == 0)
				{
					count.AlliesKilled++; 
				}
				else
				{
					count.EnemysKilled++; 
				}
			}
		}
	}
}
