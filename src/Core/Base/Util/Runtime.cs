/*
 * Static helpers over Unity's platform and reachability checks, plus GUID generation.
 */
using System;
using UnityEngine;

namespace Ixdalor.Core.Base.Util
{
	public class Runtime
	{
		public static bool IsAndroid()
		{
			return Application.platform == RuntimePlatform.Android;
		}

		public static bool IsIOS()
		{
			return Application.platform == RuntimePlatform.IPhonePlayer;
		}

		public static bool IsUnityEditorOrPCPlayer()
		{
			// Covers all three editors and all desktop players, so on a Linux editor both this and
			// IsRunnableInUnityEditor return true.
			switch (Application.platform) {
				case RuntimePlatform.WindowsEditor:
				case RuntimePlatform.OSXEditor:
				case RuntimePlatform.LinuxEditor:
				case RuntimePlatform.WindowsPlayer:
				case RuntimePlatform.OSXPlayer:
				case RuntimePlatform.LinuxPlayer:
					return true;
				default:
					return false;
			}
		}

		// false only in the Unity editor on Windows or OSX, where the SDK's calls return at once
		public static bool IsRunnableInUnityEditor()
		{
			return Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor;
		}

		public static bool IsNetworkAvailable()
		{
			// Any reachability other than NotReachable, by carrier or by local network, counts as
			// available.
			return Application.internetReachability != NetworkReachability.NotReachable;
		}

		public static string GetGUID()
		{
			return Guid.NewGuid().ToString();
		}
	}
}
