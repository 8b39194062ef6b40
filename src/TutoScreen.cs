/*
 * Displays a localized tutorial panel. Label texts are filled from Localization on Awake, on every
 * enable and on each language-change event while enabled. SetGameMode stores the mode and chooses
 * which images and labels are visible. PlayTapped passes the stored mode to the onEndTuto callback
 * and deactivates the panel, which also unsubscribes it from language changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutoScreen : Node
{
  /// <summary>
  /// Receives the mode last passed to SetGameMode.
  /// </summary>
  public delegate void OnEndTuto(int mode);

  // les images du tuto
  public GameObject labelTutoMessage;
  public GameObject labelTutoTitle;
  public GameObject labelTuto1;
  public GameObject labelTuto2;
  public GameObject labelTuto3;

  public GameObject spriteTuto1;
  public GameObject spriteTuto2;
  public GameObject spriteTuto3;

  public OnEndTuto onEndTuto;

  private Image _spriteTuto1;
  private Image _spriteTuto2;
  private Image _spriteTuto3;
  private Text _labelTutoMessage;
  private Text _labelTutoTitle;
  private Text _labelTuto1;
  private Text _labelTuto2;
  private Text _labelTuto3;
  int _gameMode;

  /// <summary>
  /// The handler is removed while the panel is disabled, so texts are refreshed here to catch any
  /// language change missed in that time.
  /// </summary>
  void OnEnable()
  {
    GameEventManager.OnChangeLanguage += OnChangeLanguage;
    UpdateText();
  }

  void OnDisable()
  {
    GameEventManager.OnChangeLanguage -= OnChangeLanguage;
  }

  void OnChangeLanguage()
  {
    UpdateText();
  }

  protected override void Awake()
  {
    base.Awake();

    _labelTutoMessage = labelTutoMessage.GetComponent<Text>();
    _labelTutoTitle = labelTutoTitle.GetComponent<Text>();
    _labelTuto1 = labelTuto1.GetComponent<Text>();
    _labelTuto2 = labelTuto2.GetComponent<Text>();
    _labelTuto3 = labelTuto3.GetComponent<Text>();

    _spriteTuto1 = spriteTuto1.GetComponent<Image>();
    _spriteTuto2 = spriteTuto2.GetComponent<Image>();
    _spriteTuto3 = spriteTuto3.GetComponent<Image>();

    UpdateText();
  }

  void UpdateText()
  {
    _labelTuto1.text = Localization.GetText("ui.tutoDescription1");
    _labelTuto2.text = Localization.GetText("ui.tutoDescription2");
    _labelTuto3.text = Localization.GetText("ui.tutoDescription3");
    _labelTutoMessage.text = Localization.GetText("ui.tapToPlay");
    _labelTutoTitle.text = Localization.GetText("ui.tutoTitle");
  }

  /// <summary>
  /// Mode 0 shows the three images and labels 2 and 3, but hides label 1, the message and the
  /// title. Modes 1 and 2 both show only the message and title. Any other value stores the mode and
  /// leaves visibility unchanged.
  /// </summary>
  public void SetGameMode(int gameMode)
  {
    _gameMode = gameMode;
    // i get the tuto corresponding to the current gameMode play
    switch (gameMode)
    {
      case 0:
        _spriteTuto1.enabled = true;
        _spriteTuto2.enabled = true;
        _labelTuto2.enabled = true;
        _spriteTuto3.enabled = true;
        _labelTuto3.enabled = true;
        _labelTuto1.enabled = false;
        _labelTutoMessage.enabled = false;
        _labelTutoTitle.enabled = false;
        break;
      
      case 1:
        _labelTutoMessage.enabled = true;
        _labelTutoTitle.enabled = true;
        _spriteTuto1.enabled = false;
        _labelTuto1.enabled = false;
        _spriteTuto2.enabled = false;
        _labelTuto2.enabled = false;
        _spriteTuto3.enabled = false;
        _labelTuto3.enabled = false;
        break;
      
      case 2:
        _labelTutoMessage.enabled = true;
        _labelTutoTitle.enabled = true;
        _spriteTuto1.enabled = false;
        _labelTuto1.enabled = false;
        _spriteTuto2.enabled = false;
        _labelTuto2.enabled = false;
        _spriteTuto3.enabled = false;
        _labelTuto3.enabled = false;
        break;

    }
  }

  public void PlayTapped()
  {
    // The callback is optional; the panel is deactivated either way.
    if (onEndTuto != null)
      onEndTuto (_gameMode);
    gameObject.SetActive (false);
  }

}
