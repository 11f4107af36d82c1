using UnityEngine;

public class ConfirmButtonManager : MonoBehaviour {

    public confirmButton p1confirm;
    public confirmButton p2confirm;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (p1confirm.buttonFull && p2confirm.buttonFull)
        {
            print("both buttons full");
        }

    }
}
