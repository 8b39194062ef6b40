/*
 * Builds the horizontal game mode picker. Awake sets the stored mode id to 1 when it is missing,
 * creates one prefab child per entry in Constants.gameModes, each offset by one reference screen
 * width, and hands them to the parent ScrollRectSnap scrolled to the stored mode. The arrow
 * buttons move one step, clamped to the first and last mode, and save the new index plus one as
 * the current mode id. Labels refresh from Localization on enable and whenever the language
 * changes.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class HomeGameModeController : MonoBehaviour
{
    public GameObject prefab;
    public GameObject pagination;

    private ScrollRectSnap _scrollSnap;
    /// <summary>
    /// Fixed from the table length when the component is created; the arrays and the arrow bounds
    /// below use it.
    /// </summary>
    private int _numModes = Constants.gameModes.Length;
    private GameObject[] _components;
    private GameModeController[] _gameModeControllers;
    private int _currentComponentId = 0;

    private void UpdateText()
    {
        for(int i = 0; i < _numModes; i++)
        {
            _gameModeControllers[i].InitWithName(Localization.GetText("ui.homeGameMode" + Constants.gameModes[i].modeID));
        }
    }

    /// <summary>
    /// Relies on Awake having filled the controller array; Unity runs Awake before the first
    /// OnEnable.
    /// </summary>
    private void OnEnable()
    {
        UpdateText();

        GameEventManager.OnChangeLanguage += OnChangeLanguage;
    }

    private void OnDisable()
    {
        GameEventManager.OnChangeLanguage -= OnChangeLanguage;
    }

    private void OnChangeLanguage()
    {
        UpdateText();
    }

    private void Awake()
    {
        if(!PlayerPrefs.HasKey(Constants.playerPrefsCurrentGameModeID))
        {
            PlayerPrefs.SetInt(Constants.playerPrefsCurrentGameModeID, 1);
        }

        // Instantiate and initialize components
        int index = 0;
        _components = new GameObject[_numModes];
        _gameModeControllers = new GameModeController[_numModes];

        foreach (var mode in Constants.gameModes)
        {
            GameObject component = Instantiate(prefab) as GameObject;
            component.transform.SetParent(transform);

            GameModeController componentController = component.GetComponent<GameModeController>();
            componentController.InitWithName(Localization.GetText("ui.homeGameMode" + mode.modeID));
            RectTransform rectTransform = component.GetComponent<RectTransform>();
            // Giving both offsets the same value moves the child without resizing it; for example,
            // the third mode (index 2) shifts by 2 × Constants.width.
            rectTransform.offsetMax = new Vector2(index * Constants.width, 0);
            rectTransform.offsetMin = new Vector2(index * Constants.width, 0);
            rectTransform.localScale = Vector3.one;

            _components.SetValue(component, index);
            _gameModeControllers[index] = _components[index].GetComponent<GameModeController>();
            index++;
        }

        int currentGameModeID = PlayerPrefs.GetInt(Constants.playerPrefsCurrentGameModeID);

        // Send components to snap
        _scrollSnap = gameObject.GetComponentInParent<ScrollRectSnap>();
        _scrollSnap.InitWithComponents(_components);
        // Stored ids start at 1, while component indexes start at 0.
        _scrollSnap.GoToComponentId(currentGameModeID - 1);
    }

    public void PreviousArrowClicked()
    {
        _currentComponentId = _scrollSnap.GetCurrentComponentId();
        // At index 0 the previous arrow stays on 0 and stores mode 1.
        if (--_currentComponentId < 0)
            _currentComponentId = 0;
        _scrollSnap.MoveToComponentId(_currentComponentId);
        PlayerPrefs.SetInt(Constants.playerPrefsCurrentGameModeID, _currentComponentId + 1);
    }

    public void NextArrowClicked()
    {
        _currentComponentId = _scrollSnap.GetCurrentComponentId();
        // With three modes, the next arrow at index 2 stays on 2 and stores mode 3.
        if (++_currentComponentId >= _numModes)
            _currentComponentId = _numModes - 1;
        _scrollSnap.MoveToComponentId(_currentComponentId);
        PlayerPrefs.SetInt(Constants.playerPrefsCurrentGameModeID, _currentComponentId  + 1);
    }
}
