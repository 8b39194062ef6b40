/*
 * Drives the end-of-game panel. Each time it is enabled, it reads the current mode's last score
 * and coins from PlayerPrefs, updates the stored best score and games-played count, credits the
 * coins, fills the texts and starts the open animation. Animation events then call back into it:
 * when the open animation ends, it attaches a screenshot, may ask for a rating or a high-score
 * share, counts the session game and may show an interstitial ad. Replay and Home hand control to
 * MenuController and start the close animation, and the panel deactivates itself when that
 * animation ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndGameController : Base
{
    public Image buttonShare;
    public Text title;
    public Text subtitle;
    public Text scoreText;
    public Text bestScoreText;
    public Image newBestImage;
    public CoinsCounterController coinsCounter;

    private Animator _animator;
    private MenuController _menu;
    private HelperAdMob _adMob;
    private Rating rating;
    private int gamesPlayedInSession;

    private bool _isAnimEndClose = false;
    private bool _isBest = false;

    private void Awake()
    {
        _animator = GetComponent<Animator>();
    }

	private void Start()
    {
        // Canvas menu component
        _menu = GameObject.Find("canvas_ui_menu").GetComponent<MenuController>();

        rating = Camera.main.GetComponent<Rating>();
    }

    private void OnEnable()
    {
        // Manage scores
        int modeID = PlayerPrefs.GetInt(Constants.playerPrefsCurrentGameModeID);
        int lastScore = PlayerPrefs.GetInt(Constants.playerPrefsKeyLastScore + modeID);
        int lastCoins = PlayerPrefs.GetInt(Constants.playerPrefsKeyLastCoins + modeID);
        int bestScore = PlayerPrefs.GetInt(Constants.playerPrefsKeyBestScore + modeID);
        // A score equal to the best is not a new best; for example, last 50 and best 50 leave
        // _isBest false.
        _isBest = (lastScore > bestScore);

        if (_isBest)
        {
            bestScore = lastScore;
            PlayerPrefs.SetInt(Constants.playerPrefsKeyBestScore + modeID, bestScore);
        }

        // Manage games played for current mode
        int gamesPlayed = PlayerPrefs.GetInt(Constants.playerPrefsKeyGamesPlayed + modeID);
        gamesPlayed++;
        PlayerPrefs.SetInt(Constants.playerPrefsKeyGamesPlayed + modeID, gamesPlayed);
     
        // Manage coins
        coinsCounter.AddCoins(lastCoins);

        // Texts
        title.text = Localization.GetText("ui.titleEnd").ToUpper();
        subtitle.text = Localization.GetText("ui.congratulations").ToUpper();
        scoreText.text = Localization.GetText("ui.score") + " : " + lastScore;
        newBestImage.enabled = _isBest;
        bestScoreText.text = Localization.GetText("ui.bestScore") + " : " + bestScore;

        // Animation
        _animator.SetTrigger("endOpen");
    }

    // BUTTONS SHARE
    public void ShareClicked()
    {
        HelperSharing.ShareClicked(false);
    }

    // BUTTONS REPLAY
    public void ReplayClicked()
    {
        // Ignores the click while the close animation is already playing, so one panel cannot
        // start two exits.
        if(_animator.GetCurrentAnimatorStateInfo(0).IsName("panel_end_close"))
            return;

        _menu.QuitEndToReplayGame();
        _isAnimEndClose = true;
        _animator.SetTrigger("endClose");
    }

    // BUTTONS HOME
    public void HomeClicked()
    {
        if (_animator.GetCurrentAnimatorStateInfo(0).IsName("panel_end_close"))
            return;

        _menu.QuitEndToHome();
        _isAnimEndClose = true;
        _animator.SetTrigger("endClose");
        HelperGameAnalytics.NewDesignEvent("end:homeClicked");
    }
    
    // END OF ANIMATION END
    public void EndCloseAnimEnd()
    {
        // Only Replay and Home set this flag, so the panel deactivates only for closes they
        // started.
        if(_isAnimEndClose)
        {
            _isAnimEndClose = false;
            gameObject.SetActive(false);
        }
    }

    public void EndEnterAnimEnd()
    {
        TodoAfterAnimEnd();
    }

    private void AfterAnimStarEnd()
    {
        TodoAfterAnimEnd();
    }

    private void TodoAfterAnimEnd()
    {
        HelperSharing.AttachScreenShot();
        rating.AskToRateIfWeCan();
        // Must run before DisplayInterstital, which receives the session count this call updates.
        CountPlayedSession();

        if (_isBest)
        {
            HelperSharing.AskToShareHighScore();
        }

        DisplayInterstital(gamesPlayedInSession);
    }

    private void CountPlayedSession()
    {
        gamesPlayedInSession = PlayerPrefs.GetInt(Constants.playerPrefsKeyGamesPlayedInSession);
        gamesPlayedInSession++;
        PlayerPrefs.SetInt(Constants.playerPrefsKeyGamesPlayedInSession, gamesPlayedInSession);
    }

    private void DisplayInterstital(int gamesPlayedInSession)
    {
        // With the default setting of 3, an ad shows on session games 3, 6, 9 and so on, and only
        // while the premium flag is 0.
        if (gamesPlayedInSession % Constants.gamesPlayedBetweenInterstitial == 0 && PlayerPrefs.GetInt(Constants.playerPrefsKeyIsPremium) == 0)
        {
            _adMob = GameObject.Find("_sdk_admob").GetComponent<HelperAdMob>();
            _adMob.ShowInterstitial();
        }
    }
}
