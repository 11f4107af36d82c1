/*
 * Handles player taps. A tap from player 1 or 2 spends 10 of that player's energy in Gamemanager
 * and spawns a shockwave at the touch point, made of a visual effect and a short-lived pooled
 * collider. Bullet reads its static boundary distance.
 */
using UnityEngine;

public class GameController2 : MonoBehaviour {

	public GameObject touchColliderPrefab;
	public GameObject touchEffect;
	/// <summary>
	/// Distance from the center to each player's line; bullets past ±this value in y damage the
	/// shared health.
	/// </summary>
	public static float playerBoundaryToCenterDistance = 3f;
	public Camera cam;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void OnTapBegan(PlayerTouch pt){
        switch (pt.player)
        {
            case 1:
                // Energy must be greater than 10, so a player with exactly 10 can't fire.
                if (Gamemanager.instance.enegy_p1 > 10)
                {
                    Gamemanager.instance.enegy_p1 -= 10;
                    GenerateShockWave(pt);
                }
                break;
            case 2:
                if(Gamemanager.instance.enegy_p2 > 10)
                {
                    Gamemanager.instance.enegy_p2 -= 10;
                    GenerateShockWave(pt);
                }
                break;
        }
	}

	public void OnTapEnded(PlayerTouch pt){
        
    }

	public void OnHoldEnded(PlayerTouch pt){

	}


	public void GenerateShockWave(PlayerTouch pt){

		Vector3 touchPosition = cam.ScreenToWorldPoint(pt.position);
		// The effect's z is forced to 5, while the collider below keeps the z from the camera
		// conversion.
		touchPosition.z = 5f;
		RecycleMan.instance.RecycleInstantiate(touchEffect, touchPosition, this.transform);

		GameObject collider = RecycleMan.instance.RecycleInstantiate(touchColliderPrefab,  cam.ScreenToWorldPoint(pt.position), this.transform);
		// The collider exists for only 0.2 seconds before going back to the pool.
		RecycleMan.instance.RecycleDestory(collider, 0.2f);
	}
}
