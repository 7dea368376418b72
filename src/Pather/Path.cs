using System.Collections.Generic;
using UnityEngine;

namespace Pather
{
	/// <summary>
	/// A path through the scene: its points in the order they are travelled.
	/// </summary>
	[System.Serializable]
	public class Path
	{
		public List<Vector3> points = new List<Vector3>();
	}
}
