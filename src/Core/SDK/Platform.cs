/*
 * Builds a lazily created singleton that holds the app id and the device details. Initialize reads
 * the app id from the config file, sends it through the CmdSDKInitialize bridge command, and
 * copies the fields of the JSON answer into properties. ExecuteInEditor supplies this machine's
 * values in place of a native answer. A failed command is logged and leaves every device field
 * null, but the instance is still stored, so later reads do not run the command again.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using Ixdalor.Core.Base.Bridge;
using Ixdalor.Core.Base.Common;
using Ixdalor.Core.Base.Config;
using Ixdalor.Core.Base.Util;

namespace Ixdalor.Core.SDK
{
	// the app id of the app config file and the device fields that the native layer answers to CmdSDKInitialize
	public class Platform
	{
		private static Platform instance;

		public static Platform Instance {
			get {
				// Initialize also replaces an existing instance when it is called directly,
				// sending the native command again.
				if (instance == null) {
					Initialize();
				}
				return instance;
			}
		}

		public string AppId { get; private set; }
		public string DUID { get; private set; }
		public string UIID { get; private set; }
		public string IDFA { get; private set; }
		public string BundleId { get; private set; }
		public string BundleVersion { get; private set; }
		public string Carrier { get; private set; }
		public string Locale { get; private set; }
		public string AcceptLang { get; private set; }
		public string TimeZone { get; private set; }
		public string DeviceModel { get; private set; }
		public string Model { get; private set; }
		public string OSVer { get; private set; }
		public string DeviceType { get; private set; }
		public string SDKType { get { return Const.SDKName; } }

		public static void Initialize()
		{
			Platform platform = new Platform();
			// A missing appId element gives an empty string, and that empty string is still sent
			// to the native layer.
			platform.AppId = URLConfig.Read(Name.appId);

			Command command = new Command(Name.CmdSDKInitialize);
			command.AddParam(Name.appId, platform.AppId);
			command.ExecuteInEditor = delegate(string json) {
				return new CommandResult() { retCode = CommandResult.SUCCESS, retValue = JSONUtil.Serialize(GetEditorDeviceInfo()) };
			};
			CommandResult result = command.Execute();
			if (result.retCode == CommandResult.SUCCESS) {
				Dictionary<string, object> info = JSONUtil.Deserialize(result.retValue);
				// Keys missing from the answer become empty strings, not null.
				platform.DUID = DicUtil.GetStr(info, Name.duid, string.Empty);
				platform.UIID = DicUtil.GetStr(info, Name.uiid, string.Empty);
				platform.IDFA = DicUtil.GetStr(info, Name.idfa, string.Empty);
				platform.BundleId = DicUtil.GetStr(info, Name.bundleId, string.Empty);
				platform.BundleVersion = DicUtil.GetStr(info, Name.bundleVersion, string.Empty);
				platform.Carrier = DicUtil.GetStr(info, Name.carrier, string.Empty);
				platform.Locale = DicUtil.GetStr(info, Name.locale, string.Empty);
				platform.AcceptLang = DicUtil.GetStr(info, Name.acceptLang, string.Empty);
				platform.TimeZone = DicUtil.GetStr(info, Name.timeZone, string.Empty);
				platform.DeviceModel = DicUtil.GetStr(info, Name.deviceModel, string.Empty);
				platform.Model = DicUtil.GetStr(info, Name.model, string.Empty);
				platform.OSVer = DicUtil.GetStr(info, Name.osVer, string.Empty);
				platform.DeviceType = DicUtil.GetStr(info, Name.deviceFamily, string.Empty);
			} else {
				MLog.e("SDK initialize failed: " + result.retValue);
			}
			instance = platform;
		}

		// what an editor or desktop player gives: this machine's culture, time zone, OS and name
		private static Dictionary<string, object> GetEditorDeviceInfo()
		{
			// The DUID depends only on the machine name: the 16 bytes of its MD5 hash form the
			// GUID, so runs on one machine report the same ID, and the UIID repeats it.
			string duid = new Guid(MD5.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToString();
			// Uses the entry assembly, which is the running executable, and falls back to this SDK
			// assembly when there is none.
			AssemblyName game = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName();
			return new Dictionary<string, object>() {
				{ Name.duid, duid },
				{ Name.uiid, duid },
				{ Name.idfa, string.Empty },
				{ Name.bundleId, game.Name },
				{ Name.bundleVersion, game.Version.ToString() },
				{ Name.carrier, string.Empty },
				{ Name.locale, CultureInfo.CurrentCulture.Name },
				{ Name.acceptLang, CultureInfo.CurrentUICulture.Name },
				{ Name.timeZone, TimeZoneInfo.Local.Id },
				{ Name.deviceModel, Environment.MachineName },
				{ Name.model, RuntimeInformation.OSArchitecture.ToString() },
				{ Name.osVer, RuntimeInformation.OSDescription },
				{ Name.deviceFamily, Application.platform.ToString() }
			};
		}
	}
}
