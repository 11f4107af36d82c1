/*
 * Keeps a singleton that turns Unity touches into PlayerTouch records in a static dictionary keyed
 * by fingerId, which other scripts read directly. Each frame, a touch that begins is assigned to
 * player 2 on the upper half of the screen or player 1 on the lower half and reported to
 * targetGameObject as OnTapBegan. When it ends, its accumulated time picks OnTapEnded or
 * OnHoldEnded. Moved touches update their position, and every live record gains the frame's delta
 * time.
 */
using UnityEngine;
using FullInspector;
using System.Collections.Generic;

public class TouchInputManager : BaseBehavior {

    public static Dictionary<int, PlayerTouch> touches = new Dictionary<int, PlayerTouch>();
    public static TouchInputManager instance;

    public GameObject targetGameObject;
    public float yBorder;
    public float tapThreshold = 0.2f;

    public override void Awake()
    {
        base.Awake();
        if (!TouchInputManager.instance)
        {
            TouchInputManager.instance = this;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    // Use this for initialization
    void Start () {
        // Half the screen height splits the players; on a 1080-pixel-high screen, touches at y 540
        // or above belong to player 2.
        yBorder = Screen.height/2f;
    }
	
	// Update is called once per frame
	void Update () {
        if (Input.touchCount == 0)
        {
            // With no fingers down, any entries whose end or cancel was missed are dropped.
            touches.Clear();
        }
        for (int i = 0; i < Input.touchCount; i++)
        {
            
            int id = Input.GetTouch(i).fingerId;
            switch (Input.GetTouch(i).phase)
            {
                case TouchPhase.Began:
                    // A reused fingerId would make Add throw, so any stale record is removed
                    // first.
                    if (touches.ContainsKey(id))                    
                        touches.Remove(id);                  
                    touches.Add(id, new PlayerTouch(id));
                    touches[id].position = Input.GetTouch(i).position;
                    if(touches[id].position.y >= yBorder)                    
                        touches[id].player = 2;                    
                    else
                        touches[id].player = 1;
                    targetGameObject.SendMessage("OnTapBegan", touches[id]);                    
                    break;               

                case TouchPhase.Ended:
                    if (touches.ContainsKey(id))
                    {    
                        // With the default 0.2 threshold, a touch lasting 0.15 seconds counts as a
                        // tap and one lasting 0.5 seconds as a hold.
                        if(touches[id].time <= tapThreshold)                    
                            targetGameObject.SendMessage("OnTapEnded", touches[id]);                        
                        else
                            targetGameObject.SendMessage("OnHoldEnded", touches[id]);
                        
                        touches.Remove(id);
                    }
                    break;

                case TouchPhase.Canceled:
                    touches.Remove(id);
                    break;

                case TouchPhase.Moved:
                    if (touches.ContainsKey(id))                  
                        touches[id].position = Input.GetTouch(i).position;
                    
                    break;

            }
            
            if (touches.ContainsKey(id))
                touches[id].Update();

        }
       
    }
}

public class PlayerTouch
{
    public int index;
    public int player;
    public Vector2 position;
    public float time;

    public PlayerTouch(int _index) { index = _index; }

    public void Update() { time += Time.deltaTime; }
}
