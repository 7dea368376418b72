using UnityEngine;

/// <summary>
/// Marks the plane that dims a camera behind a modal; the plane goes when no modal is open.
/// </summary>
public class ModalPlane : MonoBehaviour
{
	void Update()
	{
		if (!TOEMonoBehavior.IS_MODAL_ON)
		{
			Destroy(gameObject);
		}
	}
}
