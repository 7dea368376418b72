using System;
using UnityEngine;

public class AudioSceneController : MonoBehaviour
{
	public static AudioSceneController getController(string name) { throw new NotImplementedException(); }
	public void playClip(string clip) { throw new NotImplementedException(); }
	public void playClip(string clip, float a, float b, float c) { throw new NotImplementedException(); }
	public void playClipExactLength(string clip, float length) { throw new NotImplementedException(); }
	public void stopClip(string clip) { throw new NotImplementedException(); }
	public void UpdateVolume() { throw new NotImplementedException(); }
}
