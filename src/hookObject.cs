/*
 * A component that only carries a hookName string.
 */
using System;
using UnityEngine;

public class hookObject : MonoBehaviour
{
	public string hookName;
}
