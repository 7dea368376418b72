using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Writes the machine's system information beside a debug screenshot.
/// </summary>
public class SystemSpecDebugLog : MonoBehaviour
{
	public static void BuildDataLog(string filename)
	{
		using (StreamWriter w = new StreamWriter(filename))
		{
			w.WriteLine("Game Version: " + string.Join(".", GlobalManager.GAME_VERSION));
			w.WriteLine("Date: " + DateTime.Now.ToString("u"));
			w.WriteLine("Scene: " + Application.loadedLevelName);
			w.WriteLine("Operating System: " + Environment.OSVersion);
			w.WriteLine("Runtime: " + Environment.Version + (Environment.Is64BitProcess ? " 64-bit" : " 32-bit"));
			w.WriteLine("Processor Count: " + Environment.ProcessorCount);
			w.WriteLine("Memory (MB): " + GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
			w.WriteLine("Screen: " + Screen.width + "x" + Screen.height + (Screen.fullScreen ? " full screen" : " windowed"));
			w.WriteLine("Quality Levels: " + string.Join(", ", QualitySettings.names));
		}
		Debug.Log("System log saved to " + filename);
	}
}
