/*
 * Fills a gauge while any touch tracked by TouchInputManager lies within one world unit of the
 * button, growing its scale by 0.02 per frame and shrinking it by 0.002 when untouched. At scale 1
 * the gauge clamps and sets buttonFull, so about 50 held frames fill it from empty.
 */
using UnityEngine;

public class confirmButton : MonoBehaviour {

    public bool buttonDown;
    public bool buttonFull;

    public GameObject buttonFill;
    public Camera cam;
	// Use this for initialization
	void Awake () {
        buttonFill.transform.localScale = Vector2.zero;
	}
	
	// Update is called once per frame
	void Update () {
        buttonDown = false;
        for (int i = 0; i < Input.touchCount; i++)
        {
            // Stored screen positions are converted to world space through cam before the distance
            // is measured.
            if (TouchInputManager.touches.ContainsKey(Input.GetTouch(i).fingerId) && Vector2.Distance(cam.ScreenToWorldPoint(TouchInputManager.touches[Input.GetTouch(i).fingerId].position), this.transform.position) < 1)
                buttonDown = true;
        }

        if (buttonDown)
        {
            buttonFill.transform.localScale += new Vector3(0.02f, 0.02f);
        }
        else
        {
            if (buttonFill.transform.localScale.x > 0)
                buttonFill.transform.localScale -= new Vector3(0.002f, 0.002f);
            
        }
        if (buttonFill.transform.localScale.y >= 1)
        {
            buttonFill.transform.localScale = new Vector3(1f, 1f);
            buttonFull = true;
        }
            
        else
            buttonFull = false;
    }
}
