/*
 * Writes a plain-text report that overwrites the given path: one 'Label: value' line each for
 * version, time, scene, hardware, screen and quality, then logs the path.
 */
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
		// The using block closes and flushes the file before the path is logged, and closes it
		// even if a line throws.
		using (StreamWriter w = new StreamWriter(filename))
		{
			w.WriteLine("Game Version: " + string.Join(".", GlobalManager.GAME_VERSION));
			w.WriteLine("Date: " + DateTime.Now.ToString("u"));
			w.WriteLine("Scene: " + Application.loadedLevelName);
			w.WriteLine("Operating System: " + SystemInfo.operatingSystem);
			w.WriteLine("Device: " + SystemInfo.deviceName + " (" + SystemInfo.deviceModel + ")");
			w.WriteLine("Processor: " + SystemInfo.processorType + " x" + SystemInfo.processorCount);
			w.WriteLine("Memory (MB): " + SystemInfo.systemMemorySize);
			w.WriteLine("Graphics: " + SystemInfo.graphicsDeviceName + ", " + SystemInfo.graphicsDeviceVendor + ", " + SystemInfo.graphicsDeviceVersion);
			w.WriteLine("Graphics Memory (MB): " + SystemInfo.graphicsMemorySize + ", Shader Level: " + SystemInfo.graphicsShaderLevel);
			w.WriteLine("Screen: " + Screen.width + "x" + Screen.height + (Screen.fullScreen ? " full screen" : " windowed"));
			// Indexing names by GetQualityLevel prints the level's name, not its number.
			w.WriteLine("Quality: " + QualitySettings.names[QualitySettings.GetQualityLevel()]);
		}
		Debug.Log("System log saved to " + filename);
	}
}
