/*
 * Steers a non-base unit toward one enemy at a time, firing when roughly lined up and holding a
 * distance band of 5 to 7 units. Each frame without a target samples one random tagged unit, and a
 * miss widens LastSearchRange by 5, so the search reach grows until something qualifies. A target
 * is dropped once its health reaches zero or it leaves LastSearchRange, which then resets to 40.
 * Units flagged IsBASE skip steering but still run these target checks.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class AI_Controller : MonoBehaviour
{
	public bool Shooting;

	public float StopDist;

	public Unit MyUnit;

	public bool IsBASE;

	public Transform target;

	public float LastSearchRange;

	public Unit REDBASE;

	public Unit GRNBASE;

	public bool myBaseDestroyed;

	public AI_Controller()
	{
		StopDist = 5f;
	}

	public virtual void Start()
	{
		// Start looks up the two bases by object name, so the scene needs objects named base_RED
		// and base_GREEN that carry a Unit.
		MyUnit = (Unit)gameObject.GetComponent(typeof(Unit));
		REDBASE = (Unit)GameObject.Find("base_RED").GetComponent(typeof(Unit));
		GRNBASE = (Unit)GameObject.Find("base_GREEN").GetComponent(typeof(Unit));
	}

	// Update is called once per frame
	public virtual void Update()
	{
		if (target)
		{
			if (!IsBASE)
			{
				var vector = transform.InverseTransformPoint(target.position);
				float angle;
				// Vector3.up.x is 0, so this tests whether the target lies left of the unit's
				// local up axis. Vector2.Angle is unsigned, and this branch gives it a sign: a
				// local offset of (-3, 3) yields -45, which turns the unit with Rotate(1).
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
					MyUnit.Rotate(1f);
				}                
				else
				{
					MyUnit.Rotate(-1f);
				}
				if (Mathf.Abs(angle) < 5f && Shooting && !(Vector2.Distance(target.transform.position, transform.position) >= 40f))
				{
					MyUnit.Fire();
				}
				// Beyond 7 units it moves forward, under 5 it backs off, and in between it strafes
				// sideways.
				if ( Vector2.Distance(target.position, transform.position) > 7f)
				{
					MyUnit.Move(new Vector2(0, 1));
				}
				else
				{
					if (Vector2.Distance(target.position, transform.position) < 5f)
					{
						MyUnit.Move(new Vector2(0, -1));
					}
					else
					{
						MyUnit.Move(new Vector2(1, 0));
					}
				}                
			}
			var targetU = target.gameObject.GetComponent(typeof(Unit)) as Unit;
			if (targetU.health <= 0 || Vector2.Distance(target.transform.position, transform.position) > LastSearchRange)
			{
				target = null;
				LastSearchRange = 40f;
			}
		}
		else
		{
			FindNewEnemy(LastSearchRange);
		}
	}

	public virtual void FindNewEnemy(float radius)
	{
        GameObject[] ships = GameObject.FindGameObjectsWithTag("Unit");
		// The int overload of Random.Range excludes the max, so any ship in the array can be
		// sampled.
		var UR = UnityEngine.Random.Range(0,ships.Length);
        if (ships[UR] != transform)
        {
			var other = ships[UR].GetComponent(typeof(Unit)) as Unit;
            if (other.Team != MyUnit.Team)
            {
                if (Vector2.Distance(ships[UR].transform.position, transform.position) < radius)
                {
                   if (other.health > 0)
                   {
						target = ships[UR].transform;
						Shooting = true;
						StopDist = 5f;
					    if (other.IsBASE)
					    {
					    	Debug.Log(MyUnit.NickName+" направляется к базе");
					    }

				   }
                }
            }
        }
        if (!target)
        {
            LastSearchRange += 5;
        }
	}
}
