using System;
using UnityEngine;

public class SystemSpecDebugLog : MonoBehaviour
{
	public static void BuildDataLog(string filename) { throw new NotImplementedException(); }
}
