using UnityEngine;

/// <summary>
/// The lever. Each new press of Action or F (playerControl.playerPresed turning true) while the
/// player stands in its trigger switches coly, which makes zButtonPinioane drive doorS instead of
/// doorD.
/// </summary>
public class zInteractPlatforms : MonoBehaviour
{

	public static bool coly;
	private bool lastPresed;

	// Use this for initialization
	void Start ()
	{
		// Statics outlive scene loads, so each scene starts with doorD.
		coly = false;
	}

	void OnTriggerStay (Collider other)
	{
		if (other.gameObject.tag == "player") {
			if (playerControl.playerPresed == true && lastPresed == false) {
				coly = !coly;
			}
			lastPresed = playerControl.playerPresed;
		}
	}
}
