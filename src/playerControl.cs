/*
 * Moves the player from four direction flags that keys or other scripts can set. It turns the
 * player to face the pressed direction relative to the target object, and drives footstep or water
 * sounds and the walk, idle and death animation triggers. Movement is a local translation along -Z
 * in FixedUpdate, so the rotation set in Update alone decides the world direction. Contact with
 * objects tagged Enemy or capcana kills the player unless godMode is on. The static flags dead,
 * keyTaken, playerPresed and directie are shared, and levelToLoad reads dead and zeroes directie.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class playerControl : MonoBehaviour
{
    public static playerControl control;
    public GameObject target;
    public GameObject key;
    public GameObject keyMesh;
    public bool presed;
	/// <summary>
	/// Overwritten each Update with 5 on land or 2 in water, so the inspector value only matters
	/// before the first frame.
	/// </summary>
	public float speed = 5;
	/// <summary>
	/// Static so levelToLoad can stop the player at level end without a reference.
	/// </summary>
	public static Vector3 directie;
	/// <summary>
	/// Applied every frame and kept after release, so the player keeps facing the last pressed
	/// direction.
	/// </summary>
	public Quaternion fata;
	public static bool dead;
	public static bool keyTaken;
	public bool posible;
	private Rigidbody rb;
	public GameObject sange;
	public static bool playerPresed;
	public AudioClip pasi;
    public AudioClip audioWater;
    public AudioClip death;
    public static bool presedUp;
    public static bool presedDown;
    public static bool presedLeft;
    public static bool presedRight;
    public bool inWater;
    private AudioSource audioS;
    public AudioSource audioKey;
    public AudioSource audioDeath;
    public Animator anim;
    public bool godMode;

    // Use this for initialization
    void Start()
    {
        rb = GetComponent<Rigidbody>();

        target = GameObject.Find("target");
        key = GameObject.Find("key");
        presed = false;
		dead = false;
		keyTaken = false;
		playerPresed = false;
        audioS = GetComponent<AudioSource>();
		sange.SetActive (false);
		directie = new Vector3 (0, 0, 0);
    }

    // Update is called once per frame
    void FixedUpdate()
    {
		// Translate works in local space by default, so (0, 0, -speed) moves the player the way it
		// faces. With speed 5 that is 5 units per second.
		transform.Translate (directie * Time.deltaTime);
    }
	void Update()
	{
        // NoButton runs every frame while the timer is stopped, so no input can move the player
        // after the level ends.
        if (levelToLoad.stopTimer == true)
        {
            NoButton();
        }
        if (inWater == true)
        {
            audioS.clip = audioWater;
        }
        else
        {
            audioS.clip = pasi;
        }
		transform.rotation = fata;
		// Every direction produces the same forward vector; only fata differs.
		if (presedUp == true || presedDown == true || presedLeft == true  || presedRight == true) 
		{
			directie = new Vector3 (0, 0, -speed);
            anim.SetTrigger("isWalking");
            // The clip starts only when it is not already playing, so footsteps loop instead of
            // restarting each frame.
            if (audioS.isPlaying == false)
            {
                audioS.Pause();
                audioS.Play();
            }

        }
        if (presedUp == false && presedDown == false && presedLeft == false && presedRight == false)
        {
            audioS.Pause();
            directie = new Vector3(0, 0, 0);
        }
        if (dead == true)
        {
            anim.SetTrigger("isDead");
            if (audioDeath.isPlaying == false)
            {
                audioDeath.PlayOneShot(death, 1);
            }
            
        }
        // Idle fires only while alive, so it cannot override the death trigger.
        if (presedUp == false && presedDown == false && presedLeft == false && presedRight == false && dead == false)
        {
            anim.SetTrigger("isIdle");
        }
        // When several flags are set, the later checks win: right beats left, left beats down, and
        // down beats up. Each yaw offset is applied on top of the target's rotation.
        if (presedUp == true) {
			fata = Quaternion.Euler (0, 0, 0) * target.transform.rotation;
		}
		
		if (presedDown == true) {
			fata = Quaternion.Euler (0, 180, 0) * target.transform.rotation;
		}
		
		if (presedLeft == true) {
			fata = Quaternion.Euler (0, -90, 0) * target.transform.rotation;
		}
	
		if (presedRight == true) { 
			fata = Quaternion.Euler (0, 90, 0) * target.transform.rotation;
		}
	
		if (Input.GetButtonDown ("F")) {
            ActivareManeta();
        }
	 
		// This else-if chain sets at most one flag per frame from keys, W first. Flags set through
		// the static methods stay until cleared.
		if (Input.GetButton ("W")) {
            presedUp = true;
		}
		else if (Input.GetButton ("S")) {
            presedDown = true;
		}
		else if (Input.GetButton ("A")) {
            presedLeft = true;
		}
		else if (Input.GetButton ("D")) {
            presedRight = true;
		}
		else if (Input.GetButtonUp ("W") || Input.GetButtonUp ("A") || Input.GetButtonUp ("S") || Input.GetButtonUp ("D")) {
			NoButton ();
		}
		// Only one flag is cleared per frame here, in the order W, S, A, D.
		if (Input.GetButtonUp ("W") ) {
            presedUp = false;
        }
		else if (Input.GetButtonUp ("S")  ) {
            presedDown = false;
        }
		else if( Input.GetButtonUp ("A")  ) {
            presedLeft = false;
        }
		else if (Input.GetButtonUp ("D") ) {
            presedRight = false;
        }

        if (inWater == true)
        {
            speed = 2;
        }
        else
        {
            speed = 5;
        }

        // Keeps input cleared for as long as levelToLoad raises frezeCharacter.
        if (levelToLoad.frezeCharacter == true)
        {
            NoButton();
        }

		// One coroutine starts every frame while the flag is set. The first to finish clears it
		// about 0.5 s after it was raised.
		if (playerPresed == true) {
			StartCoroutine (UntillUnpresed ());
		}

    }
	/// <summary>
	/// Raises playerPresed for about half a second, for other scripts to read.
	/// </summary>
	public static void ActivareManeta()
	{
		playerPresed = true;

	}

	public static void Up () {
        presedUp = true;
	}

	public static void Down () {
        presedDown = true;
	}

	public static void Left () {
        presedLeft = true;
	}

	public static void Right () {
        presedRight = true;
	}
	public static void NoUp () {
        presedUp = false;
	}

	public static void NoDown () {
        presedDown = false;
	}

	public static void NoLeft () {
        presedLeft = false;
	}

	public static void NoRight () {
        presedRight = false;
	}
    /// <summary>
    /// Clears all four flags and the movement vector, and pauses footsteps.
    /// </summary>
    public void NoButton () {
        audioS.Pause();
        presedUp = false;
        presedDown = false;
        presedLeft = false;
        presedRight = false;
		directie = new Vector3 (0, 0, 0);
	}
	void OnTriggerEnter (Collider other)
	{
        if (godMode == false)
        {
            if (other.gameObject.tag == "Enemy")
            {
                sange.SetActive(true);
                dead = true;
                NoButton();
            }
            if (other.gameObject.tag == "capcana")
            {
                sange.SetActive(true);
                dead = true;
                NoButton();

            }
        }

            
		// Key pickup happens even in godMode. Disabling the collider of the object found by name
		// "key" and hiding the mesh stops a second pickup.
		if(other.gameObject.tag == "key")
		{
            audioKey.Play();
            keyTaken = true;
            key.GetComponent<Collider> ().enabled = false;
            keyMesh.SetActive(false);
        }
		
	}
    /// <summary>
    /// Same death rules as the trigger path. An Enemy collision also makes the body kinematic with
    /// zero velocity, so physics no longer moves it.
    /// </summary>
    void OnCollisionEnter (Collision other)
	{
        if (godMode == false)
        {
            if (other.gameObject.tag == "Enemy")
            {
                sange.SetActive(true);
                rb.isKinematic = true;
                rb.velocity = Vector3.zero;
                dead = true;
                NoButton();

            }
            if (other.gameObject.tag == "capcana")
            {
                sange.SetActive(true);
                dead = true;
                NoButton();

            }
        }
    }
    /// <summary>
    /// Water is tracked through collision stay and exit. It switches both the footstep clip and the
    /// speed.
    /// </summary>
    void OnCollisionStay(Collision other)
    {
        if (other.gameObject.tag == "water")
        {
            inWater = true;
        }
    }
    void OnCollisionExit(Collision other)
    {
        if (other.gameObject.tag == "water")
        {
            inWater = false;
        }
    }
    /// <summary>
    /// Clears playerPresed after half a second.
    /// </summary>
    IEnumerator UntillUnpresed()
	{
		yield return new WaitForSeconds (0.5f);
		playerPresed = false;
	}
}
