using System;
using UnityEngine;

public class ThoughtBubble : MonoBehaviour
{
	public enum DisplayState { MODAL_OPEN }
	public DisplayState displayState;
	public float timer;
	public Citizen ctzn;
	public void SetStartScale() { throw new NotImplementedException(); }
	public void ShowBubble() { throw new NotImplementedException(); }
	public Vector3 getNamePlateOffset() { throw new NotImplementedException(); }
}
