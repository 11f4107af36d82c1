/*
 * Turns touches into static left/right key flags for each player, which Player reads every frame.
 * A tap on the left half of the screen sets that player's left flag and clears the right one, and
 * the reverse for the right half. Ending a tap or a hold clears both of that player's flags.
 */
using UnityEngine;

public class GameController : MonoBehaviour {

    public static bool l1Key;
    public static bool r1Key;
    public static bool l2Key;
    public static bool r2Key;
    
    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update () {
        // Logs all four flags every frame.
        print("Player 1: " + l1Key + ", " + r1Key + " Player 2: " + l2Key + ", " + r2Key);
    }

    public void OnTapEnded(PlayerTouch pt)
    {
        // Any player value other than 1 is treated as player 2.
        if (pt.player == 1)
        {
            l1Key = false;
            r1Key = false;
        }
        else
        {
            l2Key = false;
            r2Key = false;
        }
    }

    public void OnHoldEnded(PlayerTouch pt)
    {
        if (pt.player == 1)
        {
            l1Key = false;
            r1Key = false;
        }
        else
        {
            l2Key = false;
            r2Key = false;
        }
    }

    public void OnTapBegan(PlayerTouch pt)
    {
        if (pt.player == 1)
        {
            // Screen.width / 2 is integer division, so with an odd width the middle column counts
            // as right.
            if (pt.position.x < Screen.width / 2)
            {
                l1Key = true;
                r1Key = false;
            }
            else
            {
                r1Key = true;
                l1Key = false;
            }
        }
        else
        {
            if (pt.position.x < Screen.width / 2)
            {
                l2Key = true;
                r2Key = false;
            }
            else
            {
                r2Key = true;
                l2Key = false;
            }
        }

    }

}
