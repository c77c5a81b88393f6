/*
 * Checks the menu scene (index 0) with the same helpers. Each test opens it, clicks gameMenu
 * methods by name through Do, and checks which panels exist, which clips play and what PlayerPrefs
 * hold. Prefs set before Engine.Open act as data saved by an earlier run. Engine.Reset in the
 * sound test starts a second launch that reads back the prefs saved by the first.
 */
using UnityEngine;
using Xunit;

/// <summary>The main menu scene: gameMenu and timer.</summary>
public class MenuTests : Play
{
    [Fact]
    public void FirstLaunchPlaysTheLongIntroAndMainMenuTheShortOne()
    {
        // The first launch shows the logo for 2 s with the sound muted, then the loading and
        // poster screens. PressToStart appears between 9.4 and 9.6 s, with full volume and the
        // menu music playing.
        Engine.Open(0);
        Assert.True(Shown("logoScreen"));
        Assert.Equal(0, AudioListener.volume);
        Do("wait 2.1");
        Assert.False(Shown("logoScreen"));
        Assert.True(Shown("loadingScreenA"));
        Do("wait 1.5");
        Assert.True(Shown("PosterScreen"));
        Do("wait 5.8");
        Assert.False(Shown("PressToStart"));
        Do("wait 0.2");
        Assert.True(Shown("PressToStart"));
        Assert.Equal(1, AudioListener.volume);
        Assert.True(Sounding("menu", "music"));

        // MainMenu sets first to 1. Reopening the scene then skips both the logo and the poster.
        Do("click gameMenu.MainMenu", "wait 0.04", "wait 1.1");
        Assert.Equal(1, PlayerPrefs.GetInt("first"));
        Assert.False(Shown("logoScreen"));
        Do("wait 1.5");
        Assert.Equal(1, AudioListener.volume);
        Assert.False(Shown("PosterScreen"));
    }

    [Fact]
    public void PressToStartThenPlayGameOptionAndBack()
    {
        Engine.Open(0);
        Do("wait 9.6", "click gameMenu.PressToStart");
        Assert.False(Shown("PosterScreen"));
        Assert.False(Shown("PressToStart"));
        Do("click gameMenu.PlayGame");
        Assert.True(Shown("mainChapter"));
        Assert.False(Shown("mainMenu"));
        Do("click gameMenu.Back", "click gameMenu.Option");
        Assert.True(Shown("mainOption"));
        Do("click gameMenu.Back");
        Assert.True(Shown("mainMenu"));
        Assert.False(Shown("mainOption"));
        Assert.False(Shown("mainChapter"));
    }

    [Theory]
    [InlineData("ChapterA", 1, "234")]
    [InlineData("ChapterA", 3, "4")]
    [InlineData("ChapterB", 4, "1234")]
    [InlineData("ChapterB", 6, "34")]
    [InlineData("ChapterC", 9, "234")]
    [InlineData("ChapterD", 15, "4")]
    [InlineData("ChapterD", 16, "")]
    public void ChapterShowsTheLocksThatProgressLeavesAndBackChapterClearsThem(string chapter, int progress, string locks)
    {
        PlayerPrefs.SetInt("curentProgres", progress);
        Engine.Open(0);
        Do("wait 0.1", "click gameMenu.PlayGame", "click gameMenu." + chapter);
        // chapter[7] is the letter after "Chapter", so ChapterA maps to mainChapter1.
        Assert.True(Shown("mainChapter" + (chapter[7] - 'A' + 1)));
        // Slot s of chapter c is locked when level 4(c-1)+s is above progress. For example,
        // ChapterB with progress 6 covers levels 5 to 8, which locks slots 3 and 4 (levels 7 and
        // 8).
        for (int slot = 1; slot <= 4; slot++) Assert.Equal(locks.Contains(slot.ToString()), Shown("mainLock" + slot));
        Do("click gameMenu.BackChapter");
        Assert.True(Shown("mainChapter"));
        for (int slot = 1; slot <= 4; slot++) Assert.False(Shown("mainLock" + slot));
    }

    [Theory]
    [InlineData("ChapterPuzzle", false, true, true)]
    [InlineData("ChapterPuzzle", true, true, false)]
    [InlineData("ChapterArcade", true, false, true)]
    public void BonusChaptersStayLockedUnlessATotalTimeAndPayd(string chapter, bool payd, bool allRecords, bool locked)
    {
        // Every one of the 16 times is set to either 10 or 0. By the data, the puzzle chapter
        // unlocks only when all times are set and payd is true.
        for (int n = 1; n <= 16; n++) PlayerPrefs.SetFloat("curentTime" + n, allRecords ? 10 : 0);
        Engine.Open(0);
        Do("wait 2.2");
        Script<gameMenu>().payd = payd;
        Do("click gameMenu.PlayGame", "click gameMenu." + chapter);
        Assert.True(Shown("main" + chapter));
        Assert.Equal(locked, Shown("mainLockBonus"));
    }

