/*
 * Runs the options panel: music, sound and language toggles stored in PlayerPrefs, a localized
 * title and version line, and a swipeable tutorial with one page per sprite in the tutorial
 * folder. The toggles store 1 for on and 0 for off, mute the SoundManager to match, and swap the
 * button sprite to an on, off or language-named variant. Changing language resynchronises
 * Localization, raises the language event, and rewrites both these texts and the home panel's. The
 * tutorial pager reports reaching its last page once, and that is logged as an analytics event.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class OptionsController : MonoBehaviour
{
    /* inspector */
    public GameObject tutoComponentPrefab;
    public GameObject tutoPanel;
    public GameObject tutoPanelContent;
    public GameObject homePanel;
    public Text title;
    public Button btMusic;
    public Button btSound;
    public Button btLang;
    public Button btRestore;
    public Text version;
    /* private */
    private ArrayList _tutoDescriptions;
    private ScrollRectSnap scrollSnap = null;
    private HomeController _homeController;



    /*********************************************************************
    *                        --> UNITY FUNCTIONS <--                     *
    *********************************************************************/
    void Start ()
	{
        _homeController = homePanel.GetComponent<HomeController>();
        // scrollSnap is assigned in OnEnable, which Unity runs before Start, so it is already set
        // here.
        scrollSnap.pagination.onLastPage += OnTutorialLearned;
        // CreateTuto must run before UpdateTexts, because UpdateTexts fills the description texts
        // that CreateTuto collects.
        CreateTuto();
        UpdateTexts();
    }

    void OnEnable ()
	{
        // Music and sound default to on for a new player.
        if (!PlayerPrefs.HasKey("ppKeyMusic")) PlayerPrefs.SetInt("ppKeyMusic", 1);
        if (!PlayerPrefs.HasKey("ppKeySound")) PlayerPrefs.SetInt("ppKeySound", 1);
        int music = PlayerPrefs.GetInt("ppKeyMusic");
        Singleton<SoundManager>.Instance.SetMusicMute (music == 0 ? true : false);
        UpdateButton(btMusic, music == 0 ? "off" : "on");
        int sound = PlayerPrefs.GetInt("ppKeySound");
        Singleton<SoundManager>.Instance.SetSoundMute (sound == 0 ? true : false);
        UpdateButton(btSound, sound == 0 ? "off" : "on");
        UpdateButton(btLang, PlayerPrefs.GetString("ppKeyLanguage").ToLower());
        scrollSnap = tutoPanel.GetComponent<ScrollRectSnap>();
        // Each opening starts the tutorial at its first page.
        scrollSnap.GoToComponentId(0);
    }


    /*********************************************************************
    *                        --> PUBLIC FUNCTIONS <--                    *
    *********************************************************************/
    public void MusicClicked ()
	{
        // Flips 1 to 0 and any other value to 1, then saves it, mutes to match and updates the
        // sprite.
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
        // Finds the stored language and moves to the next one, wrapping at the end: with English
        // and French enabled, French becomes English. A stored language outside the list stays
        // unchanged, but the texts still refresh.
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
        GameEventManager.ChangeLanguage();
        UpdateTexts();
        _homeController.UpdateText();
    }

    public void RestoreClicked ()
	{
        Debug.Log("Restore");
    }

    /*********************************************************************
    *                        --> PRIVATE FUNCTIONS <--                   *
    *********************************************************************/
    void OnTutorialLearned(int page)
    {
        HelperGameAnalytics.NewDesignEvent("options:tutoComplete");
    }


    private void UpdateButton (Button bt, string state)
	{
        Image bti = bt.GetComponent<Image>();
        string path = "ui/images/options/" + bti.sprite.name;
        // Keeps the sprite name up to and including its last hyphen and appends the state, so a
        // sprite name-on with state off loads ui/images/options/name-off. The language button uses
        // the lower-case language name as its state.
        path = path.Substring(0, path.LastIndexOf("-") + 1) + state;
        Sprite s = Resources.Load<Sprite>(path);
        bti.sprite = s;
    }


    private void CreateTuto ()
	{
        _tutoDescriptions = new ArrayList();
        Sprite[] tutoImgs = Resources.LoadAll<Sprite>("ui/images/tuto/");
        int pos = 0;
        GameObject[] datas = new GameObject[tutoImgs.Length];
        foreach (Sprite img in tutoImgs)
        {
            GameObject newComp = Instantiate(tutoComponentPrefab) as GameObject;
            newComp.transform.SetParent(tutoPanelContent.transform);
            RectTransform r = newComp.GetComponent<RectTransform>();
                // Pages sit 850 units apart horizontally, so the third page is at 1700.
                r.offsetMax = new Vector2(pos * 850, 0f);
            r.offsetMin = new Vector2(pos * 850, 0f);
            // SetParent keeps world scale by default, so the local scale is reset to 1.
            r.localScale = new Vector3(1f, 1f, 1f);
            Image i = newComp.GetComponentInChildren<Image>();
            i.sprite = img;
            Text d = newComp.GetComponentInChildren<Text>();
            _tutoDescriptions.Add(d);
            datas.SetValue(newComp, pos);
            pos++;
        }
        ScrollRectSnap snap = tutoPanel.GetComponent<ScrollRectSnap>();
        snap.InitWithComponents(datas);
    }

    private void UpdateTexts ()
	{
        title.text = Localization.GetText("ui.titleOptions").ToUpper();
        btMusic.GetComponentInChildren<Text>().text = Localization.GetText("ui.music").ToUpper();
        btSound.GetComponentInChildren<Text>().text = Localization.GetText("ui.sounds").ToUpper();
        btLang.GetComponentInChildren<Text>().text = Localization.GetText("ui.language").ToUpper();
        // Description keys are 1-based in page order, so page 0 uses ui.tutoDescription1.
        for (int i = 0; i < _tutoDescriptions.Count; i++) (_tutoDescriptions[i] as Text).text = Localization.GetText("ui.tutoDescription" + (i + 1)).ToUpper();
        version.text = Localization.GetText("ui.version").ToUpper() + " : " + Application.version;
    }


}
