using System;
using UnityEngine;

public class DraggableObject : MonoBehaviour
{
	public void LockEquipped(bool b) { throw new NotImplementedException(); }
}
