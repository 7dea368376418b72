using System;
using UnityEngine;

public class CooldownController : MonoBehaviour
{
	public bool Locked;
	public string GetTooltip() { throw new NotImplementedException(); }
}
