/*
 * Holds one process-wide flag, SliderOut, in a static field.
 */
using System;
using UnityEngine;

public static class NavMenuManager
{
	public static bool SliderOut;
}
