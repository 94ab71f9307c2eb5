using System;
using UnityEngine;

/// <summary>
/// Unit script.
/// </summary>
[Serializable]
public class Unit : MonoBehaviour
{
	/// <summary>
	/// Five kill-feed slots; Start fills them by name and UpdateKillog shifts through indices 0 to
	/// 4, so the array must stay at length 5.
	/// </summary>
	public GUIText[] KillLog = new GUIText[5];			//KillLog - Индикация убийств на экране
	public string NickName = "Bot";						//NickName - Ник игрока
	public bool Bot = true;								//Bot - Бот-ли это?
	public bool IsBASE = false;							//IsBASE - Это база?
	public int Team;									//Team - Команда
	public int Level;									//Level - Уровень
	public SpriteRenderer spr;							//spr - Спрайт
	public float Damage = 10.0f;						//Damage - Урон
	public int kills = 0;								//kills - Убийства
	public int loses = 0;								//loses - Смерти
	public float health = 100;							//health - Здоровье 
	public float MaxHealth = 100;						//MaxHealth - Макс.Здоровье 
	public float armour = 0;							//armour - Броня 
	public float FireRate = 0.6f;						//FireRate - Скорость атаки 
	public float LastShotTime = 0;						//LastShotTime - Попоследний выстрел
	public GameObject _bullet;							//_bullet - Префаб пули
	public AudioSource WeapSFX;							//WeapSFX - Аудио источник
	public AudioClip[] SFX;								//SFX - Эффекты (0 - Выстрел, 1 - Взрыв)
	public Sprite[] ShipType;							//ShipType - Спрайты кораблей
	public int Ship = 0;								//Ship - Корабль (в спрайтах)
	public float DeathTime;								//DeathTime - Время смерти
	public float RespawnTime = 10.0f;					//RespawnTime - Время возрождения
	public bool spawned = true;							//spawned - Респавнится?
	public bool CanSpawn = true;						//CanSpawn - Кооледж спавран
	public SpriteRenderer SR;							//SR - Спрайт рендерер
	public BoxCollider2D BC2D;							//BC2D - Бокс коллайдер (2D)
	public AI_Controller AISCR;							//AISCR - Скрипт ИИ
	public BaseTurret[] turrets = new BaseTurret[4];	//turrets - Турели базы (только для базы)
	public SpriteRenderer HealthBAR;					//HealthBAR - Полоска здоровья
	public SpriteRenderer ArmourBAR;					//ArmourBAR - Полоска брони
	/// <summary>
	/// 101 entries so that indices 0 to 100 cover every whole percent shown by the bars in Update.
	/// </summary>
	public Sprite[] HP_sprite = new Sprite[101];		//HP_sprite - Спрайты полоски здоровья
	public Sprite[] AP_sprite = new Sprite[101];		//AP_sprite - Спрайты полоски брони
	public string[] RandName = {"Jack","Robert","Frank","Mike","Alex","Don","John","Lucas","Gordon"};
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	public void Start()
	{
		spr = gameObject.GetComponent(typeof(SpriteRenderer)) as SpriteRenderer;
		SR = gameObject.GetComponent(typeof(SpriteRenderer)) as SpriteRenderer;
		BC2D = gameObject.GetComponent(typeof(BoxCollider2D)) as BoxCollider2D;
		if(Bot)
		{
			AISCR = gameObject.GetComponent(typeof(AI_Controller)) as AI_Controller;
			// The int overload of Random.Range excludes the upper bound, so any of the names can
			// be picked.
			NickName = RandName[UnityEngine.Random.Range(0, RandName.Length)];
		}
		else 
		{
			spr.sprite = ShipType[PlayerPrefs.GetInt("PlayerShip", 0)];
			NickName = PlayerPrefs.GetString("PlayerName", "Player");
		}
		// Needs scene objects named "KillLog#1" to "KillLog#5"; if one is absent, Find returns
		// null and GetComponent throws.
		for(int i = 0; i < 5; i++)
			KillLog[i] = GameObject.Find("KillLog#" + (i+1)).GetComponent(typeof(GUIText)) as GUIText;
		// A base takes its bar sprites from the first Unit-tagged object whose first health sprite
		// is set. If none has it, the last object's arrays are kept.
		if(IsBASE)
		{
			GameObject[] UnitArray = GameObject.FindGameObjectsWithTag("Unit");
			for(int i = 0; i < UnitArray.Length; i++)
		{
				HP_sprite = (UnitArray[i].GetComponent(typeof(Unit)) as Unit).HP_sprite;
				AP_sprite = (UnitArray[i].GetComponent(typeof(Unit)) as Unit).AP_sprite;
				if(HP_sprite[0])
					break;
			}
		}
		else if(Bot) spr.sprite = ShipType[UnityEngine.Random.Range(0, ShipType.Length)];
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	public void Update()
	{
		// Respawn is due RespawnTime seconds after DeathTime, e.g. a death at 30 s with 10 s
		// respawns after 40 s. Bases never reach this, because Kill leaves them marked spawned.
		if(!spawned && (Time.time > DeathTime + RespawnTime))
		{
			// Team 1 reappears at (0, 45) facing 180 degrees, and team 0 at (0, -45) facing 0.
			if(Team == 1 && CanSpawn) Spawn(0,  45, 180);
			if(Team == 0 && CanSpawn) Spawn(0, -45,   0);
		}
		if(Bot)
		{
		// Index is the health percentage, e.g. 50 of 100 gives 50. Health must stay within
		// 0..MaxHealth and armour within 0..100, or the lookup leaves the 101-entry arrays.
		HealthBAR.sprite = HP_sprite[Mathf.RoundToInt(health / MaxHealth * 100)];
		ArmourBAR.sprite = AP_sprite[Mathf.RoundToInt(armour)];
		}
		else
		{
			// The player's own bars are hidden by zero alpha every frame rather than by being
			// disabled.
			HealthBAR.color = new Color(HealthBAR.color.r, HealthBAR.color.g, HealthBAR.color.b, 0);
			ArmourBAR.color = new Color(ArmourBAR.color.r, ArmourBAR.color.g, ArmourBAR.color.b, 0);
		}
		// Only the camera's z angle is copied into each bar; the bar's other angles are kept.
		var camrot = Camera.main.transform.eulerAngles.z;
		var hpangles = HealthBAR.transform.eulerAngles;
		hpangles.z = camrot;
		HealthBAR.transform.eulerAngles = hpangles;
		var aangles = ArmourBAR.transform.eulerAngles;
		aangles.z = camrot;
		ArmourBAR.transform.eulerAngles = aangles;
	}
	
	/// <summary>
	/// Move the specified direction.
	/// </summary>
	/// <param name="direction">Direction.</param>
	public void Move(Vector2 direction)
	{
		rigidbody2D.AddRelativeForce(direction, ForceMode2D.Impulse);
	}
	
	/// <summary>
	/// Rotate the specified amount.
	/// </summary>
	/// <param name="amount">Amount.</param>
	public void Rotate(float amount)
	{
		// Rigidbody2D angular velocity is in degrees per second, so an amount of 1 turns at 80
		// degrees per second.
		rigidbody2D.angularVelocity = amount * 80;
	}
	
	/// <summary>
	/// Fire this instance.
	/// </summary>
	public void Fire()
	{
		if(Time.time > LastShotTime + FireRate)
		{
			// Spawns one local unit ahead of the ship, along its up axis.
			GameObject _newBullet = Instantiate(_bullet, transform.TransformPoint(Vector3.up), transform.rotation) as GameObject;
			_newBullet.tag = "Bullet";
			_newBullet.name = "bullet";
			SpriteRenderer spr = _newBullet.GetComponent(typeof(SpriteRenderer)) as SpriteRenderer;
			// Team 1 shots are red on layer 12, and all others are green on layer 9.
			if(Team == 1)
			{
				spr.color = Color.red;
				_newBullet.layer = 12;
			}
			else
			{
				spr.color = Color.green;
				_newBullet.layer = 9;				
			}
			Bullet _bulletScript = _newBullet.GetComponent(typeof(Bullet)) as Bullet;
			_bulletScript.Parent = this;
			_bulletScript.Damage = Damage;

			// The shot adds the shooter's current velocity to a forward impulse of 30, so the shot
			// keeps the ship's speed.
			_newBullet.rigidbody2D.AddRelativeForce(Vector2.up * 30, ForceMode2D.Impulse);
			_newBullet.rigidbody2D.velocity += rigidbody2D.velocity;
			LastShotTime = Time.time;
			WeapSFX.PlayOneShot(SFX[0], 1.0f);
			WeapSFX.pitch = UnityEngine.Random.Range(0.8f, 1.2f);
		}
	}
	
	/// <summary>
	/// killer may be null while killerExist is true; the kill log then credits a turret.
	/// </summary>
	public void Kill(bool killerExist, Unit killer)
	{
		if(Bot && !IsBASE) AISCR.enabled = false;
		UpdateKillog(killerExist, killer);
		WeapSFX.PlayOneShot(SFX[1], 1.0f);
		health = 0;
		SR.enabled = false;
		BC2D.enabled = false;
		DeathTime = Time.time;
		if(IsBASE)
		{
			spawned = true;
			turrets[0].enabled = false;
			turrets[1].enabled = false;
			turrets[2].enabled = false;
			turrets[3].enabled = false;
		}
		else spawned = false;
		// A death is counted only when killerExist is true. A kill is credited only when a killer
		// Unit is given.
		if(killerExist) loses++;
		if(killer)
			killer.kills += 1;
	}
	//Spawn(X, Y, RotZ)
	public void Spawn(float x, float y, float rot)
	{
		spawned = true;
		transform.position = new Vector2(x, y);
		Vector3 euler = transform.rotation.eulerAngles;
		euler.z = rot;
		transform.rotation = Quaternion.Euler(euler);
		SR.enabled = true;
		BC2D.enabled = true;
		if(Bot)
		{
			AISCR.enabled = true;
			spr.sprite = ShipType[UnityEngine.Random.Range(0, ShipType.Length)];
		}
		// Health is reset to MaxHealth and armour to a flat 100.
		health = MaxHealth;
		armour = 100;
	}

	public void UpdateKillog(bool killerExist, Unit killer)
	{
		// Shifting runs from the oldest slot down to the newest. Copying in the other order would
		// overwrite the whole feed with the latest entry.
		KillLog[4].text  =  KillLog[3].text;
		KillLog[3].text  =  KillLog[2].text;
		KillLog[2].text  =  KillLog[1].text;
		KillLog[1].text  =  KillLog[0].text;
		KillLog[4].color = KillLog[3].color;
		KillLog[3].color = KillLog[2].color;
		KillLog[2].color = KillLog[1].color;
		KillLog[1].color = KillLog[0].color;
		if(killer)
			KillLog[0].text = "" + killer.NickName + " убил " + NickName + "";
		else  if(killerExist)
			KillLog[0].text = "" + NickName + " убит турелью";
		else if(!killerExist)
			KillLog[0].text = "" + NickName + " убит";
		// The colour follows the victim's team, so a team 0 death shows red.
		if(Team == 0)
			KillLog[0].color = Color.red;
		else
			KillLog[0].color = Color.green;
	}
	
	/// <summary>
	/// Main function.
	/// </summary>
	public void Main(){}
}
