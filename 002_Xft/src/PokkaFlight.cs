using System;
using UnityEngine;

public class PokkaFlight : MonoBehaviour
{
	public bool _IgnoreRotation;
	public void SetPath(Pather.Path path) { throw new NotImplementedException(); }
}
