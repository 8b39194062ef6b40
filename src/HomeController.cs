/*
 * Runs the home screen. When enabled, it gives every game mode zero-valued score, coin and
 * games-played entries in PlayerPrefs where none exist. It then shows the tap-to-play prompt with
 * the current mode's best score and games played. Each frame the prompt's alpha pulses while
 * blinkText is set, and tapping the prompt asks the parent MenuController to start the game.
 */
using UnityEngine;
using UnityEngine.UI;

public class HomeController : MonoBehaviour
{
    public Text bestScore;
    public Text gamesPlayed;
    public Text tapToPlay;

    public bool blinkText = true;
    private MenuController _menu;

    private float _time;

  

    private void Start()
    {
        _menu = GetComponentInParent<MenuController>();
    }

    private void OnEnable()
    {
        // Initialize
        foreach (var mode in Constants.gameModes)
        {
            // Keys are seeded only when missing, so stored results are kept.
            if (!PlayerPrefs.HasKey(Constants.playerPrefsKeyBestScore + mode.modeID))
            {
                PlayerPrefs.SetInt(Constants.playerPrefsKeyBestScore + mode.modeID, 0);

            }

            if (!PlayerPrefs.HasKey(Constants.playerPrefsKeyLastScore + mode.modeID))
            {
                PlayerPrefs.SetInt(Constants.playerPrefsKeyLastScore + mode.modeID, 0);
            }

            if (!PlayerPrefs.HasKey(Constants.playerPrefsKeyLastCoins + mode.modeID))
            {
                PlayerPrefs.SetInt(Constants.playerPrefsKeyLastCoins + mode.modeID, 0);
            }

            if (!PlayerPrefs.HasKey(Constants.playerPrefsKeyGamesPlayed + mode.modeID))
            {
                PlayerPrefs.SetInt(Constants.playerPrefsKeyGamesPlayed + mode.modeID, 0);
            }
        }

        UpdateText();
    }

    public void UpdateText()
    {
        // Text
        int modeID = PlayerPrefs.GetInt(Constants.playerPrefsCurrentGameModeID);
        tapToPlay.text = Localization.GetText("ui.tapToPlay").ToUpper();
        bestScore.text = Localization.GetText("ui.bestScore") + " : " + PlayerPrefs.GetInt(Constants.playerPrefsKeyBestScore + modeID);
        gamesPlayed.text = Localization.GetText("ui.gamesPlayed") + " : " + PlayerPrefs.GetInt(Constants.playerPrefsKeyGamesPlayed + modeID);
    }

    //==> MONOBEHAVIOUR
    private void Update()
    {
        BlinkText();
    }

    //==> BLINK TEXT
    private void BlinkText()
    {
        if (!blinkText) return;

        _time += 0.015f;
        // _time grows by 0.015 each frame, so the pulse rate follows the frame rate. Alpha =
        // (sin(6t)+1)/2 stays between 0 and 1; for example, t = 0 gives 0.5.
        if (_time % 1.0f == 0)
            _time = 0;

        if (tapToPlay.enabled)
        {
            float alpha = (Mathf.Sin(_time * 6) + 1) / 2;
            Color myColour = new Color(tapToPlay.color.r, tapToPlay.color.g, tapToPlay.color.b, alpha);
            tapToPlay.color = myColour;
        }
    }


    public void TapToPlayClicked()
    {
        _menu.DisplayGame();
    }
}
