/*
 * Lets a player bounce a beat back. A beat entering this trigger is remembered, along with the
 * side it came in on. While it stays in range, a held key for that side sends it Reverse. If it
 * leaves the trigger without being hit, a miss is logged.
 */
using UnityEngine;

public class Player : MonoBehaviour {
	
	public int player;
	private bool beatInRange;
	/// <summary>
	/// True when the beat's world x is below 0.
	/// </summary>
	private bool beatSideLeft;
	private GameObject touchingBeat;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// Any player value other than 1 reads player 2's flags.
		if(player == 1){
			if(beatInRange){
				if(beatSideLeft && GameController.l1Key){
					touchingBeat.SendMessage("Reverse");
					// Cleared so each entry can reverse the beat only once and the exit isn't
					// logged as a miss.
					beatInRange = false;
				}
				else if(!beatSideLeft && GameController.r1Key){
					touchingBeat.SendMessage("Reverse");
					beatInRange = false;
				}
			}
		}
		else{
			if(beatInRange){
				if(beatSideLeft && GameController.l2Key){
					touchingBeat.SendMessage("Reverse");
					beatInRange = false;
				}
				else if(!beatSideLeft && GameController.r2Key){
					touchingBeat.SendMessage("Reverse");
					beatInRange = false;
				}
			}
		}
		
	}

	void OnTriggerEnter2D(Collider2D col)
	{
        
		print (col.gameObject.transform.position.x);
			beatInRange = true;
			if(col.gameObject.transform.position.x < 0){
				beatSideLeft = true;
				print("left");
			}				
			else{
				beatSideLeft = false;
				print("right");

			}
			touchingBeat = col.gameObject;

	}
	
	void OnTriggerExit2D(Collider2D col)
	{
		if(beatInRange){
			beatInRange = false;
		    print("missed");
		}
	}
}
