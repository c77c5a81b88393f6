/*
 * Swings the object like a pendulum about its Z axis between +60 and -60 degrees at speed degrees
 * per second, at a fixed Y yaw. It plays a sound as the swing passes near vertical.
 */
using UnityEngine;

public class zAxe : MonoBehaviour
{

	private float ungleCurent;
	private float ungleOn = 60;
	private float ungleOff = -60;
	public float speed = 1f;
	public float ungleOrientationY;
	/// <summary>
	/// True while the angle is falling toward -60. It starts false, so the first frame nudges past
	/// 60 and flips it.
	/// </summary>
	private bool on;

    public AudioSource axeSound;
	// Use this for initialization
	void Start ()
	{
		ungleCurent = ungleOn;

	}
	
	// Update is called once per frame
	void Update ()
	{
		transform.rotation = Quaternion.Euler (new Vector3 (0, ungleOrientationY, ungleCurent));
		if (on == true) {
			ungleCurent = ungleCurent - 1f * speed * Time.deltaTime;
		} else if (on == false) {
			ungleCurent = ungleCurent + 1f * speed * Time.deltaTime;
		}

		if (ungleCurent >= ungleOn) {
			on = true;
		} else if (ungleCurent <= ungleOff) {
			on = false;
		}

        // Within five degrees of vertical, the clip starts only if it is not still playing, so a
        // long clip is not restarted mid-swing.
        if(ungleCurent < 5 && ungleCurent > -5 && axeSound.isPlaying == false)
        {
            axeSound.Play();
        }
	}
	
}
