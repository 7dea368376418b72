using System;
using UnityEngine;

public class FadeBetweenScenes : MonoBehaviour
{
	public void FadeTo(string level) { throw new NotImplementedException(); }
}
