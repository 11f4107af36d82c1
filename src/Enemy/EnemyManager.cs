/*
 * Runs endless enemy waves. When the enemies list is empty, Update raises difficulty and schedules
 * Spwan three seconds later. Spwan creates up to ten enemies whose damage, bullet speed and
 * prepare time scale with difficulty. Enemies must leave the list through RemoveEnemy for the next
 * wave to start.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyManager : MonoBehaviour {

	public static EnemyManager instance;
	public int difficulty;

	public List<GameObject> prefabs = new List<GameObject>();
	public List<GameObject> enemies = new List<GameObject>();

	/// <summary>
	/// Set while a Spwan call is pending, so the empty-list check doesn't schedule another one on
	/// every frame of the three-second wait.
	/// </summary>
	bool spawning;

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
		
	}
	
	// Update is called once per frame
	void Update () {
		if (enemies.Count == 0 && !spawning)
        {
            difficulty += 1;
            spawning = true;

			Invoke("Spwan", 3f);
		}
	}

	public void RemoveEnemy(GameObject e){
		if(enemies.Contains(e)){
			enemies.Remove(e);
		}
	}

	public void Spwan(){
		
		// Wave size equals difficulty, capped at 10.
		int num = difficulty;
		if(num > 10){
			num = 10;
		}
		
		for(int i = 0; i < num; i++){
			GameObject e = null;
			// Prefab 1 has a 30% chance from difficulty 3. Failing that, prefab 2 has a 20% chance
			// from difficulty 6, and otherwise prefab 0 is used, so prefabs needs three entries
			// once difficulty reaches 6.
			if(difficulty >= 3 && Random.Range(0f, 1f) <= 0.3f){
				// Spawned at (100,100,100), far outside the ±3 play band.
				e = Instantiate(prefabs[1], new Vector3(100, 100, 100) , Quaternion.identity) as GameObject;
				Enemy enemy = e.GetComponent<Enemy>();
				enemy.damage = 20 + difficulty * 2;
				if(enemy.damage > 60){
					enemy.damage = 60;
				}
				enemy.bulletSpeed = 1 + difficulty/5f;
				if(enemy.bulletSpeed > 4){
					enemy.bulletSpeed = 4;
				}
				// Prepare time falls from 4 by 0.1 per difficulty level and stops at 2. Adding i
				// spaces the wave one second apart, so difficulty 5 gives 3.5, 4.5, 5.5 and so on.
				enemy.prepareTime = 4 - difficulty/10f;
				if(enemy.prepareTime < 2){
					enemy.prepareTime = 2;
				}
				enemy.prepareTime += i * 1;
				enemies.Add(e);
			}else if(difficulty >= 6 && Random.Range(0f, 1f) <= 0.2f){
				e = Instantiate(prefabs[2], new Vector3(100, 100, 100) , Quaternion.identity) as GameObject;
				Enemy enemy = e.GetComponent<Enemy>();
				enemy.damage = 20 + difficulty * 5;
				if(enemy.damage > 100){
					enemy.damage = 100;
				}
				enemy.bulletSpeed = 2 + difficulty/10f;
				if(enemy.bulletSpeed > 3){
					enemy.bulletSpeed = 3;
				}
				enemy.prepareTime = 4 - difficulty/10f;
				if(enemy.prepareTime < 2){
					enemy.prepareTime = 2;
				}
				enemy.prepareTime += i * 1;
				enemies.Add(e);
			}else{
				e = Instantiate(prefabs[0], new Vector3(100, 100, 100), Quaternion.identity) as GameObject;
				Enemy enemy = e.GetComponent<Enemy>();
				// Basic enemy at difficulty 5: damage 25 (cap 30) and bullet speed 3 (cap 8).
				enemy.damage = 20 + difficulty;
				if(enemy.damage > 30){
					enemy.damage = 30;
				}
				enemy.bulletSpeed = 2 + difficulty/5f;
				if(enemy.bulletSpeed > 8){
					enemy.bulletSpeed = 8;
				}
				enemy.prepareTime = 4 - difficulty/10f;
				if(enemy.prepareTime < 2){
					enemy.prepareTime = 2;
				}
				enemy.prepareTime += i * 1;
				enemies.Add(e);
			}			
		}
		spawning = false;
	}
}
