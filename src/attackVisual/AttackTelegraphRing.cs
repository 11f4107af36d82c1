/*
 * Plays a countdown telegraph with iTween. A child Ring shrinks from initialScale to nothing while
 * a child Marker slides from the center to just below the ring, both linearly over time seconds.
 * When the scale tween finishes, OnComplete clears isPlaying and restarts this object's particle
 * system in red.
 */
using UnityEngine;

public class AttackTelegraphRing : MonoBehaviour {
	GameObject ring;
	GameObject marker;

	public float initialScale = 3f;
	public float scaleStep = 0.01f;
	public float time = 3f;
	public bool isPlaying;


	void Awake () {
		
		// Both children must exist under these names; FindChild returns null otherwise, and
		// .gameObject then throws.
		ring 	= this.transform.FindChild("Ring").gameObject;
		marker = this.transform.FindChild("Marker").gameObject;
	}

	void Update () {
		
	}

	public void StartAnimation(){
		ring.transform.localScale = Vector3.one * initialScale;
		marker.transform.position = this.transform.position;
		// oncompletetarget sends the OnComplete message to this object rather than to the ring.
		iTween.ScaleTo( ring, iTween.Hash( "scale", Vector3.zero, "time", time , "easetype", iTween.EaseType.linear, "onComplete", "OnComplete", "oncompletetarget", this.gameObject) );
		// The target is fixed at 0.97 below the ring's position at the moment the animation
		// starts.
		iTween.MoveTo( marker, iTween.Hash( "position", ring.transform.position + new Vector3(0, -0.97f), "time", time, "easetype", iTween.EaseType.linear ) );
		isPlaying = true;
	}


	void OnComplete(){
		isPlaying = false;

		ParticleSystem chargeParticle = this.GetComponent<ParticleSystem>();
		chargeParticle.startColor = new Color(1f, 0f, 0f, 1f);
        chargeParticle.Stop();
        chargeParticle.Play();
    }
}
