/*
 * Fades a material's alpha when a "player"-tagged collider comes and goes. Entering sets alpha to
 * 1 and fades it down at 1 per second. Leaving sets it to 0 and fades it back up to 1. It writes
 * to the Material itself, so every renderer sharing it fades together.
 */
using UnityEngine;

public class zBlackTrigger : MonoBehaviour
{

	public bool fade;
	public bool fadeBack;
	public Material blackFadeMaterial;
	public float alphaScale;

	// Use this for initialization
	void Start ()
	{
		alphaScale = 1;
		fade = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		Color fadeColor = blackFadeMaterial.color;
		fadeColor.a = alphaScale;
		blackFadeMaterial.color = fadeColor;

		// The fade stops once alpha is no longer above 0.02, so the last step can land a little
		// below that.
		if (fade == true && alphaScale > 0.02) {
			alphaScale -= 1f * Time.deltaTime;
		} 

		if (fadeBack == true && alphaScale < 1f) {
			alphaScale += 1f * Time.deltaTime;
		}

	}
	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "player") {
			alphaScale = 1;
			fade = true;
			fadeBack = false;
		}
	}
	void OnTriggerExit (Collider other)
	{
		if (other.gameObject.tag == "player") {
			alphaScale = 0;
			fadeBack = true;
			fade = false;
		}
	}

}
