using UnityEngine;

/// <summary>
/// Keeps its object at the leash's position plus offset, after everything has moved.
/// </summary>
public class ThoughtLeash : MonoBehaviour
{
	public Vector3 offset;
	public Transform leash;

	void LateUpdate()
	{
		if (leash != null)
		{
			transform.position = leash.position + offset;
		}
	}
}
