/*
 * Runs a level's screen flow: a black overlay whose alpha fades each frame, the death sequence,
 * the level-end menu and a three-step loading screen before the next scene. Start finds its UI
 * objects by name and hides them, so those names must exist in the scene. Update drives the fade
 * and decides when controls are visible, and coroutines time the restart, the end menu and the
 * next load. Its static flags are written and read by the player, timer and ad scripts, so those
 * scripts share this level state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class levelToLoad : MonoBehaviour
{

    /// <summary>
    /// Image whose alpha Update copies from the alpha field every frame.
    /// </summary>
    public Image black;

	/// <summary>
	/// Build index that LoadNext loads; Restart reloads index Level - 1, and the timer derives its
	/// record key from this value minus one.
	/// </summary>
	public int Level;
	public int lastSavedLevel;
	/// <summary>
	/// Overlay opacity. While start is true it falls by 0.5 per second, so 1 reaches 0 in about two
	/// seconds; while start is false it rises at the same rate.
	/// </summary>
	public float alpha;
	public bool start;
	public GameObject moV;
	public GameObject controls;
	public GameObject canvBG;
	public GameObject end;
    public GameObject deadImg;
    public GameObject LoadingScreen;
    public GameObject LoadingScreen1;
    public GameObject LoadingScreen2;
    public GameObject LoadingScreen3;
    public GameObject intro;
    public Text levelUI;
    public bool level1;
    /// <summary>
    /// Latch so DeadWait starts once per death, even though dead stays true every frame.
    /// </summary>
    private bool deadWaiting;
    public static float nrLevelTimer;
	public static bool stopTimer;
    public static bool deletTime;
	public static bool introduction;
	public static bool frezeCharacter;
    public static bool canPlayAds;
    public static int currentLevel;

    /// <summary>
    /// Set through the static Load so callers need no instance; Update consumes it on the next
    /// frame.
    /// </summary>
    public static bool goNextLevel;
    // Use this for initialization
    void Start ()
	{

        goNextLevel = false;
        canPlayAds = false;
		stopTimer = false;
        deletTime = false;
	
		moV = GameObject.Find ("movieS");
		controls = GameObject.Find ("gameControls");
        deadImg = GameObject.Find("deadScreen");
        canvBG = GameObject.Find ("blackScreen");
        LoadingScreen = GameObject.Find("loadingScreen");
        LoadingScreen1 = GameObject.Find("loadingScreenA");
        LoadingScreen2 = GameObject.Find("loadingScreenB");
        LoadingScreen3 = GameObject.Find("loadingScreenC");
        end = GameObject.Find("endMenu");
		moV.SetActive (false);
        end.SetActive(false);
        deadImg.SetActive(false);
        LoadingScreen.SetActive(false);
        LoadingScreen1.SetActive(false);
        LoadingScreen2.SetActive(false);
        LoadingScreen3.SetActive(false);
        // GetInt returns 0 when the key is absent, so a first run starts with no saved progress.
        lastSavedLevel = PlayerPrefs.GetInt ("curentProgres");
		start = true;
		alpha = 1;
        if (level1 == true)
        {
            introduction = true;
            StartCoroutine(Introduction());
        }   
        // For example, Level 3 gives 2, the same index Restart reloads.
        currentLevel = Level - 1;
    }
    IEnumerator Introduction()
    {
        intro.SetActive(true);
        // The timer offsets its start by the same 5 seconds while introduction is true, so the
        // intro is not timed.
        yield return new WaitForSeconds(5);
        start = true;
        alpha = 1;
        canvBG.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        intro.SetActive(false);
        level1 = false;
        introduction = false;
    }

    // Update is called once per frame
    void Update ()
    {
        if(goNextLevel == true)
        {
            // The timer's BestT reads this flag to keep the record and final texts hidden once
            // loading begins.
            deletTime = true;
            StartCoroutine(LoadNext());
            // Cleared in the same frame so LoadNext starts only once per request.
            goNextLevel = false;
        }
        nrLevelTimer = Level;
        levelUI.text = "LEVEL  " + Level;
        Color blackColor = black.color;
        blackColor.a = alpha;
        black.color = blackColor;
        // The clamp runs before the step below, so after a fade-out alpha dips just under zero
        // each frame, which the later check uses to hide the overlay object.
        if (alpha < 0)
        {
            alpha = 0;
        }

        if (start == false)
        {
            alpha += 0.5f * Time.deltaTime;
        }
        else
        {
            alpha -= 0.5f * Time.deltaTime;
        }
        if(alpha < 0)
        {
            canvBG.SetActive(false);
        }
        // Checked every frame, so the overlay stays on and keeps darkening for as long as the
        // player is dead.
        if (playerControl.dead == true)
        {
            canvBG.SetActive(true);
            start = false;
            if (deadWaiting == false) StartCoroutine(DeadWait());
            deadWaiting = true;
        }
       
        // While zDestroy1.inSceene is set, the movie object shows and frezeCharacter makes the
        // player drop its input every frame.
        if (zDestroy1.inSceene == true)
        {
            moV.SetActive(true);
            controls.SetActive(false);
            frezeCharacter = true;
        }
        else
        {
            moV.SetActive(false);       
            frezeCharacter = false;
        }
        // Controls show only when none of death, a stopped timer, pause or inSceene holds; this
        // decides the final visibility for the frame.
        if (playerControl.dead == false && stopTimer == false && gameMenu.pause == false && zDestroy1.inSceene == false)
        {
            controls.SetActive(true);
        }
        else
        {
           controls.SetActive(false);
        }
       
    }
    /// <summary>
    /// Timeline after death: death image at 2 s, ad flag at 4 s, scene reload through Restart at 5
    /// s.
    /// </summary>
    IEnumerator DeadWait()
    {
        controls.SetActive(false);
        yield return new WaitForSeconds(2f);
        deadImg.SetActive(true);
        yield return new WaitForSeconds(2f);
        canPlayAds = true;
        yield return new WaitForSeconds(1f);
        Restart();
    }
    /// <summary>
    /// Runs after the level-end trigger has set start to false, so the overlay climbs from 0.1.
    /// After 2 s the volume is set back to full and the end menu appears.
    /// </summary>
    IEnumerator UntillEnd()
    {
        alpha = 0.1f;
        controls.SetActive(false);
        yield return new WaitForSeconds(2f);
        AudioListener.volume = 1f;
        end.SetActive(true);
        
     
    }
    /// <summary>
    /// Shows three loading images for one second each. It raises canPlayAds after the third and
    /// loads scene Level at about 4 s, with audio muted throughout.
    /// </summary>
    IEnumerator LoadNext()
    {
        LoadingScreen.SetActive(true);
        end.SetActive(false);
        AudioListener.volume = 0f;
        levelUI.text = "Level " + Level;
        LoadingScreen1.SetActive(true);
        yield return new WaitForSeconds(1);
        LoadingScreen1.SetActive(false);
        LoadingScreen2.SetActive(true);
        yield return new WaitForSeconds(1);
        LoadingScreen2.SetActive(false);
        LoadingScreen3.SetActive(true);
        yield return new WaitForSeconds(1);
        canPlayAds = true;
        yield return new WaitForSeconds(1);
        SceneManager.LoadScene(Level);
    }
	/// <summary>
	/// Any collider entering this trigger ends the level, since no tag is checked. It stops the
	/// timer and zeroes the player's movement vector.
	/// </summary>
	void OnTriggerEnter (Collider other)
	{
		stopTimer = true;
		playerControl.directie = new Vector3 (0f, 0f, 0f);
		canvBG.SetActive (true);
		start = false;
		// Progress only rises. With 5 saved, finishing level 3 leaves 5.
		if (lastSavedLevel < Level) {
			lastSavedLevel = Level;
			PlayerPrefs.SetInt ("curentProgres", lastSavedLevel);
	  	}
		StartCoroutine (UntillEnd ());
	}

    public static void Load()
    {
        goNextLevel = true;
    }

    public void Restart()
    {
        SceneManager.LoadScene(Level - 1);
    }
}
