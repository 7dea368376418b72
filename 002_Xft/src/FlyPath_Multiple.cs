using System;
using UnityEngine;

public class FlyPath_Multiple : MonoBehaviour
{
	public FlyPathEntry[] paths;
}
