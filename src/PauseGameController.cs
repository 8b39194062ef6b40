/*
 * Runs the pause panel: the same music, sound and language toggles as the options panel, plus
 * resume, replay and quit-to-home actions. Each action starts the pauseClose animation and sets
 * flags. PauseCloseAnimEnd, called when that animation finishes, reads the flags and either hides
 * the panel after a quit or asks MenuController to return to the game, restarted or resumed.
 * Quitting first asks for confirmation through a popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseGameController : MonoBehaviour
{
    /* inspector */
    public Text title;
    public Button btMusic;
    public Button btSound;
    public Button btLang;
    public Button btHome;
    public Button btReplay;
    public GameObject popupQuitConfirm;
    /* private */
    private MenuController _menu;
    private Animator _animator;
    /// <summary>
    /// Set once a close is requested; PauseCloseAnimEnd ignores the animation event otherwise.
    /// </summary>
    private bool _isAnimClose = false;
    /// <summary>
    /// These two flags pick what follows the close; with neither set, the game resumes.
    /// </summary>
    private bool _isAnimForReplay = false;
    private bool _isAnimForQuit = false;



    /*********************************************************************
    *                        --> UNITY FUNCTIONS <--                     *
    *********************************************************************/
    void Awake ()
	{
        _animator = GetComponent<Animator>();
    }

    // Use this for initialization
    void Start ()
	{
        // The menu is found by the object name canvas_ui_menu, so renaming that object breaks this
        // lookup.
        _menu = GameObject.Find("canvas_ui_menu").GetComponent<MenuController>();
        if (!PlayerPrefs.HasKey("ppKeyMusic")) PlayerPrefs.SetInt("ppKeyMusic", 1);
        if (!PlayerPrefs.HasKey("ppKeySound")) PlayerPrefs.SetInt("ppKeySound", 1);
        // Same language default as MenuController.OnEnable: the system language if enabled,
        // otherwise English.
        if (!PlayerPrefs.HasKey("ppKeyLanguage"))
        {
            SystemLanguage sl = Application.systemLanguage;
            if (System.Array.IndexOf(Constants.enableLanguages, sl) == -1) sl = SystemLanguage.English;
            PlayerPrefs.SetString("ppKeyLanguage", sl.ToString());
            Localization.Synchronize();
        }
        UpdateTexts();
    }

    void OnEnable ()
	{
        // A missing key reads as 1, the default that Start stores after this first OnEnable.
        UpdateButton(btMusic, (PlayerPrefs.GetInt("ppKeyMusic", 1) == 0 ? "off" : "on"));
        UpdateButton(btSound, (PlayerPrefs.GetInt("ppKeySound", 1) == 0 ? "off" : "on"));
        UpdateButton(btLang, PlayerPrefs.GetString("ppKeyLanguage").ToLower());
        // Each opening clears any pending close and plays the open animation.
        _isAnimClose = false;
        _animator.SetTrigger("pauseOpen");
    }



    /*********************************************************************
    *                        --> PUBLIC FUNCTIONS <--                    *
    *********************************************************************/
    public void MusicClicked ()
	{
        // Flips music from 1 to 0 and from any other value to 1, then saves it, mutes to match and
        // swaps the sprite.
        int music = PlayerPrefs.GetInt("ppKeyMusic") == 1 ? 0 : 1;
        PlayerPrefs.SetInt("ppKeyMusic", music);
        Singleton<SoundManager>.Instance.SetMusicMute (music == 0 ? true : false);
        UpdateButton(btMusic, music == 0 ? "off" : "on");
    }

    public void SoundClicked ()
	{
        int sound = PlayerPrefs.GetInt("ppKeySound") == 1 ? 0 : 1;
        PlayerPrefs.SetInt("ppKeySound", sound);
        Singleton<SoundManager>.Instance.SetSoundMute (sound == 0 ? true : false);
        UpdateButton(btSound, sound == 0 ? "off" : "on");
    }

    public void LangClicked ()
	{
        string lang = PlayerPrefs.GetString("ppKeyLanguage");
        int i, j;
        // Cycles to the next enabled language with wraparound, as OptionsController does, but only
        // refreshes this panel's texts.
        for (i = Constants.enableLanguages.Length, j = 0; j < i; j++)
        {
            if (Constants.enableLanguages[j].ToString() == lang)
            {
                // next lang
                if (++j >= i) j = 0;
                PlayerPrefs.SetString("ppKeyLanguage", Constants.enableLanguages[j].ToString());
                UpdateButton(btLang, PlayerPrefs.GetString("ppKeyLanguage").ToLower());
                break;
            }
        }
        Localization.Synchronize();
        UpdateTexts();
    }

    public void HomeClicked ()
	{
        popupQuitConfirm.SetActive(true);
    }

    public void HomeClickedConfirm()
    {
        popupQuitConfirm.SetActive(false);
        _isAnimClose = true;
        _isAnimForQuit = true;
        // The menu starts its return home at once while this panel closes; when the close ends,
        // the panel only deactivates itself.
        _menu.QuitEndToHome();
        _animator.SetTrigger("pauseClose");
        HelperGameAnalytics.NewDesignEvent("pause:homeClicked:confirm");
    }

    public void HomeClickedCancel()
    {
        popupQuitConfirm.SetActive(false);
        HelperGameAnalytics.NewDesignEvent("pause:homeClicked:cancel");
    }

    public void ReplayClicked ()
	{
        // Clicks during the close animation are ignored, so a replay or resume is not triggered
        // twice.
        if (_animator.GetCurrentAnimatorStateInfo(0).IsName("panel_pause_close"))
            return;
        _animator.SetTrigger("pauseClose");
        _isAnimClose = true;
        _isAnimForReplay = true;
        // The game is reset right away, and QuitPauseToReplayGame shows it again once the close
        // animation ends.
        _menu.ResetGameToReplay();
        // The current game mode id is 1-based, so it indexes Constants.gameModes less one.
        HelperGameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GA_Progression.GAProgressionStatus.GAProgressionStatusStart, "replayGame", Constants.gameModes[PlayerPrefs.GetInt("ppKeyCurrentGameModeId") - 1].modeName);
    }

    public void PlayClicked ()
	{
        if (_animator.GetCurrentAnimatorStateInfo(0).IsName("panel_pause_close"))
            return;
        _isAnimClose = true;
        _animator.SetTrigger("pauseClose");
    }

    public void PauseCloseAnimEnd ()
	{
        if (_isAnimClose)
        {
            // Quit takes priority and clears both of its flags. The replay branch clears only its
            // own flag and the resume branch clears none, leaving _isAnimClose to be reset by the
            // next OnEnable.
            if (_isAnimForQuit)
            {
                _isAnimClose = false;
                _isAnimForQuit = false;
                gameObject.SetActive(false);
            }
            else if (_isAnimForReplay)
            {
                _isAnimForReplay = false;
                _menu.QuitPauseToReplayGame();
            } else
            {
                _menu.QuitPauseToGame();
            }
        }
    }

    /*********************************************************************
    *                        --> PRIVATE FUNCTIONS <--                   *
    *********************************************************************/
    private void UpdateButton (Button bt, string state)
	{
        Image bti = bt.GetComponent<Image>();
        string path = "ui/images/options/" + bti.sprite.name;
        // Same sprite renaming as OptionsController.UpdateButton: the part after the last hyphen
        // is replaced by the state.
        path = path.Substring(0, path.LastIndexOf("-") + 1) + state;
        Sprite s = Resources.Load<Sprite>(path);
        bti.sprite = s;
    }

    private void UpdateTexts ()
	{
        title.text = Localization.GetText("ui.titlePause").ToUpper();
        btMusic.GetComponentInChildren<Text>().text = Localization.GetText("ui.music").ToUpper();
        btSound.GetComponentInChildren<Text>().text = Localization.GetText("ui.sounds").ToUpper();
        btLang.GetComponentInChildren<Text>().text = Localization.GetText("ui.language").ToUpper();
    }

}
