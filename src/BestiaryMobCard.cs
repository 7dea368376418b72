/*
 * Holds one bestiary card's mob, visibility, model, and scale and position endpoints.
 * percBetweenScale always stays between 0 and 1 through its setter.
 */
using UnityEngine;

public class BestiaryMobCard
{
  public Vector3 minScale = new Vector3(0.1f, 0.1f, 0.1f);
  public Vector3 maxScale = Vector3.one;
  public MobInfo mobInfo;
  public bool hasScroll;
  public GameObject model;
  public bool isVisible;
  private float _percBetweenScale;
  public Vector3 initLocalPos;
  public Vector3 endLocalPos;
  public Vector3 initLocalRot;
  public Vector3 endLocalRot;
  public Transform pageRoot;

  public BestiaryMobCard()
  {
    this.mobInfo = null;
    this.hasScroll = false;
    this.isVisible = false;
    this.model = null;
    this.percBetweenScale = 1f;
  }

  public BestiaryMobCard(MobInfo info)
  {
    this.mobInfo = info;
    this.hasScroll = false;
    this.isVisible = false;
    this.model = null;
    this.percBetweenScale = 1f;
  }

  public float percBetweenScale
  {
    get
    {
      return this._percBetweenScale;
    }
    set
    {
      // Clamp01 keeps the blend factor in range: 1.4 is stored as 1 and -0.2 as 0.
      this._percBetweenScale = Mathf.Clamp01(value);
    }
  }
}
