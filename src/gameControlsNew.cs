/*
 * Handlers for on-screen control buttons. Each press or release sets or clears a static direction
 * flag and calls the matching static on playerControl. Update derives presed, which is true while
 * any of the four flags is set. Action and Pause forward directly to playerControl and gameMenu.
 */
using UnityEngine;

public class gameControlsNew : MonoBehaviour {

    public static bool presed;
    public static bool left;
    public static bool right;
    public static bool up;
    public static bool down;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if(left == false && right == false && up ==false && down == false)
        {
            presed = false;
        }
        else {
            presed = true;
        }
    }

   public void Action()
    {
        playerControl.ActivareManeta();
    }

   public void Left()
    {
        left = true;
        playerControl.Left();
    }
    public void NoLeft()
    {
        // Unlike the other releases, this one calls playerControl before clearing its own flag.
        playerControl.NoLeft();
        left = false;
    }

    public void Right()
    {
        
        right = true;
        playerControl.Right();
    }
    public void NoRight()
    {
        right = false;
        playerControl.NoRight();
    }

    public void Up()
    {
        up = true;
        playerControl.Up();
    }
    public void NoUp()
    {
        up = false;
        playerControl.NoUp();
    }

    public void Down()
    {
        down = true;
        playerControl.Down();
    }
    public void NoDown()
    {
        down = false;
        playerControl.NoDown();
    }

    public void Pause() {
        gameMenu.Pause();
    }
}
