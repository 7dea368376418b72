// Stands in for NGUI's NGUITools (NGUI 2.x): AddChild only.
using UnityEngine;

public static class NGUITools
{
	/// <summary>Instantiates prefab under parent at local position zero, no rotation, scale one.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
		}
		return go;
	}
}
