/*
 * Each test builds the level through Program.Start, drives it with the command lines the host
 * reads, and checks panels, GUI texts, scores, prefs and the captured log. Each frame is 0.02 s of
 * game time scaled by Time.timeScale, so e.g. 40 frames are 0.8 s.
 */
using System.IO;
using UnityEngine;
using Xunit;

// What needs the whole level, played through the example host as a user types them.
public class LevelTests : EngineTest
{
    public LevelTests()
    {
        // The base constructor has already redirected Console, so whatever the level logs while it
        // builds and starts lands in the log.
        Program.Start();
    }

    /// <summary>
    /// Properties rather than fields: a reload replaces the GUI manager, the ball and its scripts,
    /// and each read finds the current ones.
    /// </summary>
    static GUIManager gui { get { return GUIManager.Instance; } }
    static GameObject ball { get { return GameObject.Find("Player"); } }
    static PlayerMovement movement { get { return ball.GetComponent<PlayerMovement>(); } }

    static void Run(params string[] lines)
    {
        foreach (string line in lines) Program.Run(line);
    }

    static int Count(string text, string part)
    {
        // Splitting yields one piece more than there are matches; e.g. "a b a" split on "a" gives
        // three pieces, so 2.
        return text.Split(part).Length - 1;
    }

    [Fact]
    public void LaunchOpensOnMainWithSoundOn()
    {
        Assert.Equal("Main", Program.Panel());
        Assert.True(gui.soundOnButton.activeSelf);
        Assert.False(gui.soundOffButton.activeSelf);
        Assert.False(SoundManager.Instance.soundSource.mute || SoundManager.Instance.musicSource.mute);
        // Launch is expected to set 60 frames per second, no screen sleep and the FirstTime pref
        // to 1.
        Assert.Equal(60, Application.targetFrameRate);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Assert.Equal(1, PlayerPrefs.GetInt("FirstTime"));
    }

    [Fact]
    public void MenuButtonsOpenTheirPanels()
    {
        // Time is frozen first, to check that opening Settings restores it to 1.
        Time.timeScale = 0;
        Run("click GUIManager OnSettingsClicked");
        Assert.Equal("Settings", Program.Panel());
        Assert.Equal(1, Time.timeScale);
        // Each button is pressed from the panel the previous one opened, ending on No, which goes
        // from Quit back to Main.
        foreach (var (button, panel) in new[] { ("OnInstructionsClicked", "Instructions"), ("OnHighScoresClicked", "HighScores"),
            ("OnsSound", "Sounds"), ("OnQuitClicked", "Quit"), ("OnNoClicked", "Main") })
        {
            Run("click GUIManager " + button);
            Assert.Equal(panel, Program.Panel());
        }
    }

