/*
 * Moves a pooled projectile toward the player boundaries, and homes it when it is a rocket. When
 * it crosses either boundary it charges its damage to Gamemanager's shared health. Start sets the
 * lifetime and attaches a short-lived pooled effect. Update steers rockets, counts life down, and
 * returns the bullet to RecycleMan when it leaves the band of
 * ±GameController2.playerBoundaryToCenterDistance or when life runs out.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {

    public enum bulletType
    {
        normal,
        rocket
    }
    public Vector2 velocity;
    public float speed = 1.0f;
    public bulletType myType = bulletType.normal;
    public GameObject effect;
    public GameObject explosion;
    public Transform target;
    public float damage;

    /// <summary>
    /// Seconds left before the bullet goes back to the pool without dealing damage; Update lowers
    /// it by Time.deltaTime each frame.
    /// </summary>
    public float life;
    public float maxLife = 3.0f;

    // Use this for initialization
    void Start () {
        life = maxLife;
        GameObject effect_ = RecycleMan.instance.RecycleInstantiate(effect, transform.position, this.transform);
        // The effect is parented to the bullet so it follows it, and it goes back to the pool
        // after one second.
        RecycleMan.instance.RecycleDestory(effect_, 1f);
    }

    // Update is called once per frame
    void Update () {
	    if (life > 0)
        {
            switch (myType)
            {
                case bulletType.normal:
                    break;
                case bulletType.rocket:
                    if (target)
                    {
                        if (target.tag == "beat")
                        {
                            if (!target.gameObject.activeSelf)
                            {
                                // The target has been recycled (deactivated), so the stored
                                // velocity shrinks by 10% each frame instead of steering.
                                velocity *= 0.9f;
                            }
                            else
                            {
                                Vector3 rotate = new Vector3(0, 0, 50f);                                
                                float speedAcc;
                                if (target.GetComponent<Bullet>().myType == Bullet.bulletType.rocket)
                                {
                                    speedAcc = 0.5f;
                                }
                                else
                                {
                                    speedAcc = 1f;
                                }
                                // Speed grows with distance: with speedAcc 1 and the target 2
                                // units away the rocket moves at 2 units per second and slows as
                                // it closes in; a rocket target halves that.
                                Vector2 directionVec = target.position - transform.position;
                                Quaternion toRotation = Quaternion.FromToRotation(Vector3.up, directionVec);
                                // Turns at most 50 degrees per second toward the target, so the
                                // rocket curves instead of snapping onto it.
                                transform.rotation = Quaternion.RotateTowards(transform.rotation, toRotation, rotate.z * Time.deltaTime);
                                velocity = transform.up * speedAcc * directionVec.magnitude;
                                GetComponent<Rigidbody2D>().velocity = velocity;
                            }
                        }
                            
                    }

                    break;
            }

            life -= Time.deltaTime;
            // Passing ±3 in y (the default) counts as reaching a player, so damage is dealt before
            // the bullet is recycled.
            if (transform.position.y > GameController2.playerBoundaryToCenterDistance || transform.position.y < -GameController2.playerBoundaryToCenterDistance)
            {
                Gamemanager.instance.TakeDmg(damage);
                RecycleMan.instance.RecycleDestory(this.gameObject);
            }
        }
        else
        {
            RecycleMan.instance.RecycleDestory(this.gameObject);
        }

	}
        

    void OnCollisionEnter2D(Collision2D c)
    {
        
    }
}
