// Stands in for NGUI's UIPopupList (NGUI 2.x, with this game's ignoreBGPadding): holds the items and
// the chosen one; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();
	public bool ignoreBGPadding;

	public string selection { get; set; }
}
