using UnityEngine;

/// <summary>
/// A label that rises velY units a second, grows by autoScale each frame and fades out from
/// fadeBase at one alpha a second, then destroys itself.
/// </summary>
public class FloatingDamageLabelController : TOEMonoBehavior
{
	public float autoScale = 1f;
	public float velY = 0f;
	public float fadeBase = 1f;
	private float age;

	void Update()
	{
		if(isGamePaused)
		{
			return;
		}
		age += Time.deltaTime;
		transform.position = transform.position + new Vector3(0, velY * Time.deltaTime, 0);
		transform.localScale = transform.localScale * autoScale;
		float alpha = fadeBase - age;
		GetComponent<UILabel>().alpha = alpha;
		if(alpha <= 0)
		{
			Destroy(gameObject);
		}
	}
}
