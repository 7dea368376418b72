using System;
using UnityEngine;

public class CityManager : MonoBehaviour
{
	public void openAllLots() { throw new NotImplementedException(); }
}
