using System;
using UnityEngine;

public class PolicyManager
{
	public string lockedCulture;
	public int unansweredPolicyCount() { throw new NotImplementedException(); }
	public float getTownhallCostBonus() { throw new NotImplementedException(); }
}
