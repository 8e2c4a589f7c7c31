/*
 * Level-gated wrapper around Unity's Debug log: each method checks its level flag and prefixes the
 * message with the level name. Info, warn and error are on by default, while verbose and debug are
 * off. Only debug has a public setter; VERBOSE can be set from inside the assembly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ixdalor.Core.Base.Common
{
	public static class MLog
	{
		/// <summary>
		/// TRACE is read only by isTraceLogEnabled.
		/// </summary>
		private static bool TRACE = false;
		internal static bool VERBOSE = false;
		private static bool DEBUG = false;
		private static bool INFO = true;
		private static bool WARN = true;
		private static bool ERROR = true;
		
		public static void setDebugLogEnabled(bool enable)
		{
			DEBUG = enable;
		}
		
		public static  bool isTraceLogEnabled ()
		{
			return TRACE;
		}
		
		public static bool isVerboseLogEnabled ()
		{
			return VERBOSE;
		}
		
		public static  bool isDebugLogEnabled ()
		{
			return DEBUG;
		}

		public static void v(object message)
		{
			if (!VERBOSE) {
				return;
			}
			string formatMsg = "[VERBOSE] " + message;			
			Debug.Log(formatMsg);
		}
		
		/// <summary>
		/// Formats only when enabled, so disabled calls skip string.Format. For example, vf with
		/// "n={0}" and 5 logs [VERBOSE] n=5.
		/// </summary>
		public static void vf (string message, params object[] args) 
		{
			if (VERBOSE) {
				string formatMsg = string.Format (message, args);
				v (formatMsg);
			}
		}
		
		public static void d(object message)
		{
			if (!DEBUG) {
				return;
			}
			string formatMsg = "[DEBUG] " + message;			
			Debug.Log(formatMsg);
		}

		public static void df (string message, params object[] args) 
		{
			if (DEBUG) {
				string formatMsg = string.Format (message, args);
				d (formatMsg);
			}
		}
		
		public static void dumpDic (Dictionary<string, string> dic) 
		{
			if (DEBUG) {		
				if (dic == null) {
					d ("Dictionary is null.");
					return;
				}
				foreach (string key in dic.Keys) {
					d (string.Format("dic {0} : {1}", key, dic[key]));
				}
			}
		}
		
		public static void i(object message)
		{
			if (!INFO) {
				return;
			}
			string formatMsg = "[INFO]  " + message;
			Debug.Log(formatMsg);

		}
		
		/// <summary>
		/// Formats before INFO is checked, unlike the other formatted variants.
		/// </summary>
		public static void ifo (string message, params object[] args) 
		{
			string formatMsg = string.Format (message, args);
			i (formatMsg);
		}
		
		public static void w(object message)
		{
			if (!WARN) {
				return;
			}
			string formatMsg = "[WARN] " + message;			

			Debug.LogWarning (formatMsg);
		}
		
		public static void e(object message)
		{
			if (!ERROR) {
				return;
			}
			string formatMsg = "[ERROR] " + message;	
				
			Debug.LogError(formatMsg);
		}
		
		public static void ef (string message, params object[] args) 
		{
			if (!ERROR) {
				return;
			}
			string formatMsg = string.Format (message, args);
			e (formatMsg);
		}
		
		/// <summary>
		/// Logs the exception's ToString, which includes its type, message and stack trace.
		/// </summary>
		public static void ex(Exception ex)
		{
			if (!ERROR) {
				return;
			}
			e (ex.ToString ());
		}
	}
}
