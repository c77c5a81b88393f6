/*
 * Times the current level and shows the running time, the stored best for this level, the final
 * time and a total across sixteen levels. The per-level list is filled only when gameMenu.totalLV1
 * is set. Start hides every text, then GetValues waits briefly, builds a PlayerPrefs record key
 * from levelToLoad.nrLevelTimer and reads the stored values. Update formats all times every frame
 * and advances currTime until levelToLoad.stopTimer or credits.startCredits is set, then saves a
 * new record through SetTimerBest. Invoke calls made every frame keep the total and list refreshed
 * from PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class timer : MonoBehaviour
{
    public Text timertext;
    public Text recordtext;
    public Text finaltext;
    public Text totaltext;

    public GameObject timertextOBJ;
    public GameObject recordtextOBJ;
    public GameObject finaltextOBJ;
    public GameObject totaltextOBJ;

    public Text timertext1;
    public Text timertext2;
    public Text timertext3;
    public Text timertext4;
    public Text timertext5;
    public Text timertext6;
    public Text timertext7;
    public Text timertext8;
    public Text timertext9;
    public Text timertext10;
    public Text timertext11;
    public Text timertext12;
    public Text timertext13;
    public Text timertext14;
    public Text timertext15;
    public Text timertext16;

    /// <summary>
    /// Seconds since startTime; it only advances while the timer runs, so it freezes at the finish.
    /// </summary>
    public float currTime;
    /// <summary>
    /// Time.time when timing begins, or 5 s later during the intro so the intro is not counted.
    /// </summary>
    private float startTime;

    /// <summary>
    /// Copied from currTime by SetTimerBest when the level stops.
    /// </summary>
    public float finalTime;
    /// <summary>
    /// Best time loaded from PlayerPrefs; 0 means no record exists yet.
    /// </summary>
    public float bestTime;
    public float totalTime;

    public string levelRecordName;

    /// <summary>
    /// Float so the key reads as a whole number. Level 3 gives 2 and the key "curentTime2".
    /// </summary>
    public float nrLevel;

    void Awake()
    {

        
    }

    void Start()
    {
        timertextOBJ.SetActive(false);
        recordtextOBJ.SetActive(false);
        finaltextOBJ.SetActive(false);
        totaltextOBJ.SetActive(false);
        StartCoroutine(GetValues());
    }

    IEnumerator GetValues()
    {
        // Lets a frame pass so levelToLoad.Update has had a chance to copy Level into nrLevelTimer
        // before it is read here.
        yield return new WaitForSeconds(0.01f);
 
            nrLevel = levelToLoad.nrLevelTimer - 1;
        
        levelRecordName = ("curentTime" + nrLevel);


        // GetFloat returns 0 for a missing key, which SetTimerBest treats as no record.
        bestTime = PlayerPrefs.GetFloat(levelRecordName);
        totalTime = PlayerPrefs.GetFloat("curentTimeTotal");
        
        if (gameMenu.totalLV1 == false)
        {
            recordtextOBJ.SetActive(true);
            recordtextOBJ.SetActive(false);
            finaltextOBJ.SetActive(false);
            totaltextOBJ.SetActive(false);
            // For example, at Time.time 1.0 startTime becomes 6.0. The time runs negative for five
            // seconds, but the text stays hidden while introduction is true.
            if (levelToLoad.introduction == true)
            {
                timertextOBJ.SetActive(false);
                startTime = Time.time + 5;
            }
            else
            {
                timertextOBJ.SetActive(true);
                startTime = Time.time;
            }

        }

        // The totals view is switched on ten seconds later, and only in totals mode.
        yield return new WaitForSeconds(10f);

        if (gameMenu.totalLV1 == true)
        {
            timertextOBJ.SetActive(false);
            recordtextOBJ.SetActive(false);
            finaltextOBJ.SetActive(false);
            totaltextOBJ.SetActive(true);
        }

    }

    void Update()
    {
        // Minutes and seconds both come from the time rounded to whole seconds, e.g. 125.4 gives
        // "02:05" and 59.6 gives "01:00".
        string minutes = (Mathf.RoundToInt(currTime) / 60).ToString("00");
        string seconds = (Mathf.RoundToInt(currTime) % 60).ToString("00");
        timertext.text = minutes + ":" + seconds;

        // Same rounding as above. A missing record shows as 00:00.
        string minutesR = (Mathf.RoundToInt(bestTime) / 60).ToString("00");
        string secondsR = (Mathf.RoundToInt(bestTime) % 60).ToString("00");
        recordtext.text = "Level Record:" +  minutesR + ":" + secondsR;

        string minutesF = (Mathf.RoundToInt(finalTime) / 60).ToString("00");
        string secondsF = (Mathf.RoundToInt(finalTime) % 60).ToString("00");
        finaltext.text = "Level Final:" + minutesF + ":" + secondsF;

        string minutesTotal = (Mathf.RoundToInt(totalTime) / 60).ToString("00");
        string secondsTotal = (Mathf.RoundToInt(totalTime) % 60).ToString("00");
        totaltext.text = "Total Time:" + minutesTotal + ":" + secondsTotal;

        // Called every frame, so from two seconds in SetTotalTime runs every frame and rewrites
        // the stored total.
        Invoke("SetTotalTime", 2);

        if (gameMenu.totalLV1 == true)
        {
            Invoke("BestTimeOverLevels", 2f);
        }

        else if (gameMenu.totalLV1 == false)
        {
            // Only in this state does the clock advance. The text hides during the intro, while
            // inSceene is set and after death.
            if (levelToLoad.stopTimer == false && credits.startCredits == false)
            {
                currTime = Time.time - startTime;
                if (levelToLoad.introduction == true || zDestroy1.inSceene == true || playerControl.dead == true)
                {
                    timertextOBJ.SetActive(false);
                }
                else
                {
                    timertextOBJ.SetActive(true);
                }


            }
            else if (credits.startCredits == true)
            {
                // SetTimerBest runs every frame here. Because currTime is frozen, only the first
                // call can change the record.
                SetTimerBest();
                timertextOBJ.SetActive(false);
                recordtextOBJ.SetActive(true);
                finaltextOBJ.SetActive(true);
                totaltextOBJ.SetActive(true);
            }
            else if (levelToLoad.stopTimer == true)
            {
                SetTimerBest();
                timertextOBJ.SetActive(false);
                // BestT runs two seconds later and shows the results unless the next level is
                // already loading.
                Invoke("BestT", 2f);
                
            }
        }
        
        
    }
    /// <summary>
    /// deletTime is set once levelToLoad starts loading the next level, so the results stay hidden
    /// during the loading screen.
    /// </summary>
    private void BestT()
    {
        if (levelToLoad.deletTime == true)
        {
            recordtextOBJ.SetActive(false);
            finaltextOBJ.SetActive(false);
        }
        else
        {
            recordtextOBJ.SetActive(true);
            finaltextOBJ.SetActive(true);
        }
        
    }

    /// <summary>
    /// A record of 0 counts as none. With no record, a finish at 83.2 is stored; a later 90 leaves
    /// 83.2, and a later 75 replaces it.
    /// </summary>
    void SetTimerBest()
    {
        
        finalTime = currTime;
        
        if (bestTime == 0)
        {
            bestTime = finalTime;
            PlayerPrefs.SetFloat(levelRecordName, bestTime);
        }
        else if (finalTime < bestTime)
        {
            bestTime = finalTime;
            PlayerPrefs.SetFloat(levelRecordName, bestTime);
        }
        
    }

    /// <summary>
    /// Reads the records stored under "curentTime1" through "curentTime16".
    /// </summary>
    void SetTotalTime()
    {
        float CureentTime1 = PlayerPrefs.GetFloat("curentTime1");
        float CureentTime2 = PlayerPrefs.GetFloat("curentTime2");
        float CureentTime3 = PlayerPrefs.GetFloat("curentTime3");
        float CureentTime4 = PlayerPrefs.GetFloat("curentTime4");
        float CureentTime5 = PlayerPrefs.GetFloat("curentTime5");
        float CureentTime6 = PlayerPrefs.GetFloat("curentTime6");
        float CureentTime7 = PlayerPrefs.GetFloat("curentTime7");
        float CureentTime8 = PlayerPrefs.GetFloat("curentTime8");
        float CureentTime9 = PlayerPrefs.GetFloat("curentTime9");
        float CureentTime10 = PlayerPrefs.GetFloat("curentTime10");
        float CureentTime11 = PlayerPrefs.GetFloat("curentTime11");
        float CureentTime12 = PlayerPrefs.GetFloat("curentTime12");
        float CureentTime13 = PlayerPrefs.GetFloat("curentTime13");
        float CureentTime14 = PlayerPrefs.GetFloat("curentTime14");
        float CureentTime15 = PlayerPrefs.GetFloat("curentTime15");
        float CureentTime16 = PlayerPrefs.GetFloat("curentTime16");

        // The product is taken in double, which float records can't overflow, so it is zero
        // exactly when a record is missing.
        if ((double)CureentTime1*CureentTime2*CureentTime3*CureentTime4*CureentTime5*CureentTime6*CureentTime7*CureentTime8*CureentTime9*CureentTime10*CureentTime11*CureentTime12*CureentTime13*CureentTime14*CureentTime15*CureentTime16 != 0)
        {
            // The total is kept only when all sixteen levels have a record. Sixteen records of 60
            // s sum to 960, shown as "16:00". Otherwise the stored total becomes 0 and the field
            // keeps its last value.
            totalTime = CureentTime1 + CureentTime2 + CureentTime3 + CureentTime4 + CureentTime5 + CureentTime6 + CureentTime7 + CureentTime8 + CureentTime9 + CureentTime10 + CureentTime11 + CureentTime12 + CureentTime13 + CureentTime14 + CureentTime15 + CureentTime16;
            PlayerPrefs.SetFloat("curentTimeTotal", totalTime);
        }
        else
        {
            // Zero marks an incomplete run in the stored total.
            PlayerPrefs.SetFloat("curentTimeTotal", 0);
        }

    }

    /// <summary>
    /// Unlike Update, neither part is padded: 65 s shows as "1:5" and 605 s as "10:5", because F0
    /// on an integer adds no leading zero.
    /// </summary>
    void BestTimeOverLevels()
    {
        string minutes1 = (Mathf.RoundToInt(PlayerPrefs.GetFloat("curentTime1")) / 60).ToString();
        string seconds1 = (Mathf.RoundToInt(PlayerPrefs.GetFloat("curentTime1")) % 60).ToString("f0");
        timertext1.text = minutes1 + ":" + seconds1;

        string minutes2 = (Mathf.RoundToInt(PlayerPrefs.GetFloat("curentTime2")) / 60).ToString();
        string seconds2 = (Mathf.RoundToInt(PlayerPrefs.GetFloat("curentTime2")) % 60).ToString("f0");
        timertext2.text = minutes2 + ":" + seconds2;

        string minutes3 = (Mathf.RoundToInt(PlayerPrefs.GetFloat("curentTime3")) / 60).ToString();
        string seconds3 = (Mathf.RoundToInt(PlayerPrefs.GetFloat("curentTime3")) % 60).ToString("f0");
        timertext3.text = minutes3 + ":" + seconds3;

        string minutes4 = (Mathf.RoundToInt(PlayerPrefs.GetFloat("curentTime4")) / 60).ToString();
        string seconds4 = (Mathf.RoundToInt(PlayerPrefs.GetFloat("curentTime4")) % 60).ToString("f0");
        timertext4.text = minutes4 + ":" + seconds4;

        string minutes5 = (Mathf.RoundToInt(PlayerPrefs.GetFloat("curentTime5")) / 60).ToString();
        string seconds5 = (Mathf.RoundToInt(PlayerPrefs.GetFloat("curentTime5")) % 60).ToString("f0");
        timertext5.text = minutes5 + ":" + seconds5;

        string minutes6 = (Mathf.RoundToInt(PlayerPrefs.GetFloat("curentTime6")) / 60).ToString();
        string seconds6 = (Mathf.RoundToInt(PlayerPrefs.GetFloat("curentTime6")) % 60).ToString("f0");
        timertext6.text = minutes6 + ":" + seconds6;

        string minutes7 = (Mathf.RoundToInt(PlayerPrefs.GetFloat("curentTime7")) / 60).ToString();
        string seconds7 = (Mathf.RoundToInt(PlayerPrefs.GetFloat("curentTime7")) % 60).ToString("f0");
        timertext7.text = minutes7 + ":" + seconds7;

        string minutes8 = (Mathf.RoundToInt(PlayerPrefs.GetFloat("curentTime8")) / 60).ToString();
        string seconds8 = (Mathf.RoundToInt(PlayerPrefs.GetFloat("curentTime8")) % 60).ToString("f0");
        timertext8.text = minutes8 + ":" + seconds8;

        string minutes9 = (Mathf.RoundToInt(PlayerPrefs.GetFloat("curentTime9")) / 60).ToString();
        string seconds9 = (Mathf.RoundToInt(PlayerPrefs.GetFloat("curentTime9")) % 60).ToString("f0");
        timertext9.text = minutes9 + ":" + seconds9;

        string minutes10 = (Mathf.RoundToInt(PlayerPrefs.GetFloat("curentTime10")) / 60).ToString();
        string seconds10 = (Mathf.RoundToInt(PlayerPrefs.GetFloat("curentTime10")) % 60).ToString("f0");
        timertext10.text = minutes10 + ":" + seconds10;

        string minutes11 = (Mathf.RoundToInt(PlayerPrefs.GetFloat("curentTime11")) / 60).ToString();
        string seconds11 = (Mathf.RoundToInt(PlayerPrefs.GetFloat("curentTime11")) % 60).ToString("f0");
        timertext11.text = minutes11 + ":" + seconds11;

        string minutes12 = (Mathf.RoundToInt(PlayerPrefs.GetFloat("curentTime12")) / 60).ToString();
        string seconds12 = (Mathf.RoundToInt(PlayerPrefs.GetFloat("curentTime12")) % 60).ToString("f0");
        timertext12.text = minutes12 + ":" + seconds12;

        string minutes13 = (Mathf.RoundToInt(PlayerPrefs.GetFloat("curentTime13")) / 60).ToString();
        string seconds13 = (Mathf.RoundToInt(PlayerPrefs.GetFloat("curentTime13")) % 60).ToString("f0");
        timertext13.text = minutes13 + ":" + seconds13;

        string minutes14 = (Mathf.RoundToInt(PlayerPrefs.GetFloat("curentTime14")) / 60).ToString();
        string seconds14 = (Mathf.RoundToInt(PlayerPrefs.GetFloat("curentTime14")) % 60).ToString("f0");
        timertext14.text = minutes14 + ":" + seconds14;

        string minutes15 = (Mathf.RoundToInt(PlayerPrefs.GetFloat("curentTime15")) / 60).ToString();
        string seconds15 = (Mathf.RoundToInt(PlayerPrefs.GetFloat("curentTime15")) % 60).ToString("f0");
        timertext15.text = minutes15 + ":" + seconds15;

        string minutes16 = (Mathf.RoundToInt(PlayerPrefs.GetFloat("curentTime16")) / 60).ToString();
        string seconds16 = (Mathf.RoundToInt(PlayerPrefs.GetFloat("curentTime16")) % 60).ToString("f0");
        timertext16.text = minutes16 + ":" + seconds16;

    }
}
