/*
 * A pooled pickup that lasts 20 seconds. When an object tagged TouchCollider touches it, it adds
 * 50 to the shared health and 300 to the score, then goes back to the pool.
 */
using UnityEngine;

public class healthStar : MonoBehaviour {

    public float lifeTime;

    // Use this for initialization
    void Start () {
	
	}

    void OnEnable()
    {
        // OnEnable runs on every reuse from RecycleMan, so each star gets a fresh 20 seconds.
        lifeTime = 20;
    }
	
	// Update is called once per frame
	void Update () {

        lifeTime -= Time.deltaTime;
        if(lifeTime <= 0)
        {
            RecycleMan.instance.RecycleDestory(this.gameObject);
        }
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "TouchCollider")
        {
            // This may go above maxHp; Gamemanager clamps it on the next frame.
            Gamemanager.instance.hp += 50;
            RecycleMan.instance.RecycleDestory(this.gameObject);
            Gamemanager.instance.AddScore(300);
        }
    }
}
