/*
 * Runs the menu flow as a state machine. Buttons and the Escape key only set currentState, and
 * each frame Update shows the one panel for that state and refreshes the score and multiplier
 * labels from ScoreManager. Entering Game turns player movement back on and restores normal time.
 * Pause and game over request an interstitial and then freeze time or stop the player, and game
 * over also saves a new best score to PlayerPrefs. Restart and return to menu both reload the
 * Rolling Ball scene, and a saved restart flag tells the next Awake whether to open on the main
 * menu or go straight into play.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIManager : MonoBehaviour
{
    /// <summary>
    /// DestroyEverything overwrites Enemy, BlueBottle and RedBottle with scene lookups before
    /// destroying them.
    /// </summary>
    public GameObject Enemy;
    public GameObject BlueBottle;
    public GameObject RedBottle;
    /// <summary>
    /// Start finds this by tag and OnRestartClicked moves it, while other methods look up the
    /// object named Player, so tag and name must lead to the same ball.
    /// </summary>
    public GameObject Player;
    public Text GameOverScore;
    /// <summary>
    /// Every Awake sets this with no duplicate check, so after a scene reload it points at the
    /// newest manager.
    /// </summary>
    private static GUIManager instance;
    public static GUIManager Instance
    {
        get { return instance; }
    }

    /// <summary>
    /// Level and Restart have no branch in Update, so in those states only the score labels
    /// refresh.
    /// </summary>
    public enum MainStates
    {
        Main,
        Settings,
        Instructions,
        HighScores,
        Game,
        Level,
        Pause,
        Sounds,
        Quit,
        Restart,
        GameOver
    }

    /// <summary>
    /// Every button switches screens by changing this value, and the panels follow on the next
    /// Update.
    /// </summary>
    public MainStates currentState;


    public GameObject MainScreen;
    public GameObject SettingsScreen;
    public GameObject InstructionsScreen;
    public GameObject HighScoresScreen;
    public GameObject GameScreen;
    public GameObject PauseScreen;
    public GameObject SoundsScreen;
    public GameObject QuitScreen;
    public GameObject GameOverScreen;
    public Text Score;
    public Text Multipliyer;
    public Text HighScore;
    public GameObject FirstPageOfInstructions;
    public GameObject SecondPageOfInstructions;
    public GameObject soundOnButton;
    public GameObject soundOffButton;
    public string moreAppURL;

    void Awake()
    {
        instance = this;
        // OnRestartClicked writes restart as 1 just before reloading, so that reload skips the
        // menu; the flag is cleared here so that a later load starts at Main.
        if (PlayerPrefs.GetInt("restart") == 0)
        {
            currentState = MainStates.Main;
        }
        else
        {
            currentState = MainStates.Game;
            PlayerPrefs.SetInt("restart", 0);
            // The Player object must be active and named exactly Player, or Find returns null and
            // this line throws.
            GameObject.Find("Player").GetComponent<PlayerMovement>().enabled = true;
            // Time.timeScale is global and survives scene loads, so a reload that starts from a
            // frozen pause must reset it.
            Time.timeScale = 1;
        }
        // Caps the frame rate at 60 and keeps the screen awake for the whole session.
        Application.targetFrameRate = 60;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    void Start()
    {
        // Start sets FirstTime to 1 for the session and both quit paths set it back to 0; no other
        // shown code reads it.
        if (PlayerPrefs.GetInt("FirstTime") == 0)
        {
            PlayerPrefs.SetInt("FirstTime", 1);
            PlayerPrefs.Save();
        }
        // This runs on every scene load, so music comes back on after each restart or return to
        // the menu.
        OnSoundsOn();
        Player = GameObject.FindGameObjectWithTag("Player");
    }

    void Update()
    {
        // These labels update every frame in every state; for example, a Multiplyier of 3 shows as
        // 3X.
        Score.text = ScoreManager.Instance.score.ToString();
        Multipliyer.text = ScoreManager.Instance.Multiplyier.ToString() + "X";
        switch (currentState)
        {
            case MainStates.Main:
                // Each case first checks whether its own panel is already active, so its SetActive
                // block runs only once when the state is entered, and every block leaves exactly
                // one of the nine panels active.
                if (!MainScreen.activeSelf)
                {
                    MainScreen.SetActive(true);
                    SettingsScreen.SetActive(false);
                    InstructionsScreen.SetActive(false);
                    HighScoresScreen.SetActive(false);
                    GameScreen.SetActive(false);
                    PauseScreen.SetActive(false);
                    SoundsScreen.SetActive(false);
                    QuitScreen.SetActive(false);
                    GameOverScreen.SetActive(false);
                }
                // Main uses GetKey, which is true on every frame the key is held, while the other
                // cases use GetKeyUp, which fires once on release.
                if (Input.GetKey(KeyCode.Escape))
                {
                    OnQuitClicked();
                }
                break;
            case MainStates.GameOver:
                if (!GameOverScreen.activeSelf)
                {
                    MainScreen.SetActive(false);
                    SettingsScreen.SetActive(false);
                    InstructionsScreen.SetActive(false);
                    HighScoresScreen.SetActive(false);
                    GameScreen.SetActive(false);
                    PauseScreen.SetActive(false);
                    SoundsScreen.SetActive(false);
                    QuitScreen.SetActive(false);
                    GameOverScreen.SetActive(true);
                }
                if (Input.GetKeyUp(KeyCode.Escape))
                {
                    OnMainClicked();
                }
                break;
            case MainStates.Instructions:
                if (!InstructionsScreen.activeSelf)
                {
                    MainScreen.SetActive(false);
                    SettingsScreen.SetActive(false);
                    InstructionsScreen.SetActive(true);
                    HighScoresScreen.SetActive(false);
                    GameScreen.SetActive(false);
                    PauseScreen.SetActive(false);
                    SoundsScreen.SetActive(false);
                    QuitScreen.SetActive(false);
                    GameOverScreen.SetActive(false);
                }
                if (Input.GetKeyUp(KeyCode.Escape))
                {
                    OnMainClicked();
                }
                break;
            // Quit, HighScores and Sounds have no Escape handling here and are left only through
            // their buttons.
            case MainStates.Quit:
                if (!QuitScreen.activeSelf)
                {
                    MainScreen.SetActive(false);
                    SettingsScreen.SetActive(false);
                    InstructionsScreen.SetActive(false);
                    HighScoresScreen.SetActive(false);
                    GameScreen.SetActive(false);
                    PauseScreen.SetActive(false);
                    SoundsScreen.SetActive(false);
                    QuitScreen.SetActive(true);
                    GameOverScreen.SetActive(false);
                }
                break;
            case MainStates.Settings:
                if (!SettingsScreen.activeSelf)
                {
                    MainScreen.SetActive(false);
                    SettingsScreen.SetActive(true);
                    InstructionsScreen.SetActive(false);
                    HighScoresScreen.SetActive(false);
                    GameScreen.SetActive(false);
                    PauseScreen.SetActive(false);
                    SoundsScreen.SetActive(false);
                    QuitScreen.SetActive(false);
                    GameOverScreen.SetActive(false);
                }
                if (Input.GetKeyUp(KeyCode.Escape))
                {
                    OnMainClicked();
                }
                break;
            case MainStates.HighScores:
                if (!HighScoresScreen.activeSelf)
                {
                    MainScreen.SetActive(false);
                    SettingsScreen.SetActive(false);
                    InstructionsScreen.SetActive(false);
                    HighScoresScreen.SetActive(true);
                    GameScreen.SetActive(false);
                    PauseScreen.SetActive(false);
                    SoundsScreen.SetActive(false);
                    QuitScreen.SetActive(false);
                    GameOverScreen.SetActive(false);
                }
                break;
            case MainStates.Sounds:
                if (!SoundsScreen.activeSelf)
                {
                    MainScreen.SetActive(false);
                    SettingsScreen.SetActive(false);
                    InstructionsScreen.SetActive(false);
                    SoundsScreen.SetActive(true);
                    HighScoresScreen.SetActive(false);
                    GameScreen.SetActive(false);
                    PauseScreen.SetActive(false);
                    QuitScreen.SetActive(false);
                    GameOverScreen.SetActive(false);
                }
                break;
            case MainStates.Game:
                Debug.Log("TimeScale is: " + Time.timeScale);
                if (!GameScreen.activeSelf)
                {
                    // Entering Game from Pause or after a reload restores time, movement and,
                    // unless sound is set off, the sound that OnPauseClick muted; this is how play
                    // resumes after OnGameClicked.
                    Time.timeScale = 1;
                    GameObject.Find("Player").GetComponent<PlayerMovement>().enabled = true;
                    if (soundOnButton.activeSelf)
                    {
                        SoundManager.Instance.OnMusic();
                    }
                    MainScreen.SetActive(false);
                    SettingsScreen.SetActive(false);
                    InstructionsScreen.SetActive(false);
                    HighScoresScreen.SetActive(false);
                    GameScreen.SetActive(true);
                    PauseScreen.SetActive(false);
                    SoundsScreen.SetActive(false);
                    QuitScreen.SetActive(false);
                    GameOverScreen.SetActive(false);
                }
                // Escape during play goes through OnPauseClick, which also requests an ad and
                // stops the music.
                if (Input.GetKeyUp(KeyCode.Escape))
                {
                    OnPauseClick();
                }
                break;
            case MainStates.Pause:
                if (!PauseScreen.activeSelf)
                {
                    MainScreen.SetActive(false);
                    SettingsScreen.SetActive(false);
                    InstructionsScreen.SetActive(false);
                    HighScoresScreen.SetActive(false);
                    GameScreen.SetActive(false);
                    PauseScreen.SetActive(true);
                    SoundsScreen.SetActive(false);
                    QuitScreen.SetActive(false);
                    GameOverScreen.SetActive(false);
                    
                }
                // Update still runs while timeScale is 0, so Escape can resume play from Pause.
                if (Input.GetKeyUp(KeyCode.Escape))
                {
                    // This only changes the state, and the Game branch restores timeScale,
                    // movement and sound on the next frame.
                    OnGameClicked();
                }
                break;
        }
    }


    /// <summary>
    /// Enables the ball's movement script without changing the state or the time scale.
    /// </summary>
    public void GameStart()
    {
        GameObject.Find("Player").GetComponent<PlayerMovement>().enabled = true;
    }

    public void OnGameClicked()
    {
        currentState = MainStates.Game;
    }

    public void OnSettingsClicked()
    {
        currentState = MainStates.Settings;
        // Unlike the other menu states, Settings also sets timeScale back to 1.
        Time.timeScale = 1;
    }

    public void OnHighScoresClicked()
    {
        currentState = MainStates.HighScores;
    }

    public void OnMainClicked()
    {
        // This reloads the scene, and the new manager's Awake reads restart as 0 and starts at
        // Main, so the assignment below only affects the outgoing instance.
        Application.LoadLevel("Rolling Ball");
        currentState = MainStates.Main;

    }
    public void OnInstructionsClicked()
    {
        currentState = MainStates.Instructions;
    }

    public void OnPauseClick()
    {
        // Setting timeScale to 0 freezes scaled time and physics but not Update, so the Pause
        // branch still shows its panel.
        AdmobVNTIS_Interstitial._showInterstitial();
        SoundManager.Instance.Offmusic();
        currentState = MainStates.Pause;
        Time.timeScale = 0;
    }
    public void OnGameOver()
    {
        AdmobVNTIS_Interstitial._showInterstitial();
        Score.text = ScoreManager.Instance.score.ToString();
        // The comparison is strictly greater and GetInt defaults to 0. For example, a score of 120
        // over a stored 100 saves 120, a score of 100 over 100 leaves the stored value, and on
        // first play any positive score is saved.
        if (ScoreManager.Instance.score > PlayerPrefs.GetInt("HighScore", 0))
        {
            PlayerPrefs.SetInt("HighScore", ScoreManager.Instance.score);
            PlayerPrefs.Save();
        }
        HighScore.text = PlayerPrefs.GetInt("HighScore", 0).ToString();
        // Both the movement script and its speed are stopped, so the ball halts even before the
        // panel switches.
        GameObject.Find("Player").GetComponent<PlayerMovement>().enabled = false;
        GameObject.Find("Player").GetComponent<PlayerMovement>().speed = 0;
        currentState = MainStates.GameOver;
        GameOverScore.text = ScoreManager.Instance.score.ToString();
    }
    public void OnSoundsOn()
    {
        // The two sound buttons are always toggled opposite each other, so exactly one of them is
        // visible.
        soundOnButton.SetActive(true);
        soundOffButton.SetActive(false);
        SoundManager.Instance.OnMusic();
    }

    public void OnSoundsOff()
    {
        soundOnButton.SetActive(false);
        soundOffButton.SetActive(true);
        SoundManager.Instance.Offmusic();
    }

    public void OnsSound()
    {
        currentState = MainStates.Sounds;
    }

    void OnApplicationQuit()
    {
        // FirstTime is cleared on every exit, so Start sees 0 again on the next launch.
        PlayerPrefs.SetInt("FirstTime", 0);
        PlayerPrefs.Save();
    }

    public void OnQuit()
    {
        PlayerPrefs.SetInt("FirstTime", 0);
        PlayerPrefs.Save();
        Application.Quit();
    }
    public void OnMoreApps()
    {
        Application.OpenURL(moreAppURL);
    }
    public void OnQuitClicked()
    {
        currentState = MainStates.Quit;
    }

    public void OnNoClicked()
    {
        currentState = MainStates.Main;
    }

    public void OnRestartClicked()
    {
        // The restart flag is set to 1 and saved before the load, so the reloaded scene's Awake
        // skips the menu and enters Game. Score and multiplier are reset on the current
        // ScoreManager.Instance.
        AdmobVNTIS_Interstitial._showInterstitial();
        Player.transform.position = new Vector3(0, -7.5f, 0);
        ScoreManager.Instance.score = 0;
        ScoreManager.Instance.Multiplyier = 1;
        PlayerPrefs.SetInt("restart", 1);
        PlayerPrefs.Save();
        // The lines after the load act on objects from the outgoing scene and on the global
        // timeScale, which is why time is set to 1 here as well as in Awake.
        Application.LoadLevel("Rolling Ball");
        GameObject.Find("Player").GetComponent<PlayerMovement>().enabled = true;
        Time.timeScale = 1;
    }

    void DestroyEverything()
    {
        // Find returns one active object with exactly that name, so each call destroys at most one
        // object of each kind.
        Enemy = GameObject.Find("Enemy");
        Destroy(Enemy);
        RedBottle = GameObject.Find("RedBottle");
        Destroy(RedBottle);
        BlueBottle = GameObject.Find("BlueBottle");
        Destroy(BlueBottle);
    }
}
