using System;
using UnityEngine;

public class FollowPath : MonoBehaviour
{
	public Pather.Path path;
	public ContinueOnNewPath pathEndedCallback;
	public bool Pause;
}
