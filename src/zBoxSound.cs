/*
 * Plays a sound while the object moves and pauses it while still, judging motion by the change in
 * position between frames. The object is destroyed on touching a "deadGround" trigger.
 */
using UnityEngine;

public class zBoxSound : MonoBehaviour
{

	public AudioSource objSound;
	public Vector3 velocity;
	private Vector3 lastPosition;
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (velocity != Vector3.zero) {
			if (objSound.isPlaying == false) {
				objSound.Play ();
			}
		} else {
			objSound.Pause ();
		} 
		// Computed after the sound check, so the sound reacts one frame late. Only the comparison
		// with zero matters, so the reversed sign is harmless.
		velocity = lastPosition - transform.position; 
		lastPosition = transform.position; 
	}
	void OnTriggerEnter (Collider other)
	{
		
		if (other.gameObject.tag == "deadGround") {
			Destroy (gameObject);
		}
	}
}
