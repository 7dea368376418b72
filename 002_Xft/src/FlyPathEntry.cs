using System;
using UnityEngine;

public class FlyPathEntry
{
	public Pather.Path path;
}
