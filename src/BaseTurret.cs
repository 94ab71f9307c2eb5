/*
 * Turns a turret toward the nearest living enemy unit and fires timed shots at it. Each shot is a
 * TurretBullet that carries a reference to this turret and its Damage. With no target, each frame
 * scans every tagged unit. Once a target is held, no rescan happens until that target dies or
 * moves past 30 units. Team decides the bullet's colour and physics layer.
 */
using System;
using UnityEngine;



/// <summary>
/// Turret that aims at and fires on the nearest enemy unit within a fixed 30-unit range.
/// </summary>
[Serializable]
public class BaseTurret : MonoBehaviour
{
	public int Team;

	public float angle;

	public Transform target;

	public float FireRate;

	public float LastShotTime;

	public GameObject _bullet;

	public AudioSource WeapSFX;

	public AudioClip[] SFX;

	public float Damage;

	public BaseTurret()
	{
		FireRate = 0.3f;
		Damage = 2f;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (target)
		{
			var vector = transform.InverseTransformPoint(target.position);
			// This gives the unsigned angle a sign by side: the angle is negative when the target
			// is left of local up, and a negative angle turns the turret with a positive Rotate.
			if (Vector3.up.x > vector.x)
			{
				angle = -Vector2.Angle(Vector3.up, vector);
			}
			else
			{
				angle = Vector2.Angle(Vector3.up, vector);
			}
			if (angle < 0)
			{
				Rotate(1f);
			}
			else
			{
				Rotate(-1f);
			}
			// Shots are allowed only inside a 10 degree cone. Fire itself throttles the rate.
			if (Mathf.Abs(angle) < 10f && !(Vector2.Distance(target.transform.position, transform.position) >= 30f))
			{
				Fire();
			}

			var targetU = target.gameObject.GetComponent(typeof(Unit)) as Unit;
			if (targetU.health <= 0 || Vector2.Distance(target.transform.position, transform.position) > 30f)
			{
				target = null;
			}
		}
		else
		{
			FindNewEnemy(30f);
		}
	}

	public virtual void Rotate(float amount)
	{
		// This sets angular velocity directly, so an input of ±1 spins at 60 degrees per second.
		// There is no easing near zero angle, so the turret keeps swinging across the aim line at
		// that speed.
		rigidbody2D.angularVelocity = amount*60;
	}

	public virtual void FindNewEnemy(float radius)
	{
		GameObject[] ships = GameObject.FindGameObjectsWithTag("Unit");
        // Loops over every ship and keeps the nearest qualifying unit.
        for (int i = 0; i < ships.Length; i++) 
		{
            if (ships[i] != transform)
            {
				var other = ships[i].GetComponent(typeof(Unit)) as Unit;
                if (other.Team != Team)
                {
                    if (Vector2.Distance(ships[i].transform.position, transform.position) < radius)
                    {
                        // Because target is null when this runs from Update, the first qualifying
                        // unit is taken. Each later unit replaces it only if it is closer.
                        if (other.health > 0 && (!target || Vector2.Distance(ships[i].transform.position, transform.position) < Vector2.Distance(target.position, transform.position)))
                        {
							target = ships[i].transform;
                        }
                    }
                }
            }
		}
	}
	
	public virtual void Fire()
	{
		// With FireRate 0.3, a shot at time 10.0 blocks the next one until Time.time exceeds 10.3.
		if (Time.time > LastShotTime + FireRate)
		{
			// The bullet spawns one unit ahead along the turret's local up. The impulse below is
			// relative to that same rotation.
			var Bullet_Instance = Instantiate(_bullet, transform.TransformPoint(Vector3.up), transform.rotation) as GameObject;
			Bullet_Instance.tag = "Bullet";
			Bullet_Instance.name = "tur_bul";
			var SBulletInstS = Bullet_Instance.GetComponent(typeof(SpriteRenderer)) as SpriteRenderer;
			if (Team == 1)
			{
				SBulletInstS.color = Color.red;
				Bullet_Instance.layer = 12;
			}
			else
			{
				SBulletInstS.color = Color.green;
				Bullet_Instance.layer = 9;
			}
			var script = Bullet_Instance.GetComponent(typeof (TurretBullet))as TurretBullet;
			script.Parent = this;
			script.Damage = Damage;
			Bullet_Instance.rigidbody2D.AddRelativeForce(Vector2.up*3f, ForceMode2D.Impulse);
			LastShotTime = Time.time;
			WeapSFX.PlayOneShot(SFX[0], 0.5f);
			WeapSFX.pitch = UnityEngine.Random.Range(0.8f, 1.2f);
		}
	}
}
