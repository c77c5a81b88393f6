/*
 * Pause-menu button handlers that forward to the static gameMenu methods and to levelToLoad.
 * Restart reloads the scene named by levelToLoad.currentLevel, and Next calls levelToLoad.Load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class gameMenuNew : MonoBehaviour {



    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Resume() {
        gameMenu.Resume();
    }

    public void Restart() {
        SceneManager.LoadScene(levelToLoad.currentLevel);
    }

    public void Meniu() {
        gameMenu.MainMenu();
    }

    public void Sound() {
        gameMenu.ChaneSound2();
    }

    public void Quit() {
        gameMenu.Exit();
    }

    public void Next() {

        levelToLoad.Load();

    }
}
