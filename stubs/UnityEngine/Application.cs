// Stand-in for the Unity engine's Application, Debug, Screen, Input and Event: the platform and network
// state (LinuxPlayer and reachable unless a caller sets them), console logging, and OpenURL and Quit,
// which are printed and remembered so that a run shows them.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor, WebGLPlayer }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string persistentDataPath { get; set; } =
			Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity3d", "Ixdalor");

		public static List<string> openedURLs { get; } = new List<string>();
		public static bool isQuitRequested { get; set; }

		public static void OpenURL(string url)
		{
			Console.WriteLine("[Application.OpenURL] " + url);
			openedURLs.Add(url);
		}

		public static void Quit()
		{
			Console.WriteLine("[Application.Quit]");
			isQuitRequested = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine(message);
		}
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public enum EventType { KeyDown, KeyUp }

	public enum KeyCode { Escape = 27 }

	// no GUI events reach the stand-in
	public class Event
	{
		public static Event current { get { return null; } }
		public EventType type { get; set; }

		public void Use()
		{
		}
	}

	public static class Input
	{
		public static bool GetKey(KeyCode key)
		{
			return false;
		}
	}
}
