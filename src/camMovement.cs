/*
 * Keeps a camera rig on the player and turns it in 90-degree steps about the world up axis, with a
 * child camera aimed just above the rig. Q/E key presses and horizontal touch swipes set a target
 * rotation, and Update eases toward it each frame. After any turn the buttons flag blocks further
 * turns until UntillPres re-enables them after time seconds. Swipe turns also need chenar to be
 * true; ChenarPress sets it, and ChenarNotPress clears it half a second later.
 */
using UnityEngine;
using System.Collections;



public class camMovement : MonoBehaviour {
public GameObject player;
public GameObject cam;
/// <summary>
/// Each turn is multiplied onto this target rather than onto the current rotation, so quick turns
/// add up to exact 90-degree multiples even while the rig is still moving.
/// </summary>
private Quaternion wantedRot;
public bool buttons;
private Vector2 startPos;
    private Vector2 touchPosition;

	/// <summary>
	/// Maximum degrees per second passed to RotateTowards; at 100, a 90-degree turn takes 0.9 s.
	/// </summary>
	public float smoth = 100f;
	public float time = 1f;
	public float high = 5f;

  
    
    /// <summary>
    /// Horizontal screen distance, in pixels, that a moving touch must cover from its start before
    /// it counts as a swipe.
    /// </summary>
    public float minSwipeDistX;
public bool chenar;

	// Use this for initialization
	void Start () {
		player = GameObject.Find ("Player");
		cam = GameObject.Find ("Camera");
        wantedRot = transform.rotation;
	    buttons = true;
        chenar = false;
	}


              



	
	private IEnumerator UntillPres(){
           yield return new WaitForSeconds (time);
            buttons = true;
        }

    private IEnumerator ChenarTimer()
    {

        yield return new WaitForSeconds(0.5f);
        chenar = false;
    }



	
	// Update is called once per frame
	void Update () {


        if(Input.GetButtonDown("Q"))
            {
                CameraLeft();
            }
        if(Input.GetButtonDown("E"))
            {
                CameraRight();
            }
        

        Debug.Log(chenar);

        transform.position = player.transform.position;

		transform.rotation = Quaternion.RotateTowards (transform.rotation, wantedRot, smoth * Time.deltaTime);

		cam.transform.LookAt (transform.position + new Vector3(0, 2, 0));

        if(Input.touchCount > 0)
        {
            var touch = Input.touches[0];
            switch (touch.phase)

            {
                    case TouchPhase.Began:
                    startPos = touch.position;
                    break;
                    case TouchPhase.Moved:

            // Only the x difference counts, so this equals the absolute horizontal distance.
            // startPos is reset only on Began, so a held swipe keeps passing this test; the
            // buttons cooldown limits it to one turn per time seconds.
            float dragX = (new Vector3(touch.position.x, 0f, 0f) - new Vector3(startPos.x, 0f, 0f)).magnitude;
            if (dragX > minSwipeDistX)  // It's a drag
            {
                float direction = Mathf.Sign(touch.position.x - startPos.x);
                if (direction > 0) //dragging right
                {

                        CameraRightA();
                }
                else if (direction < 0) //dragging left
                {
                        CameraLeftA();
                }
            }
                break;

            }
        }

    }




    public void ChenarPress()
    {
        // Stopping by name cancels a clear that ChenarNotPress started by name, so pressing again
        // within 0.5 s keeps chenar true.
        StopCoroutine("ChenarTimer");
        chenar = true;

    }

    public void ChenarNotPress()
    {
        StartCoroutine("ChenarTimer");


    }

    public void CameraRight()
    {


        if (buttons == true)
        {


            wantedRot = Quaternion.AngleAxis  (90, Vector3.up) * wantedRot;
            StartCoroutine(UntillPres());
            buttons = false;
        }
    }

	public void CameraLeft()
	{


		if (buttons == true)
		{


			wantedRot = Quaternion.AngleAxis  (-90, Vector3.up) * wantedRot;
			StartCoroutine(UntillPres());
			buttons = false;
		}
	}

    public void CameraRightA()
    {


        if (buttons == true && chenar == true)
        {


            wantedRot = Quaternion.AngleAxis(90, Vector3.up) * wantedRot;
            StartCoroutine(UntillPres());
            buttons = false;
        }
    }

    public void CameraLeftA()
    {


        if (buttons == true && chenar == true)
        {


            wantedRot = Quaternion.AngleAxis(-90, Vector3.up) * wantedRot;
            StartCoroutine(UntillPres());
            buttons = false;
        }
    }

}
