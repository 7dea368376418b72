using System;
using UnityEngine;

public class CitizenController : MonoBehaviour
{
	public void SetupCultureInfo() { throw new NotImplementedException(); }
	public Camera getTheCamera() { throw new NotImplementedException(); }
	public void PerformAction(string action) { throw new NotImplementedException(); }
}
