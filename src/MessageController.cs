/*
 * Shows a timed message overlay. Awake finds the panel, text, star and background objects by name,
 * hides them, and records the first instance as the one Instance returns. Show makes the text
 * visible, sets its content and colour, and optionally shows the stars, then sets the canvas
 * animator's trigger. OnMessageEnd hides everything and broadcasts the shown text through
 * GameEventManager.
 */
using UnityEngine;

public class MessageController : Base
{

  private GameObject panel;
  private GameObject texte;
  private GameObject imageStarLeft;
  private GameObject image;
  private GameObject imageStarRight;
  private Animator animator;

  private static MessageController mInstance = null;

  public MessageController()
  {
  }
  public static MessageController Instance()
  {
    // Null until an instance has run Awake.
    return mInstance;
  }

  void Awake()
  {
    // Search info
    panel = GameObject.Find("AnimationPanel");
    texte = panel.transform.Find("Text").gameObject;
    imageStarLeft = texte.transform.Find("AnimationStartLeft").gameObject;
    imageStarRight = texte.transform.Find("AnimationStartRight").gameObject;
    image = GameObject.Find("AnimationBack");
    DisableComponent();

    animator = GameObject.Find("canvas_game").GetComponent<Animator>();

    // Keeps the first instance that woke; later ones do not replace it.
    if (!mInstance)
    {
      mInstance = this;
    }
  }

  public void Show(string text, float time, Color color, bool needStar)
  {
    EnableComponent();

    texte.Text(text);
    texte.TextColor(color);

    // The value is an animator speed, not seconds: 2 plays the message twice as fast.
    animator.speed = time;

    if (needStar)
      EnableStar();

    animator.SetTrigger("showMessage");
  }

  private void DisableStar()
  {
    imageStarLeft.SetActive(false);
    imageStarRight.SetActive(false);
  }

  private void EnableStar()
  {
    imageStarLeft.SetActive(true);
    imageStarRight.SetActive(true);
  }

  public void OnMessageEnd()
  {
    DisableComponent();
    GameEventManager.SendMessageEnd(texte.Text());
  }

  private void DisableComponent()
  {
    texte.SetActive(false);
    image.SetActive(false);

    DisableStar();
  }

  private void EnableComponent()
  {
    texte.SetActive(true);
    image.SetActive(true);

    // Stars are hidden on every show, and Show turns them back on only when needStar is true.
    DisableStar();
  }

  // Use this for initialization
  void Start()
  {

  }

  // Update is called once per frame
  void Update()
  {

  }
}
