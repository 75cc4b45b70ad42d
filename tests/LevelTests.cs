/*
 * Checks the two level behaviours frame by frame: a win three seconds after the last target goes
 * or after the Boar tally reaches the counter, and a loss when time runs out. It also covers pause
 * and resume, and the delayed scene loads of restart, home and next. A win pays 100 cash, sets the
 * next level's key and sets timeScale to 0.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

public class LevelTests : World
{
    [Fact]
    public void TargetsLevel_IsWonThreeSecondsAfterTheLastTarget()
    {
        restart level = null;
        GameObject[] targets = null;
        Load("Level1.5", () => { level = TargetsLevel(2); targets = new[] { Add("Targets"), Add("Targets") }; });
        // A shot of the player's weapon, not in src/, removes a target.
        Object.Destroy(targets[0]);
        // Two frames: the destroyed target leaves the scene at the end of the first, and the text
        // shows one left by the second.
        Frames(0.04f);
        Assert.Equal("Targets:1", level.TargetsText.text);
        Object.Destroy(targets[1]);
        // These 2.9 seconds plus the 0.2 below bracket the three-second delay after the last
        // target goes.
        Frames(2.9f);
        Assert.Equal("Targets:0", level.TargetsText.text);
        Assert.False(level.WinPanel.activeSelf);
        string output = Output(() => Frames(0.2f));
        Assert.Equal(100, PlayerPrefs.GetInt("cash"));
        Assert.False(level.firesound.isPlaying || level.bgmusic.isPlaying || level.MainGui.activeSelf);
        Assert.True(level.WinPanel.activeSelf);
        // Winning 1.5 sets Level1:6, the key of the next level; the timed Level1.2 sets Level1:3
        // below.
        Assert.Equal(1, PlayerPrefs.GetInt("Level1:6"));
        Assert.Contains("Interstitial shown", output);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void TimedLevel_IsWonThreeSecondsAfterTheTallyReachesTheCounter()
    {
        PlayerPrefs.SetInt("Boar", 7);
        restart1 level = null;
        Load("Level1.2", () => level = TimedLevel(2, 60));
        // By these asserts the tally reads -1 at load although Boar was 7 before it, and reads 2
        // once Boar is 3. The timer shows 59 of the 60 seconds.
        Assert.Equal("2/-1", level.TargetsText.text);
        Assert.Equal("59", level.TimerText.text);
        // Each boar that the player's weapon, not in src/, hits raises "Boar".
        PlayerPrefs.SetInt("Boar", 3);
        Frames(2.9f);
        Assert.Equal("2/2", level.TargetsText.text);
        Assert.False(level.WinPanel.activeSelf);
        Frames(0.2f);
        Assert.True(level.WinPanel.activeSelf);
        Assert.False(level.firesound.isPlaying || level.bgmusic.isPlaying || level.MainGui.activeSelf);
        Assert.Equal(100, PlayerPrefs.GetInt("cash"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level1:3"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void TimedLevel_IsLostWhenTimeRunsOutBeforeTheTally()
    {
        restart1 level = null;
        Load("Level1.2", () => level = TimedLevel(2, 1));
        // A Boar of 2 is one short of the 3 that reached the tally of 2 above, so the one second
        // runs out first.
        PlayerPrefs.SetInt("Boar", 2);
        string output = Output(() => Frames(1));
        Assert.True(level.LostPanel.activeSelf);
        Assert.False(level.firesound.isPlaying || level.bgmusic.isPlaying || level.MainGui.activeSelf);
        Assert.Contains("Interstitial shown", output);
        Assert.Equal(0, Time.timeScale);
        // A tally reached after the loss wins nothing.
        Time.timeScale = 1;
        PlayerPrefs.SetInt("Boar", 3);
        Frames(3.1f);
        // 3.1 seconds cover the three-second delay that a win would need.
        Assert.False(level.WinPanel.activeSelf);
    }

    [Fact]
    public void PauseAndResume()
    {
        restart level = TargetsLevel(1);
        // One frame first, so the level's Start has run before the pause.
        Engine.Frame();
        level.GamePause();
        Assert.False(level.firesound.isPlaying || level.bgmusic.isPlaying || level.MainGui.activeSelf);
        Assert.True(level.PausePanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        level.OnResume();
        Assert.True(level.firesound.isPlaying && level.MainGui.activeSelf);
        Assert.False(level.PausePanel.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void RestartHomeAndNext_LoadTheirScenesAfterFiveSeconds()
    {
        // Menu is added first, so it is index 0, which the home assert checks.
        Engine.AddScene("Menu", () => { });
        restart level = null;
        Load("Level1.3", () => level = TargetsLevel(1));
        Engine.AddScene("Level1.4", () => level = TargetsLevel(1));
        Engine.AddScene("Level1.10", () => { });
        restart played = level;
        level.OnRestart();
        Assert.True(level.Loading.activeSelf);
        Frames(4.9f);
        // The same instance at 4.9 seconds means the scene has not been rebuilt yet; its builder
        // assigns a new restart once the five seconds pass.
        Assert.Same(played, level);
        string output = Output(() => Frames(0.2f));
        Assert.NotSame(played, level);
        Assert.Equal("Level1.3", Application.loadedLevelName);
        Assert.Contains("Banner destroyed", output);

        level.OnHome();
        Frames(5.1f);
        Assert.Equal(0, Application.loadedLevel);

        Application.LoadLevel(1);
        Frames(0.04f);
        PlayerPrefs.SetString("PlayLevel", "1.3");
        level.next();
        Frames(5.1f);
        // next moves PlayLevel from 1.3 to 1.4 and loads the scene whose name is built from it.
        Assert.Equal("1.4", PlayerPrefs.GetString("PlayLevel"));
        Assert.Equal("Level1.4", Application.loadedLevelName);
        // Level 10 follows level 9.
        PlayerPrefs.SetString("PlayLevel", "1.9");
        level.next();
        Frames(5.1f);
        Assert.Equal("Level1.10", Application.loadedLevelName);
    }

    [Fact]
    public void TimedLevel_RestartsAfterSevenSeconds()
    {
        restart1 level = null;
        Load("Level1.2", () => level = TimedLevel(2, 60));
        restart1 played = level;
        level.OnRestart();
        Frames(6.9f);
        // The same instance at 6.9 seconds and a new one by 7.1: the timed level waits seven
        // seconds where restart waits five.
        Assert.Same(played, level);
        Frames(0.2f);
        Assert.NotSame(played, level);
        // On a device whose culture writes decimals with a comma.
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            PlayerPrefs.SetString("PlayLevel", "1.2");
            // Without this scene, the load would only print that the scene is not in the build
            // settings.
            Engine.AddScene("Level1.3", () => { });
            level.next();
            Frames(7.1f);
            // The expected name shows that the level number is read the same under a comma
            // culture; the finally block restores the culture for the other tests.
            Assert.Equal("Level1.3", Application.loadedLevelName);
        }
        finally { CultureInfo.CurrentCulture = culture; }
    }
}
