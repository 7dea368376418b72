using UnityEngine;
using CricketsUtilities;

/// <summary>
/// Moves its object through a path's points (local to its parent) at speed units a second, then
/// reports the end once and removes itself.
/// </summary>
public class PokkaFlight : MonoBehaviour
{
	public bool _IgnoreRotation;
	public float speed = .5f;
	public FlightCompleteCallbackHandler flightComplete;

	private Pather.Path path;
	private int nextPoint;

	/// <summary>
	/// Starts at the path's first point.
	/// </summary>
	public void SetPath(Pather.Path path)
	{
		this.path = path;
		nextPoint = 0;
		if (path.points.Count > 0)
		{
			transform.localPosition = path.points[0];
		}
	}

	void Update()
	{
		// The flight waits while the game is paused, as the city's regions do.
		if (path == null || TOEMonoBehavior.isGamePaused)
		{
			return;
		}

		if (nextPoint < path.points.Count)
		{
			Vector3 target = path.points[nextPoint];
			Vector3 cur = transform.localPosition;
			transform.localPosition = Unity3DUtils.MoveToPoint(cur, target, speed * Time.deltaTime);
			if (transform.localPosition == target)
			{
				nextPoint++;
				return;
			}
			if (!_IgnoreRotation)
			{
				transform.LookAt(transform.position + (target - cur));
			}
			return;
		}

		path = null;
		if (flightComplete != null)
		{
			flightComplete();
		}
		Destroy(this);
	}
}
