/*
 * Runs one game session's controls, HUD and session flow. Awake reads saved preferences to pick
 * the control UI, spawn the chosen car under root and show the shield and rocket indicators. Each
 * frame, Update gathers input into Horizontal, Vertical and the shoot and speeder flags, counts
 * down the level timer and moves this object forward by speed. UI handlers write into shared
 * fields that Update then reads or overrides. Pause, resume and finish all toggle the sepia
 * effect, the non-camera audio sources and Time.timeScale, and a restart or menu request stops
 * Update before a delayed scene load.
 */
using UnityEngine;
using System.Collections;
using NewUIProPack;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public class GameMenu : MonoBehaviour
{
    public string Leaderboard_ID;
    public string Achievement_ID;
    public string INCREMENTAL_ACHIEVEMENT_ID;
    /// <summary>
    /// Minimum final playerScore that unlocks Achievement_ID and adds one step to
    /// INCREMENTAL_ACHIEVEMENT_ID; the check is inclusive, so with 500 a score of exactly 500
    /// qualifies.
    /// </summary>
    public int Achievement_MIN;

    public ControlMode controlMode = ControlMode.Simple;

    [HideInInspector]
    public Transform car;
    public FinishPanelClass FinishPanelUI;
    [HideInInspector]
    public int playerEnemysKill;
    [HideInInspector]
    public int playerScore;
    [HideInInspector]
    public int playerTotalScore;
    [HideInInspector]
    public int playerCurrentLevel;
    public GameObject[] PlayerCars;
    public Transform root;
    public GameObject Pad;
    public GameObject Joystick;
    public Text armorText;
    public Text scoreText;
    public Text currentLevelText;
    public Text healthText;
    public Text timerText;
    public Text speederText;
    public Text bulletsText;
    public Text roketsText;
    public Image healthUI;
    public Image speederButton;
    public CanvasGroup GameUIPanel;
    public CanvasGroup PuasedUIPanel;
    public CanvasGroup GameOverPanel;
    public Sprite ShieldLow;
    public Sprite ShieldMedium;
    public Sprite ShieldHigh;
    public Toggle audioToggle;
    public Toggle musicToggle;
    public CanvasGroup ShieldGroup;
    public CanvasGroup RocketGroup;
    public GameObject RocketButton;
    public Animator screenEffect;
    public AudioSource Music;
    [HideInInspector]
    public int playerBestLevel;

    SepiaTone sepiaEffect;

    /// <summary>
    /// The game-over branch of Update repeats every frame after finish, and this flag lets it
    /// submit the score, achievements and funds only on the first pass.
    /// </summary>
    private bool onceSave = true;

    [HideInInspector]
    public Vector2 joyInput;
    [HideInInspector]
    public float Vertical;
    [HideInInspector]
    public float Horizontal;
    /// <summary>
    /// Update clamps this to 0–4.5 each frame and moves this object forward 6 × speed units per
    /// second, so the top rate is 27 units per second.
    /// </summary>
    public float speed = 1f;
    /// <summary>
    /// Level countdown in seconds; Update lowers it toward 0 by the frame time and shows it through
    /// FormatSecondsScript, and it stops at 0 rather than going negative.
    /// </summary>
    public float gameTimer = 60f;
    /// <summary>
    /// Lead-in before GameStart turns true; MoveTowards lands exactly on 0, which lets the equality
    /// test in Update succeed, here after 2 seconds.
    /// </summary>
    private float GameStartTimer = 2f;
    [HideInInspector]
    public bool BulletShoot;
    [HideInInspector]
    public bool RoketShoot;
    [HideInInspector]
    public bool SpeederActive;
    [HideInInspector]
    public bool GameStart;
    [HideInInspector]
    public bool GameFinish;
    [HideInInspector]
    public bool GamePuased;
    [HideInInspector]
    public bool GameRestart;
    [HideInInspector]
    public int speederX;

    private DPad.Direction direction = DPad.Direction.None;


    [System.Serializable]
    public class FinishPanelClass
    {
        public Text EnemysKill;
        public Text GameScore;
        public Text GameLevel;
        public Text BestLevel;
        public Text TotalScore;
    }

    public void ShowLeaderBoardOne(string LEADERBOARD_ID)
    {
        GooglePlayManager.Instance.ShowLeaderBoardById(LEADERBOARD_ID);
    }

    public void SubmitScore(string LEADERBOARD_ID, int score)
    {
        GooglePlayManager.Instance.SubmitScoreById(LEADERBOARD_ID, score);
    }

    void Awake()
    {
        // GetString returns an empty string when no mode was saved, so a first launch falls back
        // to the joystick; an unrecognized value leaves both controls as they are in the scene.
        switch (PlayerPrefs.GetString("ControlMode"))
        {
            case "":
                Joystick.gameObject.SetActive(true);
                Pad.gameObject.SetActive(false);
                break;
            case "Joystick":
                Joystick.gameObject.SetActive(true);
                Pad.gameObject.SetActive(false);
                break;
            case "Pad":
                Joystick.gameObject.SetActive(false);
                Pad.gameObject.SetActive(true);
                break;
        }
        // CurrentCar indexes PlayerCars directly and defaults to 0, so the first car is used when
        // nothing was saved; assigning parent afterwards keeps the world position (0, -9.5, 0).
        GameObject player = Instantiate(PlayerCars[PlayerPrefs.GetInt("CurrentCar")], new Vector3(0, -9.5f, 0), Quaternion.identity);
        car = player.transform;
        player.transform.parent = root;
        // Values 0 to 3 give hidden, low, medium and high shield sprites; any other value leaves
        // ShieldGroup as it is.
        switch (PlayerPrefs.GetInt("CurrentShield"))
        {
            case 0:
                ShieldGroup.alpha = 0;
                break;
            case 1:
                ShieldGroup.alpha = 1;
                ShieldGroup.transform.GetComponent<Image>().overrideSprite = ShieldLow;
                break;
            case 2:
                ShieldGroup.alpha = 1;
                ShieldGroup.transform.GetComponent<Image>().overrideSprite = ShieldMedium;
                break;
            case 3:
                ShieldGroup.alpha = 1;
                ShieldGroup.transform.GetComponent<Image>().overrideSprite = ShieldHigh;
                break;
        }
        if (PlayerPrefs.GetInt("CurrentRoket") == 0)
        {
            RocketGroup.alpha = 0;
            RocketButton.SetActive(false);
        }
        // The saved flags are inverted, with 0 meaning enabled, so a missing key turns sound and
        // music on. AudioActive 0 gives a checked toggle and volume 1, and 1 gives an unchecked
        // toggle and volume 0.
        audioToggle.isOn = PlayerPrefs.GetInt("AudioActive") == 0;
        AudioListener.volume = PlayerPrefs.GetInt("AudioActive") == 0 ? 1 : 0;
        musicToggle.isOn = PlayerPrefs.GetInt("MusicActive") == 0;
        Music.mute = PlayerPrefs.GetInt("MusicActive") != 0;
        playerBestLevel = PlayerPrefs.GetInt("GameBestLevel");
        //Get players total funds from the store database
        if (SIS.DBManager.GetInstance() != null)
            playerTotalScore = SIS.DBManager.GetFunds("MyMoney");
        else
            playerTotalScore = 1000;
        sepiaEffect = Camera.main.transform.GetComponent <SepiaTone>();
        transform.GetComponent<AudioListener>().enabled = true;
    }

    /// <summary>
    /// Writes the inverted flag that Awake and ResumeLevel read back, so the choice persists across
    /// scenes and after a pause.
    /// </summary>
    public void DisableAudioButton(Toggle toggle)
    {
        if (toggle.isOn)
        {
            AudioListener.volume = 1;
            PlayerPrefs.SetInt("AudioActive", 0);
        }
        else
        {
            AudioListener.volume = 0;
            PlayerPrefs.SetInt("AudioActive", 1);
        }
    }

    public void DisableMusicButton(Toggle toggle)
    {
        if (toggle.isOn)
        {
            Music.mute = false;
            PlayerPrefs.SetInt("MusicActive", 0);
        }
        else
        {
            Music.mute = true;
            PlayerPrefs.SetInt("MusicActive", 1);
        }
    }

    /// <summary>
    /// Time.timeScale is reset first because WaitForSeconds runs on scaled time, and after a pause
    /// or finish has set it to 0 the delayed load would never happen. GameRestart makes Update
    /// return early during the 1.5 second transition.
    /// </summary>
    public void RestartLevel()
    {
        GameRestart = true;
        Time.timeScale = 1;
        screenEffect.runtimeAnimatorController = Resources.Load("ScreenEffectClosed") as RuntimeAnimatorController;
        StartCoroutine(LoadLevelGame(1.5f, SceneManager.GetActiveScene().buildIndex));
    }

    public void MenuLevel()
    {
        GameRestart = true;
        Time.timeScale = 1;
        screenEffect.runtimeAnimatorController = Resources.Load("ScreenEffectClosed") as RuntimeAnimatorController;
        StartCoroutine(LoadLevelGame(1.5f, 0));
        // The interstitial is shown only when the no_ads item has not been bought through
        // SIS.DBManager.
        if (!SIS.DBManager.isPurchased("no_ads"))
        {
            AdMobAd_Listener.GetInstance().ShowInterstitialAd();
        }
    }

    /// <summary>
    /// Disables every AudioSource except one on the main camera's own transform, then freezes
    /// gameplay with timeScale 0; ResumeLevel reverses the same steps.
    /// </summary>
    public void PuasedLevel()
    {
        AudioSource[] audios = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
        foreach (AudioSource audio in audios)
        {
            if (audio.transform != Camera.main.transform)
            {
                audio.enabled = false;
            }
        }
        GamePuased = true;
        sepiaEffect.enabled = true;
        PuasedUIPanel.gameObject.SetActive(true);
        GameUIPanel.alpha = 0;
        Time.timeScale = 0;
    }

    public void ResumeLevel()
    {
        AudioSource[] audios = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
        foreach (AudioSource audio in audios)
        {
            if (audio.transform != Camera.main.transform)
            {
                audio.enabled = true;
            }
        }
        GamePuased = false;
        // Reapplies the saved audio flag so the listener volume matches it when play continues.
        AudioListener.volume = PlayerPrefs.GetInt("AudioActive") == 0 ? 1 : 0;
        sepiaEffect.enabled = false;
        PuasedUIPanel.gameObject.SetActive(false);
        GameUIPanel.alpha = 1;
        Time.timeScale = 1;
    }

    /// <summary>
    /// Waits in scaled time, then loads a scene by build index; MenuLevel passes 0 and RestartLevel
    /// passes the active scene's index.
    /// </summary>
    IEnumerator LoadLevelGame(float waitTime, int number)
    {
        yield return new WaitForSeconds(waitTime);
        SceneManager.LoadScene(number);
    }

    //---------------- UI Controls -------------------

    public void DPadInput(DPad.Direction dir)
    {
        direction = dir;
    }

    public void JoyInput(Vector2 input)
    {
        joyInput = input;
    }

    public void BulletShootClick(bool active)
    {
        BulletShoot = active;
    }

    public void RoketShootClick(bool active)
    {
        RoketShoot = active;
    }

    /// <summary>
    /// Toggles rather than holds. Update forces it back to false whenever the car has no speeder
    /// left, and in Simple mode the middle mouse button overwrites it every frame.
    /// </summary>
    public void SpeederClick()
    {
        SpeederActive = !SpeederActive;
    }
    // ----------- UI Controls -----------------------

    void Update()
    {


        //Check if game is finish && player hit cancel button
        if (GameRestart)
            return;

        // Update still runs at timeScale 0, so this branch repeats every frame once finished; the
        // panel text is rewritten each time, while onceSave limits saving to the first pass.
        if (GameFinish)
        {
            GamePuased = true;
            AudioSource[] audios = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
            foreach (AudioSource audio in audios)
            {
                if (audio.transform != Camera.main.transform)
                {
                    audio.enabled = false;
                }
            }
            sepiaEffect.enabled = true;
            GameUIPanel.gameObject.SetActive(false);
            PuasedUIPanel.gameObject.SetActive(false);
            GameOverPanel.gameObject.SetActive(true);
            // The best level is stored only when beaten: best 4 and current 6 saves 6 before the
            // panel shows it.
            if (playerBestLevel < playerCurrentLevel)
            {
                PlayerPrefs.SetInt("GameBestLevel", playerCurrentLevel);
                playerBestLevel = playerCurrentLevel;
            }
            FinishPanelUI.EnemysKill.text = "ENEMIES KILL  -------------------------  " + playerEnemysKill.ToString();
            FinishPanelUI.GameScore.text = "GAME SCORE  --------------------------  " + playerScore.ToString();
            FinishPanelUI.GameLevel.text = "GAME LEVEL   --------------------------  " + playerCurrentLevel.ToString();
            FinishPanelUI.BestLevel.text = "BEST LEVEL    --------------------------  " + playerBestLevel.ToString();
            FinishPanelUI.TotalScore.text = "TOTAL SCORE  --------------------------  " + playerTotalScore.ToString();

            if (onceSave)
            {
                onceSave = false;
                //before game over
                if (playerScore >= Achievement_MIN)
                {
                    GooglePlayManager.Instance.UnlockAchievementById(Achievement_ID);
                    GooglePlayManager.Instance.IncrementAchievementById(INCREMENTAL_ACHIEVEMENT_ID, 1);
                }
                SubmitScore(Leaderboard_ID, playerScore);

                //End game save funds
                SIS.DBManager.SetFunds("MyMoney", playerTotalScore);
            }

            // Freezes scaled time so timers, movement and physics stop behind the game-over panel.
            Time.timeScale = 0;
            return;
        }
        //Check if player have speeder tool
        if (car.GetComponent<CarControl>().speeder != 0)
        {
            speederButton.color = Color.green;
        }
        else
        {
            speederButton.color = Color.gray;
            SpeederActive = false;
        }
        //Before game start for 2 second interpret as start game
        if (GameStartTimer == 0)
            GameStart = true;
        else
            GameStartTimer = Mathf.MoveTowards(GameStartTimer, 0, Time.deltaTime);
        //Set player choosed controlMode Input
        if (controlMode == ControlMode.Simple)
        {
            // Simple mode reads the keyboard axes and mouse buttons 0, 1 and 2 for bullets,
            // rockets and speeder, overwriting whatever the UI handlers set.
            Horizontal = Input.GetAxis("Horizontal");
            Vertical = Input.GetAxis("Vertical");
            BulletShoot = Input.GetMouseButton(0);
            RoketShoot = Input.GetMouseButton(1);
            SpeederActive = Input.GetMouseButton(2);
        }
        else if (controlMode == ControlMode.Mobile)
        {
            // Reads the same saved preference as Awake so input matches the control shown; an
            // empty value and Joystick both take the analog joyInput.
            switch (PlayerPrefs.GetString("ControlMode"))
            {
                case "":
                    Horizontal = joyInput.x;
                    Vertical = joyInput.y;
                    break;
                case "Joystick":
                    Horizontal = joyInput.x;
                    Vertical = joyInput.y;
                    break;
                case "Pad":
                    // The pad drives one axis at a time. The checks run Up, Left, Right, then
                    // Down, and no direction leaves both axes at 0.
                    Vertical = 0;
                    Horizontal = 0;
                    if (direction == DPad.Direction.Up)
                        Vertical = 1;
                    else if (direction == DPad.Direction.Left)
                        Horizontal = -1;
                    else if (direction == DPad.Direction.Right)
                        Horizontal = 1;
                    else if (direction == DPad.Direction.Down)
                        Vertical = -1;
                    break;
            }
        }
        //Timer for level
        gameTimer = Mathf.MoveTowards(gameTimer, 0, Time.deltaTime);
        //Clamp game speed range
        speed = Mathf.Clamp(speed, 0, 4.5f);
        //Anchor auto move to forward movement
        transform.localPosition += Vector3.forward * 6 * (speed * Time.deltaTime);
        //Format in minute and second
        timerText.text = gameObject.GetComponent<FormatSecondsScript>().FormatSeconds(gameTimer);
    }


}
