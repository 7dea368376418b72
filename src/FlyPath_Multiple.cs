using UnityEngine;

/// <summary>
/// The walking paths of a region; a walker is given one of them.
/// </summary>
public class FlyPath_Multiple : MonoBehaviour
{
	public FlyPathEntry[] paths;
}
