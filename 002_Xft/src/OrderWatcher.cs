using System;
using UnityEngine;

public static class OrderWatcher
{
	public static void ClearWatchList() { throw new NotImplementedException(); }
}
