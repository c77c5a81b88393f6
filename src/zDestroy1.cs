using UnityEngine;
using System.Collections;

/// <summary>
/// The key-locked door. Reaching it with the key plays the cutscene: while inSceene is true,
/// levelToLoad shows the movie, hides the controls and freezes the player, and timer hides.
/// </summary>
public class zDestroy1 : MonoBehaviour
{

	public static bool inSceene;

	// Use this for initialization
	void Start ()
	{
		// Statics outlive scene loads, so each scene starts without a cutscene.
		inSceene = false;
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "player" && playerControl.keyTaken == true) {
			StartCoroutine (Cutscene ());
		}
	}

	IEnumerator Cutscene ()
	{
		inSceene = true;
		yield return new WaitForSeconds (5f);
		inSceene = false;
		Destroy (gameObject);
	}
}
