/*
 * Bobs the object along its own y axis with a sine wave, each instance at a random speed.
 */
using UnityEngine;

public class BestiaryMobFloatController : MonoBehaviour
{
  private Transform trans;
  private float tAngle;
  private float angleSpeed = Random.Range(2.5f, 4f);

  private void Update()
  {
    if (!this.enabled)
      return;
    if (this.trans == null)
      this.trans = this.transform;
    this.tAngle += Time.deltaTime * this.angleSpeed;
    // Moves by the sine value every frame, so the offset builds up as a running sum rather than
    // following the sine directly.
    this.trans.Translate(new Vector3(0.0f, Mathf.Sin(this.tAngle) * 3E-05f, 0.0f), Space.Self);
  }
}
