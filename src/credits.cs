/*
 * Starts the ending sequence when something enters this trigger: it shows the credits object,
 * plays the final music and sets the static startCredits. Update then raises the alpha of the
 * black image by 0.3 per second, lowers the global volume by 0.05 per second and schedules a
 * return to the "main" scene after 25 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class credits : MonoBehaviour {

    public GameObject cred;
    public Image black;
    public static bool startCredits;
    public float alpha = 0.1f;
    public float soundOff = 1f;
    public AudioSource muzicaFinal;

	// Use this for initialization
	void Start () {
        cred = GameObject.Find("credits");
        cred.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {

        // Alpha is applied every frame, so before the trigger the image shows at the initial 0.1.
        Color c = black.color;
        c.a = alpha;
        black.color = c;

        if(startCredits == true)
        {
            alpha += 0.3f * Time.deltaTime;
            Debug.Log("Time.time");
            Invoke("ToMainMenu", 25f);
            AudioListener.volume = soundOff;
            if(soundOff >0)
            {
                soundOff -= 0.05f * Time.deltaTime;
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        cred.SetActive(true);
        alpha = 0f;
        startCredits = true;
        muzicaFinal.Play();
    }

    void ToMainMenu()
    {
        // The flag is static and would survive the scene load, so it is cleared here.
        startCredits = false;
        SceneManager.LoadScene("main");
    }

}
