using UnityEngine;

public class TapToScene : MonoBehaviour {

	public int sceneNum;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.touchCount > 0 || Input.GetMouseButtonUp(0))
        {
			Application.LoadLevel(sceneNum);				
		}
	}
}
