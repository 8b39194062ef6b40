/*
 * Base for a game scene's controller. It tracks started, paused and ended state, adds up score and
 * coins from EventManager, times the run and runs the end-of-game flow. EndGame offers one revive
 * per run through a popup when a Chartboost interstitial is cached; accepting shows the ad, and
 * closing or dismissing it resumes play through DidCloseInterstitial. Without a revive, GameOver
 * waits, saves score and coins under the current mode's keys and asks MenuController to show the
 * end panel. Initialize must run before pause or game-over calls, because they use the menu it
 * finds.
 */
using System.Collections;
using UnityEngine;

public class GameSocleController : Base
{
    public AudioClip musicGame;

    public GameObject popupRevive;

    protected MenuController _menu;

    public bool _isEnded = false;
    protected bool _isStarted = false;
    protected bool _isPaused = false;
    protected int _score = 0;
    protected int _coins = 0;
    protected float _gameDuration = 0;
    private bool _isRevived = false;

    //==> MONOBEHAVIOUR
    protected virtual void Update()
    {
        if (!_isPaused && _isStarted && !_isEnded)
        {
            // Time counts only while the game is started, unpaused and not ended, so pauses and
            // the revive popup are left out.
            _gameDuration += Time.deltaTime;
        }
    }

    protected virtual void OnEnable()
    {
        // OnDisable undoes these subscriptions, so a disabled controller stops getting score, coin
        // and ad callbacks.
        EventManager.OnAddScore += AddScore;
        EventManager.OnAddCoin += AddCoin;

        // Both the dismiss and the close callbacks resume the game, so either way of leaving the
        // ad completes the revive.
        ChartboostSDK.Chartboost.didDismissInterstitial += DidCloseInterstitial;
        ChartboostSDK.Chartboost.didCloseInterstitial += DidCloseInterstitial;
        
        SoundManager.Instance.PlayMusic(musicGame);
    }

    protected virtual void OnDisable()
    {
        EventManager.OnAddScore -= AddScore;
        EventManager.OnAddCoin -= AddCoin;

        ChartboostSDK.Chartboost.didDismissInterstitial -= DidCloseInterstitial;
        ChartboostSDK.Chartboost.didCloseInterstitial -= DidCloseInterstitial;
    }

    //==> INITIALIZE
    protected void Initialize()
    {
        GameObject canvasMenu = GameObject.Find("canvas_ui_menu");

        _menu = canvasMenu.GetComponent<MenuController>();
    }

    //==> HIDE
    public virtual void Hide()
    {

    }

    //==> SHOW
    public virtual void Show()
    {

    }

    //==> PAUSE
    public virtual void SetPause()
    {
        _isPaused = true;

        _menu.DisplayPause();
    }

    public virtual void QuitPause()
    {
        _isPaused = false;
    }

    //==> ENDGAME
    public virtual void Replay()
    {
        _isRevived = false;
        _isEnded = false;
        _coins = 0;
    }

    public virtual void Restart()
    {
        
    }

    protected virtual void StartGame()
    {
        _isRevived = false;
        _gameDuration = 0;
        _coins = 0;
        SoundManager.Instance.PlayMusic(musicGame);

        ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.GameOver);

        // The mode id is clamped to a valid index; an id of 0 maps to the first mode, and an id
        // above 3 maps to the last.
        HelperGameAnalytics.NewProgressionEvent(
            GameAnalyticsSDK.GA_Progression.GAProgressionStatus.GAProgressionStatusStart,
            "playGame",
            Constants.gameModes[Mathf.Clamp(PlayerPrefs.GetInt(Constants.playerPrefsCurrentGameModeID) - 1, 0, Constants.gameModes.Length - 1)].modeName,
            string.Empty,
            0);
    }

    public virtual void EndGame(bool win)
    {
        _isStarted = false;
        _isEnded = true;

        // Revive returns true only when it shows the popup, and then the game-over flow waits for
        // the player's choice.
        if(!Revive())
        {
            EndRevive(false);
            // Score and coins are captured as arguments here and saved after a three-second wait.
            StartCoroutine(GameOver(_score, _coins, 3));
        }
    }

    protected IEnumerator GameOver(int score, int coins, float delayTime)
    {
        yield return new WaitForSeconds(delayTime);

        int modeID = PlayerPrefs.GetInt(Constants.playerPrefsCurrentGameModeID);
        PlayerPrefs.SetInt(Constants.playerPrefsKeyLastScore + modeID, score);
        PlayerPrefs.SetInt(Constants.playerPrefsKeyLastCoins + modeID, coins);

        _menu.DisplayEndGame();

        HelperGameAnalytics.NewProgressionEvent(
            GameAnalyticsSDK.GA_Progression.GAProgressionStatus.GAProgressionStatusComplete,
            "endGame",
            Constants.gameModes[Mathf.Clamp(modeID - 1, 0, Constants.gameModes.Length - 1)].modeName,
            _gameDuration.ToString(),
            score);
    }

    //==> REVIVE
    protected bool Revive()
    {
        // Only one revive per run is allowed; Replay and StartGame clear this flag.
        if(_isRevived)
        {
            return false;
        }

        if (ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.GameOver))
        {
            popupRevive.SetActive(true);

        }
        else
        {
            // Requests an ad now so that a later end of game can offer the revive.
            ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.GameOver);

            return false;
        }

        _isRevived = true;

        return true;
    }

    private void ReviveOnEditor(string _buttonPressed)
    {
        // The button text is compared with the localized, upper-cased yes label, so it must match
        // exactly.
        if (_buttonPressed.Equals(Localization.GetText("ui.yes").ToUpper()))
        {
            DidCloseInterstitial(ChartboostSDK.CBLocation.GameOver);
        }
        else
        {
            EndRevive(false);
        }
    }

    public void ReviveAccepted()
    {
        popupRevive.SetActive(false);

        _isEnded = false;
        
        ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.GameOver);
        HelperGameAnalytics.NewDesignEvent("game:revive:confirm");
    }

    public void ReviveCancelled()
    {
        popupRevive.SetActive(false);

        EndRevive(false);
        HelperGameAnalytics.NewDesignEvent("game:revive:cancel");
    }

    protected virtual void EndRevive(bool revive)
    {

    }

    private void DidCloseInterstitial(ChartboostSDK.CBLocation location)
    {
        EndRevive(true);
        _isStarted = true;
        _isEnded = false;
        HelperGameAnalytics.NewDesignEvent("game:revive:complete");
    }

    //==> EVENTS MANAGER
    protected void AddScore(int value)
    {
        _score += value;
    }

    protected void AddCoin(int value)
    {
        _coins += value;
    }
}
