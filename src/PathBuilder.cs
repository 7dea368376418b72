/*
 * A component that only exposes an array of Pather.Path values.
 */
using System;
using UnityEngine;

public class PathBuilder : MonoBehaviour
{
	public Pather.Path[] paths;
}
