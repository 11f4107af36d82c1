/*
 * Moves a beat vertically each frame by mainGameController.gameSpeed, up for player 1 and down for
 * player 2, and recycles it once it leaves ±3 in y. Reverse swaps player between 1 and 2 using 3 −
 * player.
 */
using UnityEngine;

public class BeatScript : MonoBehaviour {

	public int player;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(player == 1){
			// The step is per frame and is not scaled by time.
			transform.position += new Vector3(0, mainGameController.gameSpeed);
		}
        else if(player == 2){
			transform.position -= new Vector3(0, mainGameController.gameSpeed);
		}

        if (transform.position.y > 3f || transform.position.y < -3f)
        {
            RecycleMan.instance.RecycleDestory(gameObject);
        }
    }

	public void Reverse(){
		player = 3 - player;
	}
}
