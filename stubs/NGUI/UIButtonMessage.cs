// Stands in for NGUI's UIButtonMessage (NGUI 2.x): on a click, sends functionName, with the clicked
// object, to target (or to its own object when no target is set), and to its children with includeChildren.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;
	public bool includeChildren;

	void OnClick()
	{
		if (!enabled || string.IsNullOrEmpty(functionName)) return;
		GameObject receiver = target != null ? target : gameObject;
		if (includeChildren) receiver.BroadcastMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		else receiver.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
