/*
 * A named command sent to the native layer. Callers fill param with AddParam, then Execute passes
 * the command to CommandHandler, which serializes it with toJSONString and routes it by platform.
 * In the editor, ExecuteInEditor can answer in place of the native side.
 */
using System;
using System.Collections.Generic;
using Ixdalor.Core.Base.Util;
using Ixdalor.Core.Base.Bridge.Handler;

namespace Ixdalor.Core.Base.Bridge
{
	/**
	 * Command exchanged with the native layer.
	 * 
	 */

	public class Command
	{
		public string commandKey = string.Empty;
		public Dictionary<string, object> param = new Dictionary<string, object>();		
		public string callerGameObjName = string.Empty;
		public Command(string commandKey)
		{
			this.commandKey = commandKey;
		}

		/// <summary>
		/// Returned by reference, so a change to its fields affects later editor results; retCode
		/// defaults to 0, which equals SUCCESS.
		/// </summary>
		public static CommandResult DEFAULT_SUCCESS = new CommandResult();
		public Func<string,CommandResult> ExecuteInEditor;
		
		public void AddParam(string key, object value)		
		{
			// Removing first means adding the same key twice keeps the last value instead of
			// throwing.
			if (param.ContainsKey(key))
				param.Remove(key);
			param.Add(key, value);
		}
		
		public string toJSONString ()
		{
			Dictionary<string, object> cmdMap = new Dictionary<string, object>();
			// Example: key CmdWebView, caller WebView123 and param isUiThread=true give
			// {"commandKey":"CmdWebView","callerGameObjName":"WebView123","jsonparam":{"isUiThread":"true"}}.
			cmdMap.Add(Name.commandKey, commandKey);
			if (!string.IsNullOrEmpty(callerGameObjName)) {
				cmdMap.Add(Name.callerGameObjName, callerGameObjName);
			}				
			
			if (param != null) {
				cmdMap.Add(Name.jsonparam, param);	
			}				
			
			return JSONUtil.Serialize(cmdMap);
		}
		
		public CommandResult Execute() {
			return Execute(null);
		}
		
		public CommandResult Execute(string callMethod) {
			if (!string.IsNullOrEmpty(callMethod)) {
				AddParam(Name.callMethod, callMethod);
			}
							
			return CommandHandler.Execute(this);
		}
	}
}
