using UnityEngine;
using CricketsUtilities;

/// <summary>
/// Moves its object through the points of path at speed units a second. At the path's end the
/// callback gives the path to follow next.
/// </summary>
public class FollowPath : MonoBehaviour
{
	public Pather.Path path;
	public ContinueOnNewPath pathEndedCallback;
	// Waits until told to start.
	public bool Pause = true;
	public float speed = 1f;
	private int nextPoint = 0;

	void Update()
	{
		if (Pause || path == null || path.points.Count == 0)
			return;

		Vector3 target = path.points[nextPoint];
		transform.position = Unity3DUtils.MoveToPoint(transform.position, target, speed * Time.deltaTime);
		if (transform.position == target)
		{
			nextPoint++;
			if (nextPoint >= path.points.Count)
			{
				nextPoint = 0;
				path = pathEndedCallback();
			}
		}
	}
}
