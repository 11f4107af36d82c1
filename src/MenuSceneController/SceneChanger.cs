using UnityEngine;

public class SceneChanger : MonoBehaviour {

	public int sceneNum;
	public int currentButtonCount;
	public int maxButtonCount = 4;

	// Use this for initialization
	void Start () {
		currentButtonCount = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
	
	}

	public void ButtonClicked(){
		currentButtonCount += 1;
		if(currentButtonCount >= maxButtonCount){
			Application.LoadLevel(sceneNum);
		}
	}
}
