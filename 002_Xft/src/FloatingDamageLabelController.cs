using System;
using UnityEngine;

public class FloatingDamageLabelController : MonoBehaviour
{
	public float autoScale;
	public float velY;
	public float fadeBase;
}
