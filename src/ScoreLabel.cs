/*
 * A score popup that starts at zero scale. Each UpdateValue shows the number and tweens the label
 * to full size in 0.2 s. Hiding collapses it back to zero scale, so the next update grows again.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class ScoreLabel : Node
{
  private Text text;
  private Image image;

  protected override void Awake()
  {
    base.Awake();

    text = GetComponentInChildren<Text>();
    image = GetComponent<Image>();

    gameObject.LocaleScale(Vector3.zero);
  }

  public void UpdateValue(int val)
  {
    SetVisible(true);
    text.text = val.ToString();
    transform.DOScale(new Vector3(1, 1, 1), 0.2f);
  }

  public override void SetVisible(bool visible)
  {
    image.enabled = visible;
    text.enabled = visible;

    if (!visible)
    {
      gameObject.LocaleScale(Vector3.zero);
    }
  }
}
