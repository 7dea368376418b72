using System;
using UnityEngine;

public class ThoughtLeash : MonoBehaviour
{
	public Vector3 offset;
	public Transform leash;
}
