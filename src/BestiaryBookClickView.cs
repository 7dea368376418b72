/*
 * Holds a mob card and the scene controller handed in through Setup; the mouse-down handler does
 * nothing with them.
 */
using UnityEngine;

public class BestiaryBookClickView : MonoBehaviour
{
  private BestiaryMobCard mobCard;
  private BestiarySceneController controller;

  private void OnMouseDown()
  {
  }

  public void Setup(BestiaryMobCard card, BestiarySceneController ctrl)
  {
    this.mobCard = card;
    this.controller = ctrl;
  }
}
