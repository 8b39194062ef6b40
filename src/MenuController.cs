/*
 * Drives the menu canvas. It shows one panel at a time, swaps the look and click target of the
 * navigation buttons, and hands off to the game, pause and end screens. HideAll resets every panel
 * and button before a section is shown, and each section button is rewired by name so that a
 * second click on it returns home. Animator triggers start the home and options transitions, and
 * the *AnimEnd methods, called when those animations finish, read bool flags so they act once per
 * transition. Language, music, sound and premium status are read from PlayerPrefs when the menu is
 * enabled and started.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class MenuController : Base
{
    /* internal */
    public GameObject navigation;
    public GameObject home;
    public GameObject options;
    public GameObject missions;
    public GameObject shop;
    public Button btOptions;
    public Button btMissions;
    public Button btGifts;
    public Button btShop;
    public Button btGameCenter;
    public Button btRate;
    public GameObject pause;
    public GameObject end;
    public GameObject game;
    /* inspector */
    public AudioClip musicMenu;
    /* private */
    private GameController _gameController;
    private ShopController _shopController;
    private HomeController _homeController;
    private Animator _animator;
    /// <summary>
    /// Set by QuitEndToHome and cleared by HomeEnterAnimEnd, so the game controller's
    /// QuitPauseToHome runs only after a home entry that this class started.
    /// </summary>
    private bool _isAnimHomeEnter = false;
    /// <summary>
    /// Set by DisplayGame and cleared by HomeCloseAnimEnd, so the tutorial check runs once per
    /// close of the home panel.
    /// </summary>
    private bool _isAnimHomeClose = false;
    /// <summary>
    /// True while the options panel is closed and the next OptionsClicked should open it; the two
    /// end-of-animation methods flip it.
    /// </summary>
    private bool _isAnimOptionEnter = true;



    /*********************************************************************
    *                        --> UNITY FUNCTIONS <--                     *
    *********************************************************************/
    void Awake ()
	{
        Application.targetFrameRate = 60;
        _animator = GetComponent<Animator>();
        // Components are cached once here for Start and the click handlers, so each referenced
        // object must carry the named component.
        _gameController = game.GetComponent<GameController>();
        _shopController = shop.GetComponent<ShopController>();
        _homeController = home.GetComponent<HomeController>();
    }

    // Use this for initialization
    void Start ()
	{
        // HideAll followed by HomeClicked leaves only the home panel active, with every navigation
        // button showing its default image and listener.
        HideAll();
        HomeClicked();
        DisplayNavigation(true);
        // The per-session games counter restarts at zero each time this menu starts.
        PlayerPrefs.SetInt("ppKeyGamesPlayedInSession", 0);
        // A missing premium flag is stored as 0, so a new player counts as non-premium and gets a
        // banner and an interstitial requested, but only outside the editor.
        if (!PlayerPrefs.HasKey("ppKeyPlayerIsPremium")) PlayerPrefs.SetInt("ppKeyPlayerIsPremium", 0);
        if (PlayerPrefs.GetInt("ppKeyPlayerIsPremium") == 0 && !Application.isEditor)
        {
            HelperAdMob ham = GameObject.Find("_sdk_admob").GetComponent<HelperAdMob>();
            ham.RequestBanner();
            ham.RequestInterstitial();
        }
	}

    void OnEnable ()
	{
        // On first run the language defaults to the system language if it is in
        // Constants.enableLanguages, otherwise to English, and Localization is resynchronised to
        // it.
        if (!PlayerPrefs.HasKey("ppKeyLanguage"))
        {
            SystemLanguage sl = Application.systemLanguage;
            if (System.Array.IndexOf(Constants.enableLanguages, sl) == -1) sl = SystemLanguage.English;
            PlayerPrefs.SetString("ppKeyLanguage", sl.ToString());
            Localization.Synchronize();
        }
        // A stored 0 mutes and any other value unmutes; GetInt returns 0 for a missing key, so an
        // unset key also mutes.
        int music = PlayerPrefs.GetInt("ppKeyMusic");
        Singleton<SoundManager>.Instance.SetMusicMute (music == 0 ? true : false);
        int sound = PlayerPrefs.GetInt("ppKeySound");
        Singleton<SoundManager>.Instance.SetSoundMute (sound == 0 ? true : false);
        Singleton<SoundManager>.Instance.PlayMusic(musicMenu);
    }


    /*********************************************************************
    *                        --> PUBLIC FUNCTIONS <--                    *
    *********************************************************************/
    public void HomeClicked ()
	{
        HideAll();
        home.SetActive(true);
    }

    public void OptionsClicked ()
	{
        // The click is ignored while the matching open or close animation state is already
        // playing, so a trigger is not queued twice. Opening activates the panel first so its
        // animation can play, then turns the button into a home icon; closing only fires the
        // trigger and leaves deactivation to OptionsCloseAnimEnd.
        if (_isAnimOptionEnter)
        {
            if (_animator.GetCurrentAnimatorStateInfo(0).IsName("panel_option_open")) return;
            options.SetActive(true);
            _animator.SetTrigger("optionOpen");
            ChangeButtonImageTo(btOptions, MenuButton.home);
        }
        else {
            if (_animator.GetCurrentAnimatorStateInfo(0).IsName("panel_option_close")) return;
            _animator.SetTrigger("optionClose");
        }
    }

    public void OptionsEnterAnimEnd ()
	{
        _isAnimOptionEnter = false;
    }
    public void OptionsCloseAnimEnd ()
	{
        // Guarded so that a repeated close event after the panel is already reset does nothing.
        if (!_isAnimOptionEnter)
        {
            _isAnimOptionEnter = true;
            options.SetActive(false);
            ChangeButtonImageTo(btOptions, MenuButton.options);
        }
    }

    public void MissionsClicked ()
	{
        // Sections other than options rewire their button to home mode, so the next click on the
        // same button runs HomeClicked through ChangeButtonListenerTo.
        HideAll();
        missions.SetActive(true);
        ChangeButtonImageTo(btMissions, MenuButton.home);
        ChangeButtonListenerTo(btMissions, MenuButton.home);
    }

    public void GiftsClicked ()
	{
        HideAll();
        // Shows the same shop panel as ShopClicked(2), but it is the gifts button that flips to
        // home.
        _shopController.SetOpenShopId(2);
        shop.SetActive(true);
        ChangeButtonImageTo(btGifts, MenuButton.home);
        ChangeButtonListenerTo(btGifts, MenuButton.home);
    }

    public void ShopClicked (int shopId)
	{
        HideAll();
        _shopController.SetOpenShopId(shopId);
        shop.SetActive(true);
        ChangeButtonImageTo(btShop, MenuButton.home);
        ChangeButtonListenerTo(btShop, MenuButton.home);
    }

    public void ShopClicked ()
	{
        ShopClicked(0);
    }

    public void GameCenterClicked ()
	{
        // These two only hide everything and flip their button to home; no panel is activated.
        HideAll();
        ChangeButtonImageTo(btGameCenter, MenuButton.home);
        ChangeButtonListenerTo(btGameCenter, MenuButton.home);
    }

    public void RateClicked ()
	{
        HideAll();
        ChangeButtonImageTo(btRate, MenuButton.home);
        ChangeButtonListenerTo(btRate, MenuButton.home);
    }

    public void DisplayGame ()
	{
        // Home stays active while its close animation plays, and HomeCloseAnimEnd then asks the
        // game controller whether a tutorial is needed. Navigation is hidden and the home text
        // stops blinking.
        DisplayNavigation(false);
        _isAnimHomeClose = true;
        _animator.SetTrigger("homeClose");
        _homeController.blinkText = false;
        game.SetActive(true);
    }
    public void DisplayPause ()
	{
        pause.SetActive(true);
    }

    // retour du pause > game
    public void QuitPauseToGame ()
	{
        pause.SetActive(false);
        game.SetActive(true);
        // Resuming tells the game controller to leave pause. Replay skips this call because the
        // pause screen already reset the game through ResetGameToReplay before closing.
        _gameController.QuitPause();
    }

    // recommencer une partie
    public void QuitPauseToReplayGame ()
	{
        pause.SetActive(false);
        game.SetActive(true);
    }

    public void HomeCloseAnimEnd ()
	{
        if (_isAnimHomeClose)
        {
            _isAnimHomeClose = false;
            _gameController.TestNeedOfTutorial();
        }
    }
    public void HomeEnterAnimEnd ()
	{
        if (_isAnimHomeEnter)
        {
            _gameController.QuitPauseToHome();
            _isAnimHomeEnter = false;
        }
    }

    // fin de partie
    public void DisplayEndGame ()
	{
        game.SetActive(false);
        end.SetActive(true);
    }

    // retour de la fin de la partie > rejouer
    public void QuitEndToReplayGame ()
	{
        game.SetActive(true);
        ResetGameToReplay();
    }

    // retour de la fin de partie > home
    public void QuitEndToHome ()
	{
        // Home comes back with the fast enter animation, and HomeEnterAnimEnd then lets the game
        // controller finish its return home. The menu music restarts.
        home.SetActive(true);
        _isAnimHomeEnter = true;
        _homeController.blinkText = true;
        _homeController.UpdateText();
        _animator.SetTrigger("homeEnterFast");
        DisplayNavigation(true);
        Singleton<SoundManager>.Instance.PlayMusic(musicMenu);
    }


    /*********************************************************************
    *                        --> PRIVATE FUNCTIONS <--                   *
    *********************************************************************/
    private void HideAll ()
	{
        // Resets the UI to a blank state: all panels off, including game, pause and end, and every
        // navigation button back to its own icon and handler. Callers then activate one panel.
        home.SetActive(false);
        options.SetActive(false);
        missions.SetActive(false);
        shop.SetActive(false);
        pause.SetActive(false);
        end.SetActive(false);
        game.SetActive(false);
        ChangeButtonImageTo(btOptions, MenuButton.options);
        ChangeButtonImageTo(btMissions, MenuButton.missions);
        ChangeButtonImageTo(btGifts, MenuButton.gifts);
        ChangeButtonImageTo(btShop, MenuButton.shop);
        ChangeButtonImageTo(btGameCenter, MenuButton.gameCenter);
        ChangeButtonImageTo(btRate, MenuButton.rate);
        ChangeButtonListenerTo(btOptions, MenuButton.options);
        ChangeButtonListenerTo(btMissions, MenuButton.missions);
        ChangeButtonListenerTo(btGifts, MenuButton.gifts);
        ChangeButtonListenerTo(btShop, MenuButton.shop);
        ChangeButtonListenerTo(btGameCenter, MenuButton.gameCenter);
        ChangeButtonListenerTo(btRate, MenuButton.rate);
    }

    private void DisplayNavigation (bool value)
	{
        navigation.SetActive(value);
    }

    private void ChangeButtonImageTo (Button bt, MenuButton mode)
	{ 
        // The enum name forms the resource path, so MenuButton.home loads
        // ui/images/menu/menu-bt-home. The button's first child must hold the Image that gets
        // changed.
        Sprite s = Resources.Load<Sprite>("ui/images/menu/menu-bt-" + mode);
        Image bti = bt.transform.GetChild(0).GetComponent<Image>();
        bti.sprite = s;
    }
    private void ChangeButtonListenerTo (Button bt, MenuButton mode)
	{
        // Old listeners are removed first, so each button keeps exactly one handler after repeated
        // rewiring.
        bt.onClick.RemoveAllListeners();
        bt.onClick.AddListener(delegate () {
            // The handler is found by name: the mode name with its first letter raised by
            // Utils.FirstLetterToUpper, plus Clicked, so home gives HomeClicked. Renaming a
            // handler or an enum value breaks the link without a compile error.
            base.Invoke(Utils.FirstLetterToUpper(mode.ToString()) + "Clicked", 0.0f);
        });
    }

    public void ResetGameToReplay ()
	{
        // Called by the pause screen to restart the game while its close animation is playing.
        _gameController.Replay();
    }


}
