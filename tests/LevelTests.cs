/*
 * Drives the level scenes through the Play helpers. Each test opens a scene with Engine.Open and
 * feeds timed input commands through Do. It then checks objects by name (Shown, At, Text,
 * Sounding), or reads game statics and PlayerPrefs. Many tests move the Player straight to a spot
 * from the layout in the class summary instead of walking there. The base constructor resets the
 * engine and prefs, so each test starts from a fresh launch.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The level scenes, laid out by the example: W walks toward -z past the key (-5), lever (-10),
/// gear button (-15) and locked door (-20) to the end (-30); S toward +z through water (5) and the black
/// zone (12) to the Enemy (20); A toward +x to the capcana (8); D toward -x to the credits (-10, level 16).</summary>
public class LevelTests : Play
{
    /// <summary>
    /// Rotating the unit +z vector by the object's rotation gives its forward direction. A quarter
    /// turn about y maps it onto the x axis, which the turning tests check within 0.01.
    /// </summary>
    static Vector3 Facing(string name) => GameObject.Find(name).transform.rotation * new Vector3(0, 0, 1);

    [Fact]
    public void LevelFadesInWithItsLabelAndOnlyLevel1HasTheIntro()
    {
        // The label must match exactly, with two spaces. The black screen is still almost opaque
        // 0.1 s in and gone after 2.2 s, so the level fades in over about two seconds.
        Engine.Open(2);
        Do("wait 0.1");
        Assert.Equal("LEVEL  3", Text("levelText"));
        Assert.InRange(GameObject.Find("blackScreen").GetComponent<UnityEngine.UI.Image>().color.a, 0.9f, 1f);
        Assert.False(Shown("intro"));
        Do("wait 2.1");
        Assert.False(Shown("blackScreen"));

        // In scene 1 the intro is up at 4.9 s and gone by 5.6 s. The timer text only appears once
        // the intro has ended.
        Engine.Open(1);
        Do("wait 4.9");
        Assert.True(Shown("intro"));
        Assert.False(Shown("timerText"));
        Do("wait 0.7");
        Assert.False(Shown("intro"));
        Assert.True(Shown("timerText"));
    }

    [Fact]
    public void KeysAndArrowsWalkAndWaterSlows()
    {
        Engine.Open(2);
        // The Player starts at z 0, so one second of W ending between -5 and -4.5 means a walking
        // speed of about 4.5 to 5 units a second.
        Do("hold W", "wait 1");
        Assert.InRange(At("Player").z, -5f, -4.5f);
        Assert.True(Sounding("Player", "steps"));
        // Releasing W stops the Player at once: the position stays in the same range and the
        // footsteps stop.
        Do("release W", "wait 0.5");
        Assert.InRange(At("Player").z, -5f, -4.5f);
        Assert.False(Sounding("Player", "steps"));

        // The Down button walks toward +z into the water at 5. Inside it, speed drops to 2 and the
        // water steps clip plays.
        Do("move Player 0 0 0", "click gameControlsNew.Down", "wait 1.5");
        Assert.True(Script<playerControl>().inWater);
        Assert.Equal(2, Script<playerControl>().speed);
        Assert.True(Sounding("Player", "water steps"));
        float z = At("Player").z;
        Do("wait 0.5");
        // At speed 2, half a second covers 1 unit, hence the 0.9 to 1.1 range.
        Assert.InRange(At("Player").z - z, 0.9f, 1.1f);
        // NoDown releases the button. Exact equality afterwards shows there is no drift.
        Do("click gameControlsNew.NoDown", "wait 0.1");
        z = At("Player").z;
        Do("wait 0.5");
        Assert.Equal(z, At("Player").z);
    }

    [Fact]
    public void QAndETurnThePivotOneStepASecondAndWalkingFollowsIt()
    {
        Engine.Open(2);
        Do("tap Q", "tap E", "wait 1");
        Assert.InRange(Facing("target").x, -1.01f, -0.99f);
        Do("tap E", "wait 1");
        Assert.InRange(Facing("target").z, 0.99f, 1.01f);
        Do("tap Q", "wait 1", "hold W", "wait 1");
        // After the last turn, W walks toward +x and covers the same 4.5 to 5 units as a plain
        // walk, so walking follows the pivot.
        Assert.InRange(At("Player").x, 4.5f, 5f);
    }

    [Fact]
    public void OnlyASwipeThatStartsInTheSwipeAreaTurns()
    {
        Engine.Open(2);
        // A swipe made without pressing the area leaves the target facing +z.
        Do("wait 0.1", "swipe 200", "wait 1");
        Assert.InRange(Facing("target").z, 0.99f, 1.01f);
        // Pressing ChenarPress before the swipe and releasing it after makes the same 200 swipe
        // turn the target to +x.
        Do("click camMovement.ChenarPress", "swipe 200", "click camMovement.ChenarNotPress", "wait 1");
        Assert.InRange(Facing("target").x, 0.99f, 1.01f);
    }

    [Fact]
    public void ActionAtTheLeverSwitchesWhichDoorTheGearButtonRaises()
    {
        Engine.Open(2);
        // At the lever (z -10), tapping F sets zInteractPlatforms.coly. The Action button then
        // clears it again, so both inputs toggle the same flag.
        Do("move Player 0 0 -10", "wait 0.1", "tap F");
        Assert.True(zInteractPlatforms.coly);
        Do("wait 0.6", "click gameControlsNew.Action", "wait 0.1");
        Assert.False(zInteractPlatforms.coly);
        // A third toggle leaves coly true. Standing on the gear button then raises doorS and
        // leaves doorD at 0, the opposite of the case with coly false.
        Do("wait 0.6", "tap F", "move Player 0 0 -15", "wait 2");
        Assert.True(At("doorS").y > 1);
        Assert.Equal(0, At("doorD").y);
    }

    [Fact]
    public void TheKeyOpensTheLockedDoorAfterTheCutscene()
    {
        Engine.Open(2);
        // 1.2 s of W at about 4.75 units a second covers roughly 5.7 units, just past the key at
        // -5.
        Do("hold W", "wait 1.2");
        Assert.False(Shown("keyMesh"));
        Assert.False(GameObject.Find("key").GetComponent<Collider>().enabled);
        Assert.True(Sounding("Player", "key"));
        // Three more seconds bring the still-walking Player to the door at -20. The cutscene is
        // then running with the controls and the timer hidden.
        Do("wait 3");
        Assert.True(zDestroy1.inSceene);
        Assert.True(Shown("movieS"));
        Assert.False(Shown("gameControls"));
        Assert.False(Shown("timerText"));
        float z = At("Player").z;
        // W is still held, yet the Player does not move during the cutscene.
        Do("wait 1.5");
        Assert.Equal(z, At("Player").z);
        // When the cutscene ends the door is gone, and the held W carries the Player more than 1
        // unit further.
        Do("wait 3.6");
        Assert.False(Shown("door"));
        Assert.False(Shown("movieS"));
        Assert.True(At("Player").z < z - 1);
    }

    [Fact]
    public void WithoutTheKeyTheDoorDoesNothing()
    {
        Engine.Open(2);
        // Starting at -18 without the key, one second of W takes the Player past -21 while the
        // door stays shown and no cutscene starts.
        Do("move Player 0 0 -18", "hold W", "wait 1");
        Assert.False(zDestroy1.inSceene);
        Assert.True(Shown("door"));
        Assert.True(At("Player").z < -21);
    }

    [Fact]
    public void DeathShowsTheDeathScreenAndReloadsTheLevel()
    {
        Engine.Open(2);
        // From z 17, half a second of S covers about 2.4 units and reaches the Enemy at 20.
        Do("move Player 0 0 17", "hold S", "wait 0.5");
        Assert.True(playerControl.dead);
        Assert.True(Shown("blood"));
        Assert.Equal("isDead", GameObject.Find("Player").GetComponent<Animator>().lastTrigger);
        Assert.True(Sounding("Player", "death"));
        Assert.False(Shown("timerText"));
        // The death screens appear within 2 s. About 5 s after the death, scene 2 has reloaded
        // with dead cleared and the Player back at z 0.
        Do("release S", "wait 2");
        Assert.True(Shown("deadScreen"));
        Assert.True(Shown("blackScreen"));
        Do("wait 3");
        Assert.Equal(2, Engine.sceneIndex);
        Assert.False(playerControl.dead);
        Assert.Equal(0, At("Player").z);
    }

    [Theory]
    [InlineData("0 0 20", false)]
    [InlineData("8 0 0", false)]
    [InlineData("0 0 20", true)]
    [InlineData("8 0 0", true)]
    public void EnemyAndCapcanaKillUnlessGodModeWhichStillTakesTheKey(string place, bool godMode)
    {
        Engine.Open(2);
        Script<playerControl>().godMode = godMode;
        // Each place is either the Enemy (0 0 20) or the capcana (8 0 0). The Player is moved
        // straight there after godMode is set.
        Do("wait 0.1", "move Player " + place, "wait 0.1");
        Assert.Equal(!godMode, playerControl.dead);
        // Moving onto the key at -5 sets keyTaken in all four cases, including the two where the
        // Player is dead.
        Do("move Player 0 0 -5", "wait 0.1");
        Assert.True(playerControl.keyTaken);
    }

    [Theory]
    [InlineData(0, 0f, 3, false)]
    [InlineData(10, 1000f, 10, false)]
    [InlineData(1, 0.1f, 3, true)]
    public void FinishRaisesProgressKeepsTheBetterRecordAndNextLoadsTheNextLevel(int progress, float record, int newProgress, bool recordKept)
    {
        // The data give a new progress of 3 when the saved one is 0 or 1, and keep 10. The saved
        // time 0.1 is kept, while 0 and 1000 are replaced by this run's short time.
        PlayerPrefs.SetInt("curentProgres", progress);
        PlayerPrefs.SetFloat("curentTime2", record);
        Engine.Open(2);
        // From -27, the end at -30 is reached within the second. The timer stops and progress is
        // saved before the end menu shows about 2 s later.
        Do("move Player 0 0 -27", "hold W", "wait 1");
        Assert.True(levelToLoad.stopTimer);
        Assert.Equal(newProgress, PlayerPrefs.GetInt("curentProgres"));
        Assert.False(Shown("endMenu"));
        Do("release W", "wait 2.1");
        Assert.True(Shown("endMenu"));
        Assert.True(Shown("recordText"));
        Assert.True(Shown("finalText"));
        float saved = PlayerPrefs.GetFloat("curentTime2");
        if (recordKept) Assert.Equal(record, saved);
        else Assert.InRange(saved, 0.2f, 0.5f);
        // Next shows the loading screen, and 4 s later scene 3 is running.
        Do("click gameMenuNew.Next", "wait 0.1");
        Assert.True(Shown("loadingScreenA"));
        Do("wait 4");
        Assert.Equal(3, Engine.sceneIndex);
    }

    [Fact]
    public void PauseStopsTimeAndSoundAndResumeRestores()
    {
        Engine.Open(2);
        // Pause sets the time scale to 0, so the held W moves nothing and the listener is muted.
        Do("wait 0.1", "click gameControlsNew.Pause", "hold W", "wait 1");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("gameMenu"));
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(0, At("Player").z);
        Do("click gameMenuNew.Sound", "wait 0.1");
        Assert.False(Sounding("menu", "music"));
        // A second Sound click turns the music back on. Resume restores the time scale and volume,
        // and the still-held W walks the Player past -1.
        Do("click gameMenuNew.Sound", "click gameMenuNew.Resume", "wait 0.5");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("gameMenu"));
        Assert.Equal(1, AudioListener.volume);
        Assert.True(Sounding("menu", "music"));
        Assert.True(At("Player").z < -1);
    }

    [Theory]
    [InlineData("Restart", 2, 5)]
    [InlineData("Meniu", 0, 1)]
    [InlineData("Quit", 2, 0)]
    public void PauseMenuRestartsGoesToTheMenuOrQuits(string button, int scene, int first)
    {
        // first starts at 5. Restart keeps it, Meniu sets it to 1 and restores the time scale, and
        // Quit stays in scene 2 but sets it to 0 and Engine.quit.
        PlayerPrefs.SetInt("first", 5);
        Engine.Open(2);
        Do("move Player 0 0 -3", "click gameControlsNew.Pause", "click gameMenuNew." + button, "wait 0.1");
        Assert.Equal(scene, Engine.sceneIndex);
        Assert.Equal(first, PlayerPrefs.GetInt("first"));
        Assert.Equal(button == "Quit", Engine.quit);
        if (button == "Restart") Assert.Equal(0, At("Player").z);
        if (button == "Meniu") Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TimerRunsWhilePlayingAndStopsAtTheFinish()
    {
        Engine.Open(2);
        // After 3.5 s the timer reads 00:03, so it shows whole seconds as mm:ss.
        Do("wait 3.5");
        Assert.Equal("00:03", Text("timerText"));
        // The finish comes at about 3.5 + 0.6 s, which shows as 00:04 in the final text, and the
        // running timer is hidden.
        Do("move Player 0 0 -27", "hold W", "wait 1", "wait 3");
        Assert.Equal("Level Final:00:04", Text("finalText"));
        Assert.False(Shown("timerText"));
    }

    [Fact]
    public void AxeSwingsBetweenMinusAndPlusSixtySoundingNearTheCentre()
    {
        Engine.Open(2);
        float min = 0, max = 0;
        bool sounded = false;
        // 225 samples 0.02 s apart cover 4.5 s of swinging.
        for (int i = 0; i < 225; i++)
        {
            Do("wait 0.02");
            Vector3 up = GameObject.Find("axe").transform.rotation * new Vector3(0, 1, 0);
            // The angle of the axe's local up from vertical in degrees. It is positive when up
            // leans toward -x.
            float angle = (float)(Math.Atan2(-up.x, up.y) * 180 / Math.PI);
            min = Math.Min(min, angle);
            max = Math.Max(max, angle);
            // The swing clip has to be playing in at least one sample taken within 10 degrees of
            // vertical.
            sounded |= Math.Abs(angle) < 10 && Sounding("axe", "swing");
        }
        Assert.InRange(min, -62f, -58f);
        Assert.InRange(max, 58f, 62f);
        Assert.True(sounded);
    }

    [Fact]
    public void BlackZoneFadesItsMaterialWhileThePlayerIsIn()
    {
        Engine.Open(2);
        var material = Script<zBlackTrigger>().blackFadeMaterial;
        // Half a second into the zone the alpha is near 0.5, and 1.5 s in it is near 0. After
        // leaving, it is back near 1 within 1.2 s, so the fade runs at about one unit a second.
        Do("move Player 0 0 11", "wait 0.5");
        Assert.InRange(material.color.a, 0.4f, 0.6f);
        Do("wait 1");
        Assert.InRange(material.color.a, 0f, 0.03f);
        Do("move Player 0 0 0", "wait 1.2");
        Assert.InRange(material.color.a, 0.98f, 1.05f);
    }

    [Fact]
    public void BoxSoundsWhileItMovesAndDeadGroundDestroysIt()
    {
        Engine.Open(2);
        // Moving the box makes it scrape within 0.04 s, and the sound stops once it is still.
        // Moving it to 8 0 8 removes it.
        Do("wait 0.1", "move box 5 0 4", "wait 0.04");
        Assert.True(Sounding("box", "scrape"));
        Do("wait 0.1");
        Assert.False(Sounding("box", "scrape"));
        Do("move box 8 0 8", "wait 0.1");
        Assert.False(Shown("box"));
    }

    [Fact]
    public void GearButtonSinksUnderABodyTurnsTheGearsAndRaisesDoorD()
    {
        Engine.Open(2);
        // A body on the button sinks its top by 0.2 and raises doorD. doorS stays at 0 while coly
        // is unset.
        Do("move Player 0 0 -15", "wait 2");
        Assert.InRange(At("buttonTop").y, -0.21f, -0.19f);
        Assert.InRange(At("doorD").y, 1.5f, 2.5f);
        Assert.Equal(0, At("doorS").y);
        Assert.True(Sounding("gearButton", "gears"));
        Assert.True(Math.Abs(Facing("gearM").x) > 0.5f);
        // Leaving the button returns its top and doorD exactly to 0 within 3 s.
        Do("move Player 0 0 0", "wait 3");
        Assert.Equal(0, At("buttonTop").y);
        Assert.Equal(0, At("doorD").y);
    }

    [Fact]
    public void AnInterstitialShowsOnceAfterADeathAndShowBannerShowsABanner()
    {
        Engine.Open(2);
        // After 5.1 s of play the Player dies at the Enemy. Over the 4.5 s death and reload, the
        // captured console shows the interstitial line exactly once.
        Do("wait 5.1", "move Player 0 0 20", "wait 4.5");
        Assert.Single(output.ToString().Split('\n'), l => l == "ad: interstitial shown");
        Do("click zAds.ShowBanner");
        Assert.Contains("ad: banner shown", output.ToString());
    }

    [Fact]
    public void CreditsFadeOutWithTheFinalMusicAndReturnToTheMenu()
    {
        // In scene 16, D walks toward -x and reaches the credits at -10 within 2 s.
        Engine.Open(16);
        Do("wait 0.1", "hold D", "wait 2");
        Assert.True(Shown("credits"));
        Assert.True(Sounding("creditsTrigger", "final music"));
        Assert.True(Shown("recordText") && Shown("finalText") && Shown("totalText"));
        // Four seconds later the credits black is fully opaque and the volume is part way down,
        // between 0.7 and 0.85.
        Do("release D", "wait 4");
        Assert.True(GameObject.Find("creditsBlack").GetComponent<UnityEngine.UI.Image>().color.a >= 1);
        Assert.InRange(AudioListener.volume, 0.7f, 0.85f);
        // The scene is still 16 after 20.5 more seconds and has changed to the menu 0.6 s later.
        Do("wait 20.5");
        Assert.Equal(16, Engine.sceneIndex);
        Do("wait 0.6");
        Assert.Equal(0, Engine.sceneIndex);
    }
}
