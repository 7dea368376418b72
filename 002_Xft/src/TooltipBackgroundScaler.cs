using System;
using UnityEngine;

public class TooltipBackgroundScaler : MonoBehaviour
{
	public void ResetBackgroundScale() { throw new NotImplementedException(); }
}
