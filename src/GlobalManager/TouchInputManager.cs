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
        yBorder = Screen.height/2f;
    }
	
	// Update is called once per frame
	void Update () {
        if (Input.touchCount == 0)
        {
            touches.Clear();
        }
        for (int i = 0; i < Input.touchCount; i++)
        {
            
            switch (Input.GetTouch(i).phase)
            {
                case TouchPhase.Began:
                    if (touches.ContainsKey(i))                    
                        touches.Remove(i);                  
                    touches.Add(i, new PlayerTouch(i));
                    touches[i].position = Input.GetTouch(i).position;
                    if(touches[i].position.y >= yBorder)                    
                        touches[i].player = 2;                    
                    else
                        touches[i].player = 1;
                    targetGameObject.SendMessage("OnTapBegan", touches[i]);                    
                    break;               

                case TouchPhase.Ended:
                    if (touches.ContainsKey(i))
                    {    
                        if(touches[i].time <= tapThreshold)                    
                            targetGameObject.SendMessage("OnTapEnded", touches[i]);                        
                        else
                            targetGameObject.SendMessage("OnHoldEnded", touches[i]);
                        
                        touches.Remove(i);
                    }
                    break;

                case TouchPhase.Canceled:
                    touches.Remove(i);
                    break;

                case TouchPhase.Moved:
                    if (touches.ContainsKey(i))                  
                        touches[i].position = Input.GetTouch(i).position;
                    
                    break;

            }
            
            if (touches.ContainsKey(i))
                touches[i].Update();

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