    [Fact]
    public void BackKeyQuitsFromMainReturnsFromMenusAndPausesPlay()
    {
        Run("key Escape");
        Assert.Equal("Quit", Program.Panel());
        foreach (string menu in new[] { "OnSettingsClicked", "OnInstructionsClicked", "OnGameOver" })
        {
            GUIManager before = gui;
            // The key command runs three frames, enough for a reload asked for on Escape to
            // finish. A new GUIManager shows that the level was reloaded rather than the panel
            // switched.
            Run("click GUIManager " + menu, "key Escape");
            Assert.Equal("Main", Program.Panel());
            Assert.NotSame(before, gui);
        }
        Run("click GUIManager OnGameClicked", "key Escape");
        Assert.Equal("Pause", Program.Panel());
        Assert.Equal(0, Time.timeScale);
        Run("key Escape");
        Assert.Equal("Game", Program.Panel());
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void GameStartEnablesMovementAloneAndOnGameClickedPlays()
    {
        Run("click GUIManager GameStart");
        Assert.True(movement.enabled);
        Assert.Equal("Main", Program.Panel());
        // GameStart's effects are undone by hand, so the check shows that OnGameClicked itself
        // unfreezes time and enables movement.
        Time.timeScale = 0;
        movement.enabled = false;
        Run("click GUIManager OnGameClicked");
        Assert.Equal("Game", Program.Panel());
        Assert.Equal(1, Time.timeScale);
        Assert.True(movement.enabled);
    }

    [Fact]
    public void RollingAddsOnePlusTheMultiplierForEachNewBand()
    {
        ScoreManager.Instance.Multiplyier = 3;
        Run("click GUIManager OnGameClicked", "frames 80");
        float z = ball.transform.position.z;
        Run("frames 1");
        Assert.True(z > 10);
        // With multiplier 3 each band is worth 1 + 3 = 4, and one band is counted per 5 units of
        // z, the current one included. At z 12, (int)(12 / 5) + 1 = 3 bands give 1 + 4 * 3 = 13.
        Assert.Equal(1 + 4 * ((int)(z / 5) + 1), ScoreManager.Instance.score);
        Assert.Equal(ScoreManager.Instance.score.ToString(), gui.Score.text);
        Assert.Equal("3X", gui.Multipliyer.text);
    }

    [Fact]
    public void TiltSteersOnThePhoneOnlyAndDownArrowPushesBack()
    {
        Run("click GUIManager OnGameClicked", "frames 20", "tilt 0.5", "frames 5");
        Assert.True(ball.transform.position.x > 0);
        Application.platform = RuntimePlatform.LinuxPlayer;
        // Off the phone, a tilt of -0.5 must not turn the sideways speed from the earlier tilt
        // negative.
        Run("tilt -0.5", "frames 5");
        Assert.True(movement.rb.velocity.x > 0);
        float speed = movement.rb.velocity.z;
        // Holding DownArrow for 5 frames, 0.1 s, must lower the forward speed.
        Run("hold DownArrow", "frames 5", "release DownArrow");
        Assert.True(movement.rb.velocity.z < speed);
    }

    [Fact]
    public void OffTheRoadEndsTheGameAndSavesOnlyAHigherBest()
    {
        // A low best of 2, so the run's score is expected to replace it.
        PlayerPrefs.SetInt("HighScore", 2);
        Run("click GUIManager OnGameClicked", "frames 20");
        Logged();
        // Full tilt for 40 frames carries the ball past x 8. The game must then end with one
        // interstitial, the score saved as best and the same score shown in all three texts.
        Run("tilt 1", "frames 40");
        string score = ScoreManager.Instance.score.ToString();
        Assert.True(ball.transform.position.x > 8);
        Assert.Equal("GameOver", Program.Panel());
        Assert.Equal(1, Count(Logged(), "interstitial shows"));
        Assert.Equal(score, PlayerPrefs.GetInt("HighScore").ToString());
        Assert.Equal(new[] { score, score, score }, new[] { gui.HighScore.text, gui.Score.text, gui.GameOverScore.text });
        Assert.False(movement.enabled);

        // A best of 1000 is out of reach, so it must survive the second game and show as the best
        // text.
        PlayerPrefs.SetInt("HighScore", 1000);
        Run("click GUIManager OnMainClicked", "click GUIManager OnGameClicked", "tilt -1", "frames 40");
        Assert.True(ball.transform.position.x < -10);
        Assert.Equal("GameOver", Program.Panel());
        Assert.Equal(1000, PlayerPrefs.GetInt("HighScore"));
        Assert.Equal("1000", gui.HighScore.text);

        Run("click GUIManager OnMainClicked", "tilt 0", "click GUIManager OnGameClicked");
        // With no drag the ball reaches top speed within 100 frames, so the last game checks that
        // leaving the road still ends it at full speed.
        ball.GetComponent<Rigidbody>().drag = 0;
        Run("frames 100", "tilt 1", "frames 40");
        Assert.True(movement.rb.velocity.z >= movement.maxspeed);
        Assert.Equal("GameOver", Program.Panel());
    }

    [Fact]
    public void BottlesRaiseOrResetTheMultiplierAndBreak()
    {
        Run("hit BlueBottle");
        Assert.Equal(2, ScoreManager.Instance.Multiplyier);
        Assert.Contains("plays BottleCrashSound", Logged());
        Run("hit RedBottle");
        Assert.Equal(0, ScoreManager.Instance.score);
        Assert.Equal(1, ScoreManager.Instance.Multiplyier);
        Assert.Contains("plays BottleCrashSound", Logged());
        // Counting the frame each hit ran, 105 frames, about 2.1 s, remove the red bottle but not
        // the blue; 50 more, about 3.1 s in all, remove the blue too.
        Run("frames 105");
        Assert.NotNull(GameObject.Find("BlueBottle"));
        Assert.Null(GameObject.Find("RedBottle"));
        Run("frames 50");
        Assert.Null(GameObject.Find("BlueBottle"));
    }

    [Fact]
    public void EnemyContactPushesTheBallAwaySidewaysAndIsRemoved()
    {
        // The placed enemy sits at x 2, right of the ball at x 0, so contact pushes the ball left.
        Run("click GUIManager OnGameClicked", "frames 5", "hit Enemy");
        Assert.True(movement.rb.velocity.x < 0);
        GameObject.Find("Enemy").transform.position = new Vector3(-5, 0, 50);
        // Now left of the ball at x -5, two hits in a row are expected to outweigh the leftward
        // speed left by the first.
        Run("hit Enemy", "hit Enemy");
        Assert.True(movement.rb.velocity.x > 0);
        Run("frames 155");
        Assert.Null(GameObject.Find("Enemy"));
    }

    [Fact]
    public void PauseRequestsAnAdMutesAndFreezesUntilResumed()
    {
        Run("click GUIManager OnGameClicked", "frames 10");
        Logged();
        Run("click GUIManager OnPauseClick", "frames 10");
        // At time scale 0 each frame steps by 0.02 * 0 = 0, so z must not change over the next 10
        // frames.
        float z = ball.transform.position.z;
        Run("frames 10");
        Assert.Equal(z, ball.transform.position.z);
        Assert.Equal("Pause", Program.Panel());
        Assert.Equal(0, Time.timeScale);
        Assert.True(SoundManager.Instance.soundSource.mute && SoundManager.Instance.musicSource.mute);
        Assert.Equal(1, Count(Logged(), "interstitial shows"));
        Run("click GUIManager OnGameClicked", "frames 2");
        Assert.Equal("Game", Program.Panel());
        Assert.True(ball.transform.position.z > z);
        Assert.False(SoundManager.Instance.soundSource.mute || SoundManager.Instance.musicSource.mute);
    }

    [Fact]
    public void RestartResetsTheScoreAndReloadsStraightIntoGame()
    {
        Run("click GUIManager OnGameClicked", "frames 30", "click GUIManager OnPauseClick");
        ScoreManager before = ScoreManager.Instance;
        // Raised, so that the restart's reset back to 1 is visible.
        before.Multiplyier = 4;
        Logged();
        Run("click GUIManager OnRestartClicked");
        Assert.Equal(0, before.score);
        Assert.Equal(1, before.Multiplyier);
        Assert.Equal(1, Count(Logged(), "interstitial shows"));
        Run("frames 1");
        Assert.NotSame(before, ScoreManager.Instance);
        Assert.Equal("Game", Program.Panel());
        // The restart pref is expected back at 0 once the reloaded level has gone straight into a
        // game.
        Assert.Equal(0, PlayerPrefs.GetInt("restart"));
        Assert.True(movement.enabled);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void MainButtonReloadsOntoMain()
    {
        GUIManager before = gui;
        Run("click GUIManager OnGameClicked", "click GUIManager OnMainClicked");
        Assert.NotSame(before, gui);
        Assert.Equal("Main", Program.Panel());
        Assert.False(movement.enabled);
    }

    [Fact]
    public void SoundButtonsSwapAndMuteBothSources()
    {
        Run("click GUIManager OnSoundsOff");
        Assert.False(gui.soundOnButton.activeSelf);
        Assert.True(gui.soundOffButton.activeSelf);
        Assert.True(SoundManager.Instance.soundSource.mute && SoundManager.Instance.musicSource.mute);
        Run("click GUIManager OnSoundsOn");
        Assert.True(gui.soundOnButton.activeSelf);
        Assert.False(gui.soundOffButton.activeSelf);
        Assert.False(SoundManager.Instance.soundSource.mute || SoundManager.Instance.musicSource.mute);
    }

    [Fact]
    public void QuittingClearsFirstTimeAndSaves()
    {
        // The same file the PlayerPrefs stub writes, deleted first so that only a save during this
        // quit can fill it.
        string saved = Path.Combine(System.AppContext.BaseDirectory, "PlayerPrefs.txt");
        // Both the host's quit command and the Quit button must save FirstTime as 0.
        foreach (string quit in new[] { "quit", "click GUIManager OnQuit" })
        {
            File.Delete(saved);
            PlayerPrefs.SetInt("FirstTime", 1);
            Engine.quit = false;
            Run(quit);
            Assert.True(Engine.quit);
            Assert.Contains("FirstTime=0", File.ReadAllLines(saved));
        }
    }

    [Fact]
    public void MoreAppsOpensItsUrl()
    {
        Run("click GUIManager OnMoreApps");
        Assert.Contains("OpenURL market://", Logged());
    }

    [Fact]
    public void SoundManagerPlaysItsClipsUnlessMuted()
    {
        Logged();
        Run("click SoundManager PlayButtonSound", "click SoundManager PlayBottleCrashSound", "click SoundManager PlayAgainstCarSound");
        Assert.Equal("plays ButtonSound\nplays BottleCrashSound\nplays TruckCarSound\n", Logged());
        Run("click SoundManager Offmusic", "click SoundManager PlayButtonSound");
        Assert.True(SoundManager.Instance.musicSource.mute);
        // The empty log after PlayButtonSound shows that Offmusic also muted the source that plays
        // the button sound.
        Assert.Equal("", Logged());
        Run("click SoundManager OnMusic");
        Assert.False(SoundManager.Instance.soundSource.mute || SoundManager.Instance.musicSource.mute);
    }

    [Fact]
    public void LevelScriptsAreSingleAndStart()
    {
        Assert.Same(GameObject.Find("ScoreManager").GetComponent<ScoreManager>(), ScoreManager.Instance);
        Assert.Same(GameObject.Find("SoundManager").GetComponent<SoundManager>(), SoundManager.Instance);
        // The log was captured from the constructor on, so this line was written while the level
        // built or ran its first frame.
        Assert.Contains("instantiating\n", Logged());
        Assert.Equal("Enemy", GameObject.Find("CreateEnemy").GetComponent<CreateEnemy>().Enemy.name);
    }
}