    [Theory]
    [InlineData(1, 0, true)]
    [InlineData(2, 1, false)]
    [InlineData(2, 2, true)]
    [InlineData(16, 15, false)]
    [InlineData(16, 16, true)]
    public void LevelLoadsAfterThreeLoadingFramesOnlyWithTheProgressItNeeds(int level, int progress, bool loads)
    {
        // By the data, level 1 loads even with progress 0, and any other level loads only when
        // progress is at least its number.
        PlayerPrefs.SetInt("curentProgres", progress);
        Engine.Open(0);
        Do("wait 0.1", "click gameMenu.Level" + level);
        Assert.Equal(loads, Shown("loadingScreenA"));
        // The loading screens change at 1.1 s, and the scene switches between 3.0 and 3.2 s after
        // the click.
        Do("wait 1.1");
        Assert.Equal(loads, Shown("loadingScreenB"));
        Do("wait 1.8");
        Assert.Equal(0, Engine.sceneIndex);
        Do("wait 0.2");
        Assert.Equal(loads ? level : 0, Engine.sceneIndex);
    }

    [Fact]
    public void ChaneSoundStopsTheMusicAndTheNextLaunchReadsItBack()
    {
        Engine.Open(0);
        // ChaneSound stops the music and saves audioStatus 0. The relaunch after Engine.Reset
        // starts silent, and a second click turns the music on and saves 1.
        Do("wait 9.6", "click gameMenu.ChaneSound", "wait 0.1");
        Assert.False(Sounding("menu", "music"));
        Assert.Equal(0, PlayerPrefs.GetInt("audioStatus"));

        Engine.Reset();
        Engine.Open(0);
        Do("wait 9.6");
        Assert.False(Sounding("menu", "music"));
        Do("click gameMenu.ChaneSound", "wait 0.1");
        Assert.True(Sounding("menu", "music"));
        Assert.Equal(1, PlayerPrefs.GetInt("audioStatus"));
    }

    [Fact]
    public void ResetGameClearsProgressTimesAndFirsTime()
    {
        PlayerPrefs.SetInt("curentProgres", 9);
        PlayerPrefs.SetFloat("curentTime3", 50);
        PlayerPrefs.SetFloat("curentTimeTotal", 800);
        Engine.Open(0);
        // ResetGame sets progress back to 1 and clears the saved times and firsTime.
        Do("wait 0.1", "click gameMenu.ResetGame");
        Assert.Equal(1, PlayerPrefs.GetInt("curentProgres"));
        Assert.Equal(0, PlayerPrefs.GetFloat("curentTime3"));
        Assert.Equal(0, PlayerPrefs.GetFloat("curentTimeTotal"));
        Assert.Equal(0, PlayerPrefs.GetInt("firsTime"));
    }

    [Fact]
    public void ExitGameEndsTheProgram()
    {
        PlayerPrefs.SetInt("first", 1);
        Engine.Open(0);
        // ExitGame clears first and ends the program through Engine.quit.
        Do("wait 0.1", "click gameMenu.ExitGame", "wait 1");
        Assert.True(Engine.quit);
        Assert.Equal(0, PlayerPrefs.GetInt("first"));
    }

    [Theory]
    [InlineData(16, 1176)]
    [InlineData(15, 0)]
    public void RecordsShowAndTheTotalIsSavedOnlyWithAllSixteen(int records, float total)
    {
        PlayerPrefs.SetFloat("curentTimeTotal", 500);
        // Time n is 65+n, so time 1 is 66, shown as "1:6" (minutes and seconds without padding),
        // and time 16 is 81, shown as "1:21".
        for (int n = 1; n <= records; n++) PlayerPrefs.SetFloat("curentTime" + n, 65 + n);
        Engine.Open(0);
        Do("wait 2.2");
        Assert.Equal("1:6", Text("timertext1"));
        Assert.Equal(records == 16 ? "1:21" : "0:0", Text("timertext16"));
        // The 16 times sum to 1040 + 136 = 1176, which replaces the saved 500. With only 15 times
        // the total is saved as 0.
        Assert.Equal(total, PlayerPrefs.GetFloat("curentTimeTotal"));
        Assert.False(Shown("totalText"));
        Do("wait 8");
        Assert.True(Shown("totalText"));
        // 1176 seconds is 19 minutes 36 seconds. The total text appears between 2.2 and 10.2 s
        // after launch.
        if (records == 16) Assert.Equal("Total Time:19:36", Text("totalText"));
    }
}
