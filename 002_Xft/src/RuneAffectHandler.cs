using System;
using UnityEngine;

public class RuneAffectHandler : MonoBehaviour
{
	public void setCorrupt(bool b) { throw new NotImplementedException(); }
}
