/*
 * Shows or hides a bonus display by toggling its Image and child Text together.
 */
using UnityEngine;
using UnityEngine.UI;


public class ScoreBonus: Node
{
  Image image;
  Text text;

  protected override void Awake()
  {
    image = GetComponent<Image>();
    text = GetComponentInChildren<Text>();
  }

  public override void SetVisible(bool visible)
  {
    image.enabled = visible;
    text.enabled = visible;
  }
}
