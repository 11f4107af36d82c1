/*
 * Runs a turn-based call-and-repeat rhythm game on one screen. Each frame it gathers keyboard
 * presses, and touches arrive through OnTapBegan. The active player's press spawns a pooled beat
 * on the left or right at that player's height. Round n lasts n beats. At the end of a round the
 * turn passes to the other player, the light moves to them, and the round's last side is added to
 * pattern. Play then pauses until no active beats remain. Each beat is scored against pattern by
 * showing the check or the cross.
 */
using UnityEngine;
using System.Collections.Generic;

public class mainGameController : MonoBehaviour {

	public GameObject beat;
	public GameObject player1;
	public GameObject player2;
	public GameObject light;
	public KeyCode player1Left;
	public KeyCode player1Right;
	public KeyCode player2Left;
	public KeyCode player2Right;

	/// <summary>
	/// Which player may send beats; flipped at the end of every round.
	/// </summary>
	private bool p1Turn = true;
	private bool l1Key;
	private bool r1Key;
	private bool l2Key;
	private bool r2Key;
	/// <summary>
	/// True between rounds while beats from the last round are still on screen.
	/// </summary>
	private bool roundInterim;
	/// <summary>
	/// Side of the final beat of each finished round, 0 for left and 1 for right; at the start of
	/// round n it holds n − 1 entries.
	/// </summary>
	public List<int> pattern = new List<int>();
	private int beatsSent;
	/// <summary>
	/// Side of the latest beat: 0 for left, 1 for right.
	/// </summary>
	private int currentBeat;
	private int round = 1;
	/// <summary>
	/// Frames counted since the last beat; a new beat is allowed only after beatDelayTime (12)
	/// frames.
	/// </summary>
	private int beatDelayTimer;
	private int beatDelayTime = 12;

    public GameObject check;
    public GameObject cross;
    /// <summary>
    /// Units per frame that BeatScript moves every beat.
    /// </summary>
    public static float gameSpeed = 0.1f;

    // Use this for initialization
    void Start () {
	}

	void FixedUpdate()
	{

	}

	// Update is called once per frame
	void Update () {
        // Flags stay set until a beat is spawned, so a press made during the cooldown or between
        // rounds fires as soon as that period ends.
        GetInputs ();
		//If round is being played
		if (!roundInterim)
        {
			//delay to not get double beats if holding buttons	
			if(beatDelayTimer < beatDelayTime){
				beatDelayTimer ++;
			}
            //Player 1's turn
			else if(p1Turn)
            {
                //if left is pressed
				if(l1Key)
                {
					GameObject beatObject = RecycleMan.instance.RecycleInstantiate(beat, new Vector2(-1f,player1.transform.position.y));
					BeatScript beatScript = beatObject.GetComponent<BeatScript>();
					beatScript.player = 1;
					// Clears both players' flags, so any press by the other player is dropped too.
					ClearInputs();
                    beatsSent += 1;
					currentBeat = 0;
					CheckBeatAgainstPattern();
					beatDelayTimer = 0;
				}
                //right is pressed
				else if(r1Key)
                {
					GameObject beatObject = RecycleMan.instance.RecycleInstantiate(beat, new Vector2(1f,player1.transform.position.y));
					BeatScript beatScript = beatObject.GetComponent<BeatScript>();
					beatScript.player = 1;
					ClearInputs();
					beatsSent += 1;
					currentBeat = 1;
					CheckBeatAgainstPattern();
					beatDelayTimer = 0;
				}
			}	
            //Player 2's turn (p1turn is false)
			else
            {
                //left pressed
				if(l2Key)
                {
					GameObject beatObject = RecycleMan.instance.RecycleInstantiate(beat, new Vector2(-1f,player2.transform.position.y));
					BeatScript beatScript = beatObject.GetComponent<BeatScript>();
					beatScript.player = 2;
					ClearInputs();
                    beatsSent += 1;
					currentBeat = 0;
					CheckBeatAgainstPattern();
					beatDelayTimer = 0;
				}
                //right pressed
				else if(r2Key)
                {
					GameObject beatObject = RecycleMan.instance.RecycleInstantiate(beat, new Vector2(1f,player2.transform.position.y));
					BeatScript beatScript = beatObject.GetComponent<BeatScript>();
					beatScript.player = 2;
					ClearInputs();
					beatsSent += 1;
					currentBeat = 1;
					CheckBeatAgainstPattern();
					beatDelayTimer = 0;
				}
			}

		}        
		// Example: in round 3 the third beat makes beatsSent 3, so round becomes 4, the turn flips
		// and that beat's side is added to pattern.
		if(beatsSent == round)
        {																		
			round += 1;																		
			beatsSent = 0;																												
			p1Turn = !p1Turn;	
			SetNewLightPosition();													
			roundInterim = true;
			pattern.Add(currentBeat);
		}
		// FindGameObjectsWithTag returns only active objects, so recycled beats no longer hold up
		// the pause.
		if(roundInterim && GameObject.FindGameObjectsWithTag("beat").Length == 0)
        {		
			roundInterim = false;
		}		
	}

	
	void GetInputs()
    {
		if(Input.GetKeyDown(player1Left))
        {
			l1Key = true;
		}
		if(Input.GetKeyDown(player1Right))
        {
			r1Key = true;
		}
		if(Input.GetKeyDown(player2Left))
        {
			l2Key = true;
		}
		if(Input.GetKeyDown(player2Right))
        {
			r2Key = true;
		}
	}

	void ClearInputs()
    {
		l1Key = false;
		r1Key = false;
		l2Key = false;
		r2Key = false;
	}

	void CheckBeatAgainstPattern()
    {
        // Beats past the known pattern aren't scored. In round 3 the pattern has two entries, so
        // beats 1 and 2 are checked, and beat 3, which is about to be added, returns here.
        if (beatsSent > pattern.Count)
            return;
        // beatsSent counts from 1, hence the −1.
        if (currentBeat == pattern[beatsSent - 1]) {
            check.transform.localScale = new Vector3(1f, 1f, 1f);
        }			
		else
        {
			cross.transform.localScale = new Vector3(1f, 1f, 1f);
		}
			
	}

	void SetNewLightPosition()
    {
		if(p1Turn)
        {
			// Moves the light to x 0 at the now-active player's height and keeps its z.
			light.transform.position = new Vector3(0f, player1.transform.position.y, light.transform.position.z);
		} 
		else
        {
			light.transform.position = new Vector3(0f, player2.transform.position.y, light.transform.position.z);
		}
	}

    public void OnTapEnded(PlayerTouch pt)
    {
        Debug.Log(pt.player);
    }

    public void OnHoldEnded(PlayerTouch pt)
    {
        Debug.Log(pt.player);
    }

    public void OnTapBegan(PlayerTouch pt)
    {
        // Unlike the keyboard path, a tap sets only the flag for the touched half and leaves the
        // other side's flag as it was.
        if (pt.player == 1)
        {
            if(pt.position.x < Screen.width / 2)
            {
                l1Key = true;
            }
            else
            {
                r1Key = true;
            }
            
        }
        else
        {
            if (pt.position.x < Screen.width / 2)
            {
                l2Key = true;
            }
            else
            {
                r2Key = true;
            }
            
        }

    }

}
