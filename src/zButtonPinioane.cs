/*
 * Acts as a pressure button that moves one of two doors. While any collider stays in its trigger,
 * the button sinks 0.2, the counter i climbs toward 360 and turns the gears, and a door slides
 * toward its start position plus directie. When the collider leaves, everything runs back.
 * zInteractPlatforms.coly picks the door each frame: set moves doorS, clear moves doorD. The gear
 * sound plays whenever i is strictly between 0 and 360.
 */
using UnityEngine;

public class zButtonPinioane : MonoBehaviour
{

	public GameObject pinionM;
	public GameObject pinionS;
	public GameObject pinionD;
	public GameObject button;
	public bool activat;
	public bool dreapta;
	public GameObject doorS;
	public GameObject doorD;
    /// <summary>
    /// Angle in degrees, stepped once per frame rather than by time. At 60 fps a full 360 takes six
    /// seconds. It advances only at timeScale 1, so pausing the game freezes it.
    /// </summary>
    public int i;
    public float speed;
	private Vector3 buttonUp;
	private Vector3 buttonDown;
	private Vector3 upD;
	private Vector3 downD;
	private Vector3 upS;
	private Vector3 downS;
	private Vector3 rotatiile;
    public Vector3 directie;
    public AudioSource objSound;
    // Use this for initialization
    void Start ()
	{
		activat = false;
		dreapta = true;
		// Door targets are taken once at Start from the doors' positions then; moving a door
		// elsewhere later does not change them.
		upD = doorD.transform.position + directie;
		downD = doorD.transform.position;
		upS = doorS.transform.position + directie;
		downS = doorS.transform.position;
		i = 0;
    }
	
	// Update is called once per frame
	void Update ()
	{
        if (i == 0 || i == 360)
        {
            objSound.Stop();
        }
        else
        {
            if (objSound.isPlaying == false)
            {
                objSound.Play();
            }
        }
		// Both button targets come from this object's own position, so the button object sinks to
		// 0.2 below it.
		buttonUp = transform.position;
		buttonDown = transform.position + new Vector3 (0, -0.2f, 0);
		// Applies the rotation from the previous frame before it is recomputed, so the main gear
		// lags the counter by one frame.
		pinionM.transform.rotation = Quaternion.Euler (rotatiile);
		rotatiile = new Vector3 (0, i, 0);

		if (activat == true) {
			if (i < 360 && Time.timeScale == 1) {
				i = i + 1;
			}

			button.transform.position = Vector3.MoveTowards (button.transform.position, buttonDown, 1f * Time.deltaTime);

			if (dreapta == true) {
				doorD.transform.position = Vector3.MoveTowards (doorD.transform.position, upD, speed * Time.deltaTime);
				// The side gear turns opposite to the main gear.
				pinionD.transform.rotation = Quaternion.Euler (- rotatiile);
			} else if (dreapta == false) {
				doorS.transform.position = Vector3.MoveTowards (doorS.transform.position, upS, speed * Time.deltaTime);
				pinionS.transform.rotation = Quaternion.Euler (- rotatiile);
			}

		}
		else if (activat == false) {
			if (i > 0 && Time.timeScale == 1) {
				i = i - 1;
			}
			
			button.transform.position = Vector3.MoveTowards (button.transform.position, buttonUp, 1f * Time.deltaTime);

			if (dreapta == true) {
				doorD.transform.position = Vector3.MoveTowards (doorD.transform.position, downD, speed * Time.deltaTime);
				pinionD.transform.rotation = Quaternion.Euler (- rotatiile);
			} else if (dreapta == false) {
				doorS.transform.position = Vector3.MoveTowards (doorS.transform.position, downS, speed * Time.deltaTime);
				pinionS.transform.rotation = Quaternion.Euler (- rotatiile);
			}
		}

		// Re-read every frame, so a door stops mid-travel if coly changes.
		if (zInteractPlatforms.coly == true) {
			dreapta = false;
		} else if (zInteractPlatforms.coly == false) {
			dreapta = true;
		}
	}

	void OnTriggerEnter (Collider other)
	{
		
	}
	/// <summary>
	/// No tag is checked: any collider inside holds the button down.
	/// </summary>
	void OnTriggerStay (Collider other)
	{
		activat = true;


	}

	void OnTriggerExit (Collider other)
	{
		activat = false;
	}
}
