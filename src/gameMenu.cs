/*
 * One component serves both the main-menu scene and the in-level pause menu, and Start picks the
 * mode by whether an active object named "gameMenu" exists. In a level it hides that menu, and the
 * static Pause and Resume show or hide it while changing timeScale and volume. In the main menu it
 * finds and hides every panel, then runs a logo and loading intro with audio silenced. PlayerPrefs
 * "curentProgres" gates the level buttons and lock overlays, and choosing a level runs LoadNext,
 * which loads the scene by build index. Static calls from other components set goToMenu or
 * goToExit, and Update acts on them.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class gameMenu : MonoBehaviour {


	// game menu
	public static GameObject gMenu;
	public GameObject gControls;

    /// <summary>
    /// Awake loads this from "audioStatus" (1 means sound on), and Update writes it back while
    /// afterStart is true.
    /// </summary>
    public static bool muted;
    public int sound;
    /// <summary>
    /// Highest unlocked level, re-read from PlayerPrefs every frame.
    /// </summary>
    public int curentProgres;
    /// <summary>
    /// Build index that LoadNext loads, so level n must sit at build index n.
    /// </summary>
    public int lvlNumber;
    /// <summary>
    /// Gates the music handling in Update. It stays false during the main-menu intro until
    /// LoadFirst or LoadSecond finishes.
    /// </summary>
    public bool afterStart;

	public static bool pause;


    public float totalTime;


    // main menu
        public GameObject mMenu;
		public GameObject mOption;
		public GameObject mChapter;
		public GameObject mChapter1;
		public GameObject mChapter2;
		public GameObject mChapter3;
		public GameObject mChapter4;

	    public GameObject mChapterPuzzle;
		public GameObject mChapterArcade;





        public GameObject LoadingScreen1;
        public GameObject LoadingScreen2;
        public GameObject LoadingScreen3;

        /// <summary>
        /// Four lock overlays shared by all four chapter panels, one per level slot in the shown
        /// chapter.
        /// </summary>
        public GameObject Lock1;
        public GameObject Lock2;
        public GameObject Lock3;
        public GameObject Lock4;
        



    public GameObject LockBonus;

	public GameObject logo;
	public GameObject poster;
	public GameObject press;



    public GameObject nextO;
    public GameObject backO;
    public GameObject startO;

    public AudioSource next;
    public AudioSource backSound;
    public AudioSource start;
    public AudioSource musicClip;



    public static bool totalLV1;

    /// <summary>
    /// Not assigned in this class; together with totalTime above 1, it hides the bonus lock.
    /// </summary>
    public bool payd;
    public bool firtst;

    public static bool goToMenu;
    public static bool goToExit;


	// Use this for initialization
	void Start () {

        goToExit = false;
        goToMenu = false;

        pause = false;


		// timeScale is global and Pause sets it to 0, so it is reset here when a scene loads.
		Time.timeScale = 1;
		AudioListener.volume = 1;

        // GetInt returns 0 for a missing key, so this runs on first launch or after ResetGame.
        // Awake runs earlier and finds no "audioStatus", so it sets muted to true; this line turns
        // the sound back on.
        if ((PlayerPrefs.GetInt("firsTime") == 0 ))
        {
            muted = false;
        }
        PlayerPrefs.SetInt("firsTime", 1);

        // game menu---
        gMenu = GameObject.Find ("gameMenu");
		gControls = GameObject.Find ("gameControls");

        // GameObject.Find only returns active objects, so the pause menu must start active in
        // level scenes.
        if(gMenu != null) { 
		    afterStart = true;
		    gMenu.SetActive (false);
            totalLV1 = false;
        } 
		else {

            totalLV1 = true;

            afterStart = false;
			// Silent during the intro; LoadFirst or LoadSecond sets the volume back to 1.
			AudioListener.volume = 0;

            // Main Menu
            mMenu = GameObject.Find("mainMenu");
            mOption = GameObject.Find("mainOption");
            mChapter = GameObject.Find("mainChapter");

            mChapter1 = GameObject.Find("mainChapter1");
            mChapter2 = GameObject.Find("mainChapter2");
            mChapter3 = GameObject.Find("mainChapter3");
            mChapter4 = GameObject.Find("mainChapter4");
            mChapterPuzzle = GameObject.Find ("mainChapterPuzzle");
			mChapterArcade = GameObject.Find ("mainChapterArcade");




			LoadingScreen1 = GameObject.Find ("loadingScreenA");
		    LoadingScreen2 = GameObject.Find ("loadingScreenB");
		    LoadingScreen3 = GameObject.Find ("loadingScreenC");


            logo = GameObject.Find("logoScreen");
            poster = GameObject.Find("PosterScreen");
            press = GameObject.Find("PressToStart");


            Lock1 = GameObject.Find("mainLock1");
            Lock2 = GameObject.Find("mainLock2");
            Lock3 = GameObject.Find("mainLock3");
            Lock4 = GameObject.Find("mainLock4");


            LockBonus = GameObject.Find("mainLockBonus");

            mOption.SetActive (false);
		    mChapter.SetActive (false);

		    mChapter1.SetActive (false);
		    mChapter2.SetActive (false);
		    mChapter3.SetActive (false);
		    mChapter4.SetActive (false);

		    mChapterPuzzle.SetActive (false);
		    mChapterArcade.SetActive (false);



            Lock1.SetActive (false);
            Lock2.SetActive (false);
            Lock3.SetActive (false);
            Lock4.SetActive (false);


            LockBonus.SetActive (false);



            LoadingScreen1.SetActive (false);
		    LoadingScreen2.SetActive (false);
		    LoadingScreen3.SetActive (false);
		    logo.SetActive (true);
		    poster.SetActive (false);
		    press.SetActive (false);

            // MainMenu sets "first" to 1, so returning from a level uses the shorter intro without
            // the poster; the exit methods set it back to 0.
            if (PlayerPrefs.GetInt("first") ==1)
            {
                StartCoroutine(LoadSecond());
            }
            else
            {
                StartCoroutine(LoadFirst());
            }
		}
	}

    private IEnumerator UntilChange()
    {
        yield return new WaitForSeconds(1);
        goToMenu =false;

    }
    
    
    /// <summary>
    /// Awake runs before Start, so muted is known before Start can override it on first launch.
    /// </summary>
    void Awake() {

        if(PlayerPrefs.GetInt("audioStatus") ==1)
            {
            muted = false;
             }
            else
            {
            muted = true;
            }
    }

    // Update is called once per frame
    void Update () {

        // These flags are static and survive the load; Start in the new scene sets them to false
        // again.
        if (goToMenu == true)
        {
            StartCoroutine(UntilChange());
            SceneManager.LoadScene("main");
        }

        if (goToExit == true)
        {
            StartCoroutine(UntilChange());
            Application.Quit();
        }

        totalTime = PlayerPrefs.GetFloat("curentTimeTotal");

        // sounds
        nextO = GameObject.Find("next");
        next = nextO.GetComponent<AudioSource>();

        backO = GameObject.Find("back");
        backSound = backO.GetComponent<AudioSource>();

        startO = GameObject.Find("start");
        start = startO.GetComponent<AudioSource>();


        // Change Meniu Level State
        curentProgres = PlayerPrefs.GetInt("curentProgres");

        // After start 
        if (afterStart == true)
        {




            // The current mute state is saved every frame, and the music is stopped or restarted
            // to match it.
            if (muted == true)
            {
                musicClip.Stop();
                PlayerPrefs.SetInt("audioStatus", 0);
            }
            if (muted == false)
            {
                if (musicClip.isPlaying != true) {
                    musicClip.Play (); }
                PlayerPrefs.SetInt("audioStatus", 1);
            }

        }
	}

    /// <summary>
    /// Static, so it depends on gMenu having been found by Start in a level scene.
    /// </summary>
    public static void Pause() {
        pause = true;
        Time.timeScale = 0;
        gMenu.SetActive(true);
        AudioListener.volume = 0;

    }

    public static void Resume() {
        pause = false;
        Time.timeScale = 1;
        gMenu.SetActive(false);
        AudioListener.volume = 1;

    }

    /// <summary>
    /// Static form of ExitGame, for other components to call.
    /// </summary>
    public static void Exit() {

        PlayerPrefs.SetInt("first", 0);

        goToExit = true;
       
    }

    public void ExitGame()
    {
        PlayerPrefs.SetInt("first", 0);
        goToExit = true;
    }

    public static void MainMenu() {
      
        PlayerPrefs.SetInt("first", 1);
        goToMenu = true;

    }


    /// <summary>
    /// Update applies the toggled state. Stop before Play makes the click restart from the
    /// beginning.
    /// </summary>
    public void ChaneSound()
    {
        muted = !muted;
        next.Stop();
        next.Play();

    }

    public static void ChaneSound2()
    {
        muted = !muted;
    }

    /// <summary>
    /// Progress goes back to level 1, the sixteen per-level times and the total are zeroed, and
    /// "firsTime" is cleared so the next Start unmutes.
    /// </summary>
    public void ResetGame()
    {

        PlayerPrefs.SetInt("curentProgres", 1);

        PlayerPrefs.SetFloat("curentTime1", 0f);
        PlayerPrefs.SetFloat("curentTime2", 0f);
        PlayerPrefs.SetFloat("curentTime3", 0f);
        PlayerPrefs.SetFloat("curentTime4", 0f);
        PlayerPrefs.SetFloat("curentTime5", 0f);
        PlayerPrefs.SetFloat("curentTime6", 0f);
        PlayerPrefs.SetFloat("curentTime7", 0f);
        PlayerPrefs.SetFloat("curentTime8", 0f);
        PlayerPrefs.SetFloat("curentTime9", 0f);
        PlayerPrefs.SetFloat("curentTime10", 0f);
        PlayerPrefs.SetFloat("curentTime11", 0f);
        PlayerPrefs.SetFloat("curentTime12", 0f);
        PlayerPrefs.SetFloat("curentTime13", 0f);
        PlayerPrefs.SetFloat("curentTime14", 0f);
        PlayerPrefs.SetFloat("curentTime15", 0f);
        PlayerPrefs.SetFloat("curentTime16", 0f);
        PlayerPrefs.SetFloat("curentTimeTotal", 0f);
        PlayerPrefs.SetInt("firsTime", 0);


        next.Stop();
        next.Play();


    }

	public void PressToStart()
	{

        poster.SetActive(false);
        press.SetActive(false);

        next.Stop();
        next.Play();
	}

	public void PlayGame()
	{
		mMenu.SetActive (false);
		mChapter.SetActive (true);
        next.Stop();
        next.Play();
	}
	public void Option()
	{
		mMenu.SetActive (false);
		mOption.SetActive (true);
        next.Stop();
        next.Play();
    }




	public void Back()
	{
		mMenu.SetActive (true);
		mOption.SetActive (false);
		mChapter.SetActive (false);

        backSound.Stop();
        backSound.Play();

    }

	public void BackChapter()
	{
		mChapter1.SetActive (false);
		mChapter2.SetActive (false);
		mChapter3.SetActive (false);
		mChapter4.SetActive (false);

		mChapterPuzzle.SetActive (false);
		mChapterArcade.SetActive (false);

		mChapter.SetActive (true);


		Lock1.SetActive (false);
		Lock2.SetActive (false);
		Lock3.SetActive (false);
		Lock4.SetActive (false);

		LockBonus.SetActive (false);

        backSound.Stop();
        backSound.Play();

    }

	/// <summary>
	/// Chapter A holds levels 1 to 4, and lock slot k is shown when level k is still locked. For
	/// example, progress 2 shows Lock3 and Lock4, and progress 4 or higher shows none. Lock1 is
	/// never shown because level 1 is always open.
	/// </summary>
	public void ChapterA()
	{
		mChapter1.SetActive (true);
		mChapter.SetActive (false);

		LockBonus.SetActive (false);


		if (curentProgres <=1) {
			Lock2.SetActive (true);
			Lock3.SetActive (true);
			Lock4.SetActive (true);

		} else if (curentProgres ==2) {
			Lock3.SetActive (true);
			Lock4.SetActive (true);
			
		} else if (curentProgres ==3) {
			Lock4.SetActive (true);
		}

        next.Stop();
        next.Play();

    }
	/// <summary>
	/// Chapter B holds levels 5 to 8. Progress 4 or lower locks all four, progress 6 locks slots 3
	/// and 4, and progress 8 or higher locks none.
	/// </summary>
	public void ChapterB()
	{
		mChapter2.SetActive (true);
		mChapter.SetActive (false);
		LockBonus.SetActive (false);

		if (curentProgres <=4) {
			Lock1.SetActive (true);
			Lock2.SetActive (true);
			Lock3.SetActive (true);
			Lock4.SetActive (true);

		} else if (curentProgres <=5) {
			Lock2.SetActive (true);
			Lock3.SetActive (true);
			Lock4.SetActive (true);

		} else if (curentProgres <=6) {
			Lock3.SetActive (true);
			Lock4.SetActive (true);

		} else if (curentProgres <=7) {
			Lock4.SetActive (true);
		}

        next.Stop();
        next.Play();

    }	
	/// <summary>
	/// Same pattern for levels 9 to 12.
	/// </summary>
	public void ChapterC()
	{
		mChapter3.SetActive (true);
		mChapter.SetActive (false);
		LockBonus.SetActive (false);

		if (curentProgres <=8) {
			Lock1.SetActive (true);
			Lock2.SetActive (true);
			Lock3.SetActive (true);
			Lock4.SetActive (true);

		} else if (curentProgres <=9) {
			Lock2.SetActive (true);
			Lock3.SetActive (true);
			Lock4.SetActive (true);

		} else if (curentProgres <=10) {
			Lock3.SetActive (true);
			Lock4.SetActive (true);

		} else if (curentProgres <=11) {
			Lock4.SetActive (true);
		}

        next.Stop();
        next.Play();

    }

	/// <summary>
	/// Same pattern for levels 13 to 16.
	/// </summary>
	public void ChapterD()
	{
		mChapter4.SetActive (true);
		mChapter.SetActive (false);
		LockBonus.SetActive (false);

		if (curentProgres <=12) {
			Lock1.SetActive (true);
			Lock2.SetActive (true);
			Lock3.SetActive (true);
			Lock4.SetActive (true);

		} else if (curentProgres <=13) {
			Lock2.SetActive (true);
			Lock3.SetActive (true);
			Lock4.SetActive (true);

		} else if (curentProgres <=14) {
			Lock3.SetActive (true);
			Lock4.SetActive (true);

		} else if (curentProgres <=15) {
			Lock4.SetActive (true);
		}

        next.Stop();
        next.Play();
    }


	/// <summary>
	/// The bonus lock is hidden only when both conditions hold; otherwise it stays shown.
	/// </summary>
	public void ChapterPuzzle()
	{
		mChapterPuzzle.SetActive (true);
		mChapter.SetActive (false);

		if (totalTime > 1 && payd == true) {
			LockBonus.SetActive (false);
		} else {
			LockBonus.SetActive (true);
		}

        next.Stop();
        next.Play();

    }
	public void ChapterArcade()
	{
		mChapterArcade.SetActive (true);
		mChapter.SetActive (false);

		if (totalTime > 1 && payd == true) {
			LockBonus.SetActive (false);
		} else {
			LockBonus.SetActive (true);
		}

        next.Stop();
        next.Play();

    }


	/// <summary>
	/// Mutes the music, plays the start sound and hides the locks. It then shows the three loading
	/// frames for one second each in scaled time before loading lvlNumber.
	/// </summary>
	IEnumerator LoadNext()
	{

		musicClip.volume = 0;
        start.Stop();
        start.Play();

		Lock1.SetActive (false);
		Lock2.SetActive (false);
		Lock3.SetActive (false);
		Lock4.SetActive (false);

		LoadingScreen1.SetActive (true);
		yield return new WaitForSeconds(1f);
		LoadingScreen1.SetActive (false);
		LoadingScreen2.SetActive (true);
		yield return new WaitForSeconds(1f);
		LoadingScreen2.SetActive (false);
		LoadingScreen3.SetActive (true);
		yield return new WaitForSeconds(1f);

		SceneManager.LoadScene (lvlNumber);
	}

	/// <summary>
	/// First-launch intro: two seconds of logo, three loading frames of 0.5 s each, then six
	/// seconds of poster, about 9.5 s in all. After that it shows the press prompt, restores the
	/// audio and sets afterStart; PressToStart hides the poster.
	/// </summary>
	IEnumerator LoadFirst()
	{

		yield return new WaitForSeconds(2f);

		logo.SetActive (false);
		LoadingScreen1.SetActive (true);
		yield return new WaitForSeconds(0.5f);
		LoadingScreen1.SetActive (false);
		LoadingScreen2.SetActive (true);
		yield return new WaitForSeconds(0.5f);
		LoadingScreen2.SetActive (false);
		LoadingScreen3.SetActive (true);
		yield return new WaitForSeconds(0.5f);
		LoadingScreen3.SetActive (false);
		poster.SetActive (true);

		yield return new WaitForSeconds(6f);

		press.SetActive (true);
		AudioListener.volume = 1;
		afterStart = true;
        PlayerPrefs.GetInt("first", 1);
        
    }

	/// <summary>
	/// Shorter intro used after returning from a level: one second of logo plus 1.5 s of loading
	/// frames, with no poster or prompt.
	/// </summary>
	IEnumerator LoadSecond()
	{

		yield return new WaitForSeconds(1f);

		logo.SetActive (false);
		LoadingScreen1.SetActive (true);
		yield return new WaitForSeconds(0.5f);
		LoadingScreen1.SetActive (false);
		LoadingScreen2.SetActive (true);
		yield return new WaitForSeconds(0.5f);
		LoadingScreen2.SetActive (false);
		LoadingScreen3.SetActive (true);
		yield return new WaitForSeconds(0.5f);
		LoadingScreen3.SetActive (false);
	
		AudioListener.volume = 1;
		afterStart = true;

	}







	/// <summary>
	/// Level 1 needs no progress check; each later LevelN loads only when curentProgres is at least
	/// N.
	/// </summary>
	public void Level1()
	{
		lvlNumber = 1;
		StartCoroutine (LoadNext ());
	}


	public void Level2()
	{
		if (curentProgres >= 2) {
		 lvlNumber = 2;
		 StartCoroutine (LoadNext ());
		}
	}
	public void Level3()
	{
		if (curentProgres >= 3) {
		 lvlNumber = 3;
		 StartCoroutine (LoadNext ());
		}
	}
	public void Level4()
	{
		if (curentProgres >= 4) {
		lvlNumber = 4;
		StartCoroutine (LoadNext ());
		}
	}


	public void Level5()
	{
		if (curentProgres >= 5) {
		 lvlNumber = 5;
		 StartCoroutine (LoadNext ());
		}
	}
	public void Level6()
	{
		if (curentProgres >= 6) {
		 lvlNumber = 6;
		 StartCoroutine (LoadNext ());
		}
	}
	public void Level7()
	{
		if (curentProgres >= 7) {
		lvlNumber = 7;
		StartCoroutine (LoadNext ());
		}
	}
	public void Level8()
	{
		if (curentProgres >= 8) {
		 lvlNumber = 8;
		 StartCoroutine (LoadNext ());
		}
	}

	public void Level9()
	{
		if (curentProgres >= 9) {
		 lvlNumber = 9;
		 StartCoroutine (LoadNext ());
		}
	}
	public void Level10()
	{
		if (curentProgres >= 10) {
		 lvlNumber = 10;
		 StartCoroutine (LoadNext ());
		}
	}
	public void Level11()
	{
		if (curentProgres >= 11) {
		 lvlNumber = 11;
	     StartCoroutine (LoadNext ());
		}
	}
	public void Level12()
	{
		if (curentProgres >= 12) {
		 lvlNumber = 12;
		 StartCoroutine (LoadNext ());
		}
	}

	public void Level13()
	{
		if (curentProgres >= 13) {
		lvlNumber = 13;
		StartCoroutine (LoadNext ());
		}
	}
	public void Level14()
	{
		if (curentProgres >= 14) {
		 lvlNumber = 14;
		 StartCoroutine (LoadNext ());
		}
	}
	public void Level15()
	{
		if (curentProgres >= 15) {
		 lvlNumber = 15;
		 StartCoroutine (LoadNext ());
		}
	}
	public void Level16()
	{
		if (curentProgres >= 16) {
		 lvlNumber = 16;
		 StartCoroutine (LoadNext ());
		}
	}



}
