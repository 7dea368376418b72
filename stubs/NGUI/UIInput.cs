// Stands in for NGUI's UIInput (NGUI 2.x): an input field holding the text typed into it (empty at
// first); nothing is drawn and no keys are read (the host types into it).
using UnityEngine;

public class UIInput : MonoBehaviour
{
	string mText = "";

	public string text { get { return mText; } set { mText = value; } }
}
