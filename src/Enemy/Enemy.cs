/*
 * Chooses one of two players at random to face, flies onto the field with iTween, then shows an
 * attack ring while prepareTime counts down in Update. When the countdown ends it fires a recycled
 * bullet and turns to track it, and once that bullet goes inactive it picks a target again and
 * repeats. Colliders tagged "beat" deal their bullet's damage, and at zero health the enemy spawns
 * an effect, recycles its bullet, leaves EnemyManager, adds maxHealth to the score and destroys
 * itself.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {


	public float health;
	public float maxHealth;
	public float damage;
	public GameObject beatPrefab;
	public float bulletSpeed = 3f;
	private int targetPlayer;
	public GameObject attackIndicator;
	public GameObject destoryEffect;
	public GameObject onHitEffect;
	public float prepareTime = 3f;
	bool preparing;

	GameObject bullet;
	EnergyBar hp_img;
	Transform facing;
	Transform entry;

	bool reactived = false;


	// Use this for initialization
	void Start () {
		// Rounding a value in [1, 2] gives 1 below 1.5 and 2 above, so each player is picked about
		// half the time.
		targetPlayer = Mathf.RoundToInt(Random.Range(1f, 2f));
		if(targetPlayer == 1){
			facing = GameObject.Find("Player1").transform;
		}else if(targetPlayer == 2){
			facing = GameObject.Find("Player2").transform;
		}
		hp_img = this.GetComponentInChildren<EnergyBar>();
		hp_img.SetValueMax((int)maxHealth);

		transform.position = new Vector3(Random.Range(-15f, 15f), Random.Range(-3f, 3f));
		health = maxHealth;
		if(!entry){
			entry = GameObject.FindWithTag("Entry").transform;
		}
		preparing = false;
		// iTween sends OnEntered to this object after the two-second move, which starts the attack
		// countdown.
		iTween.MoveTo( this.gameObject, iTween.Hash("EaseType", "easeOutCirc", "position", entry.position + new Vector3(Random.Range(-3f, 3f), Random.Range(-2f, 2f)), "time", 2f , "oncomplete" , "OnEntered") );

	}

	// Update is called once per frame
	void Update () {
		if(facing){
			Vector3 dir = facing.position - transform.position;
			// Atan2 measures from the x axis, so subtracting 90 turns the sprite's up axis toward
			// the target; a target straight to the right gives -90.
			float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg - 90;
			transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
		}
		if(preparing){
			prepareTime -= Time.deltaTime;
			if(prepareTime <= 0){
				preparing = false;
				OnPrepared();
			}
		}
		hp_img.valueCurrent = (int)health;

		// reactived stops OnLostBeat from running every frame while the bullet stays inactive;
		// Attack clears it for the next bullet.
		if(bullet && !bullet.activeSelf && !reactived){
			OnLostBeat();
		}
	}

	void OnEntered(){
		
		preparing = true;
		GameObject ind = RecycleMan.instance.RecycleInstantiate(attackIndicator, this.transform.position, EnemyManager.instance.transform);
		AttackTelegraphRing ring = ind.GetComponent<AttackTelegraphRing>();
		// Matching the ring's duration to prepareTime makes its animation end when Update fires
		// the attack.
		ring.time = prepareTime;
		ring.StartAnimation();
	}

	void OnPrepared()
	{
		Attack();
	}

    void Attack()
    {
        Vector2 direction = (facing.position + new Vector3(Random.Range(-5f, 5f), 0) - transform.position).normalized;
        bullet = RecycleMan.instance.RecycleInstantiate(beatPrefab, this.transform.position + new Vector3(direction.x, direction.y));
		Bullet b = bullet.GetComponent<Bullet>();
        b.velocity = direction * bulletSpeed;
        bullet.GetComponent<Rigidbody2D>().velocity = b.velocity;
		b.target = this.transform;
		b.damage = damage;
	    b.life = b.maxLife;
        // From here the enemy rotates to follow its own bullet until OnLostBeat picks a player
        // again.
        facing = bullet.transform;

        reactived = false;
        AudioManager.instance.PlayAudioEffect("DamageOrHit2");
    }

	void OnDestory()
	{
		RecycleMan.instance.RecycleInstantiate(destoryEffect, this.transform.position);
		if(bullet){
			RecycleMan.instance.RecycleDestory(bullet);
		}
		EnemyManager.instance.RemoveEnemy(this.gameObject);
        AudioManager.instance.PlayAudioEffect("Explosion3");
        Gamemanager.instance.AddScore((int)maxHealth);
		Destroy(this.gameObject);
	}

	void OnLostBeat(){
		targetPlayer = Mathf.RoundToInt(Random.Range(1f, 2f));
		if(targetPlayer == 1){
			facing = GameObject.Find("Player1").transform;
		}else if(targetPlayer == 2){
			facing = GameObject.Find("Player2").transform;
		}
		prepareTime = 3f;
		OnEntered();

		reactived = true;

	}

	void OnHit(float dmg){
		health -= dmg;
		if(health <= 0){
			OnDestory();
		}else{
			RecycleMan.instance.RecycleInstantiate(onHitEffect, this.transform.position);
            AudioManager.instance.PlayAudioEffect("DamageOrHit3");
            Gamemanager.instance.AddScore((int)dmg);
        }
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "beat")
        {
		    Bullet bullet = other.GetComponent<Bullet>();
            OnHit(bullet.damage);
            if (bullet.myType == Bullet.bulletType.rocket)
            {
                bullet.velocity *= 0.5f;
            }
        }
    }




}
