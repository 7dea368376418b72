using System;
using UnityEngine;

public static class DataRecovery
{
	public static void PerformDataRecovery() { throw new NotImplementedException(); }
}
