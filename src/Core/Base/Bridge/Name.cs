/*
 * String keys and values for the JSON exchanged with the native layer. Cmd names go in commandKey,
 * lower-case names are parameter keys, and capitalized names are callMethod values that select an
 * operation. The string values, not the field names, are what reach the native side.
 */
namespace Ixdalor.Core.Base.Bridge
{
	internal class Name
	{ 
		
		/// <summary>
		/// Values for Command.commandKey. These fields are public static and not readonly, so
		/// assigning one at runtime changes the value used by every later command.
		/// </summary>
		public static string CmdDestructor = "CmdDestructor";
		public static string CmdCookie = "CmdCookie";
		public static string CmdWebView = "CmdWebView";
		public static string CmdDashboardView = "CmdDashboardView";
		public static string CmdSDKInitialize = "CmdSDKInitialize";
		public static string CmdPreferences = "CmdPreferences";
		public static string CmdAlertDialog = "CmdAlertDialog";
		
		/// <summary>
		/// commandKey, callerGameObjName and jsonparam are the top-level keys written by
		/// Command.toJSONString.
		/// </summary>
		public static string commandID = "commandID";
		public static string commandKey = "commandKey";
		public static string callerGameObjName = "callerGameObjName";
		/// <summary>
		/// The key string is callerMethod even though the field is callMethod; Command.Execute and
		/// ViewObj send it under this key.
		/// </summary>
		public static string callMethod = "callerMethod";
		/// <summary>
		/// ViewObj.getCommand sets isUiThread to trueString on every command it builds.
		/// </summary>
		public static string isUiThread = "isUiThread";
		public static string isSyncUiThread = "isSyncUiThread";		
		public static string jsonparam = "jsonparam";
		public static string trueString = "true";
		public static string falseString = "false";
		/// <summary>
		/// Keys for initialization settings and device details.
		/// </summary>
		public static string appId = "appId";
		public static string consumerKey = "consumerKey";
		public static string idfa = "idfa";
		public static string bundleVersion = "bundleVersion";
		public static string consumerSecret = "consumerSecret";
		public static string verifier = "verifier";
		public static string duid = "duid";
		public static string uiid = "uiid";
		public static string sdkDuid = "sdkDuid";
		public static string bundleId = "bundleId";
		public static string carrier = "carrier";
		public static string locale = "locale";
		public static string acceptLang = "acceptLang";
		public static string timeZone = "timeZone";
		public static string deviceModel = "deviceModel";
		public static string model = "model";
		public static string osVer = "osVer";
		public static string deviceFamily = "deviceFamily";
		public static string debug_log = "debug_log";
		public static string verbose_log = "verbose_log";
		
		public static string useAdvertisingID = "useAdvertisingID";

		/// <summary>
		/// LoadUrl is a web view operation and url is its parameter key.
		/// </summary>
		public static string LoadUrl = "LoadUrl";
		public static string url = "url";

		public static string showSpinner = "showSpinner";	
 		public static string startVisible = "startVisible";
 		public static string isModalWindow = "isModalWindow";
 		public static string layoutBackgroundColor = "layoutBackgroundColor";
		
		/// <summary>
		/// LoadErrorPage operation with its title and message keys.
		/// </summary>
		public static string LoadErrorPage = "LoadErrorPage";
		public static string errorTitle = "errorTitle";
		public static string errorMessage = "errorMessage";
		
		/// <summary>
		/// size holds a map with width and height, as built in ViewObj.Update; SetMargins takes the
		/// left, top, right and bottom keys.
		/// </summary>
		public static string size = "size";
		public static string width = "width";
		public static string height = "height";
		public static string gravity = "gravity";
		public static string SetMargins = "SetMargins";
		public static string margins = "margins";
		public static string left = "left";
		public static string top = "top";
		public static string right = "right";
		public static string bottom = "bottom";
		
		/// <summary>
		/// Visibility, lifecycle and navigation operations. ViewObj sends Redraw on resize and on
		/// resume, and Destroy from OnDestroy.
		/// </summary>
		public static string SetVisible = "SetVisible";
		public static string visible = "visible";
		public static string Hide = "Hide";
		public static string Destroy = "Destroy";
		public static string OnPause = "OnPause";
		public static string OnResume= "OnResume";
		public static string Reload = "Reload";
		public static string Redraw = "Redraw";
		public static string GoBack = "GoBack";
		public static string GoForward = "GoForward";
		public static string CanBack = "CanBack";

		/// <summary>
		/// Cookie operations and their parameter keys.
		/// </summary>
		public static string SetCookies = "SetCookies";
		public static string SyncCookies = "SyncCookies";
		public static string cookieDomain = "cookieDomain";		
		public static string baseUrl = "baseUrl";
		public static string cookies ="cookies";
		
		/// <summary>
		/// Preference operations; updateParams and removeParams name the entries to change.
		/// </summary>
		public static string GetPreference = "GetPreference";
		public static string SavePreference = "SavePreference";
		public static string RemoveAllPreference = "RemoveAllPreference";
		public static string preferenceName = "preferenceName";		
		public static string updateParams = "updateParams";
		public static string removeParams = "removeParams";
		
		/// <summary>
		/// Alert operations and their text and button label keys.
		/// </summary>
		public static string ShowAlert= "ShowAlert";
		public static string DismissAlert = "DismissAlert";
		public static string alertTitle = "alertTitle";
		public static string alertMessage = "alertMessage";
		public static string okLabel = "okLabel";
		public static string cancelLabel = "cancelLabel";
		
		public static string resIconId = "resIconId";

		public static string CmdExtraProtocol = "CmdExtraProtocol";
		public static string GetLaunchUrl = "GetLaunchUrl";
		public static string launchUrlKeyName = "launchUrlKeyName";
		
		/// <summary>
		/// Unlike the static fields above, these are compile-time constants. Each one matches the
		/// name of a handler method on WebViewObj or AlertDialogObj.
		/// </summary>
		public const string HandleOnPageStarted = "HandleOnPageStarted";
		public const string HandleOnShouldOverrideUrl = "HandleOnShouldOverrideUrl";
		public const string HandleOnPageFinished = "HandleOnPageFinished";
		public const string HandleOnReceivedError = "HandleOnReceivedError";
		public const string HandleOnAlertDismiss = "HandleOnAlertDismiss";
	
	}
}
