/*
 * Stand-in for the Everyplay SDK, a video recording and sharing service that can't be had here: it
 * keeps whether it records and prints what a player would see.
 */
using System;

public class Everyplay
{
	static bool recording;

	public static void StartRecording()
	{
		recording = true;
		Console.WriteLine("recording started");
	}
	public static void StopRecording()
	{
		recording = false;
		Console.WriteLine("recording stopped");
	}
	public static bool IsRecording()
	{
		return recording;
	}
	public static void Show()
	{
		Console.WriteLine("everyplay shown");
	}
	public static void ShowSharingModal()
	{
		Console.WriteLine("sharing window shown");
	}
}
