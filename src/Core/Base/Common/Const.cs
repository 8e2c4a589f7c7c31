/*
 * Compile-time and static settings: SDK identity strings, the Java class name that AndroidHandler
 * loads, and asset paths.
 */
using System;
using UnityEngine;

namespace   Ixdalor.Core.Base.Common
{
	public class Const
	{
		/*------------------------------ Constants of SDK Version -------- */
		public const string SDKVersion = "0.6.1";
		public const string BUILD_HASH = "6827427";
		public const string BUILD_TIME = "20150316_1836";
		
		internal static string SDKIxdalorName = "FensaTec";		
		/// <summary>
		/// Evaluates to unity-ad. SDKIdentifier is a const, so declaring it below does not matter.
		/// </summary>
		internal static string SDKName = "unity" + '-' + SDKIdentifier.ToLower();
		internal const  string SDKIdentifier = "Ad";
		internal const bool DEVELOP_MODE = false;
		
		internal const string UNITYPROXY_CLASS = "com.ixdalor.unity.core.UnityProxy";
		
		/*---------------------------------------------- Assets  Directory Structures ---------------------------*/
		public const string IXDALOR_ASSESTS_BASE = "Assets/Ixdalor/Resources/";
		/// <summary>
		/// Concatenates to Assets/Ixdalor/Resources/Settings/bridafen_app_config.xml.
		/// </summary>
		public const string BRIDAFEN_APP_CONFIG = IXDALOR_ASSESTS_BASE + "Settings/bridafen_app_config.xml";
		/// <summary>
		/// Unlike the config path, this has no base prefix and no file extension.
		/// </summary>
		public const string ENABLE_DEBUG_LOG =  "Settings/ENABLE_DEBUG_LOG";
		/*---------------------------------------------- Assets  Directory Structures ---------------------------*/		
	}
}
