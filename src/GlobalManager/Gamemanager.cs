/*
 * Holds the shared match state: one health pool that both players defend, each player's energy,
 * and the score. Update copies these into the bars and score text, refills energy and clamps
 * values. TakeDmg loads scene 3 when health runs out, and SpawnStar drops pooled health stars on a
 * repeating timer.
 */
using UnityEngine;

public class Gamemanager : MonoBehaviour {

	public static Gamemanager instance;

	public float maxHp = 200f;
	public float hp;

	public float enegy_p1 = 100f;
	public float enegy_p2 = 100f;

    public EnergyBar enegy_bar_p1;
    public EnergyBar enegy_bar_p2;
    public EnergyBar hp_bar;

    public GameObject starPrefab;

    public float starSpawnTimer = 50f;
    public long score;
    public UnityEngine.UI.Text score_txt;

	void Awake()
	{
		if (!instance){
			instance = this;
		}
		else{
			Destroy(this.gameObject);
		}		
	}

	// Use this for initialization
	void Start () {
		hp = maxHp;
        hp_bar.SetValueMax((int)maxHp);
		enegy_p1 = 100;
		enegy_p2 = 100;
        AudioManager.instance.PlayBGM("BackgroundMusic_Sprint");
        // The first star comes after 120 seconds, then one every starSpawnTimer seconds, using the
        // value read at Start.
        InvokeRepeating("SpawnStar", 120f, starSpawnTimer);

    }

    // Update is called once per frame
    void Update()
    {
        // The bars show truncated values from before this frame's refill.
        hp_bar.valueCurrent = (int)hp;
        enegy_bar_p1.valueCurrent = (int)enegy_p1;
        enegy_bar_p2.valueCurrent = (int)enegy_p2;

        // Energy refills at 20 per second and is capped at 100, so an empty bar fills in five
        // seconds.
        enegy_p1 += 20 * Time.deltaTime;
		enegy_p2 += 20 * Time.deltaTime;

		if(enegy_p1 > 100){
			enegy_p1 = 100;
		}
		if(enegy_p2 > 100){
			enegy_p2 = 100;
		}

		// Pickups can push health above maxHp; it is clamped here on the next frame.
		if(hp > maxHp){
			hp = maxHp;
		}
		if(hp < 0){
			hp = 0;
		}
        if (score_txt)
        {
            score_txt.text = score.ToString();
        }
    }

	public void TakeDmg(float dmg){
		hp -= dmg;
		if(hp <= 0){
			Application.LoadLevel(3);
		}
	}

    public void SpawnStar()
    {
        // The star lands at a random offset within ±3 in x and ±2 in y around the manager.
        RecycleMan.instance.RecycleInstantiate(starPrefab, this.transform.position + new Vector3(Random.Range(-3f, 3f), Random.Range(-2f, 2f)), transform);
    }

    public void AddScore(int s)
    {
        score += s;
    }
}
