/*
 * Unity side of a native web view. The native layer calls the Handle methods by name with a string
 * message. Each method turns the message into typed values and raises the matching event, and does
 * nothing when no handler is attached. GetWebViewObj creates the GameObject and names it through
 * setInitParam.
 */
using System;
using System.Collections.Generic;
using Ixdalor.Core.Base.Common;
using UnityEngine;
using Ixdalor.Core.Base.Util;

namespace Ixdalor.Core.Base.Bridge
{
	public class WebViewObj : ViewObj
	{
		public WebViewObj()
		{
		}
		
		// A delegate notify if web request has started.
		public delegate void PageStartedDelegate(Uri uri);

		public event PageStartedDelegate OnPageStarted;
		
		// A delegate notify if web request should overlide URL.		
		public delegate void ShouldOverrideUrlDelegate(Uri uri);

		public event ShouldOverrideUrlDelegate OnShouldOverrideUrl;

		// A delegate notify web request has finished.
		public delegate void PageFinishedDelegate(Uri uri);
		public event PageFinishedDelegate OnPageFinished;

		//A delegate notify receive error from webview.
		public delegate void ReceivedErrorDelegate(int errorCode, string description, Uri uri);
		public event ReceivedErrorDelegate OnReceivedError;

		//A delegate notify dismiss view.
		public delegate void DismissDelegate();
		public event DismissDelegate OnDismiss;
		
		public static WebViewObj GetWebViewObj(string commandName, string gameObjName)
		{
			GameObject entrance = new GameObject();
			WebViewObj webViewObj = entrance.AddComponent<WebViewObj>();
			webViewObj.setInitParam(commandName, gameObjName);
			return webViewObj;
		}
		
		public void HandleOnPageStarted(string message)
		{			
			if(MLog.isVerboseLogEnabled()) {
				MLog.vf("HandlePageStarted:message={0}", message);
			}			
			if (OnPageStarted != null) {
				// new Uri throws UriFormatException for a relative or malformed message; the parse
				// happens only when a handler is attached.
				Uri url = new Uri(message);
				OnPageStarted(url);	
			}
		}

		public void HandleOnShouldOverrideUrl(string message)
		{
			if(MLog.isVerboseLogEnabled()) {
				MLog.vf("HandleOnShouldOverrideUrl:message={0}", message);
			}
			
			if (OnShouldOverrideUrl != null) {							
				Uri url = new Uri(message);
				OnShouldOverrideUrl(url);	
			}
		}

		public void HandleOnPageFinished(string message)
		{
			if(MLog.isVerboseLogEnabled()) {
				MLog.vf("HandleOnPageFinished:message={0}", message);
			}			
			if (OnPageFinished != null) {				
				Uri url = new Uri(message);	
				OnPageFinished(url);				
			}
		}

		//onReceivedError
		public void HandleOnReceivedError(string message)
		{			
			if (OnReceivedError != null) {
				// The message is JSON with errorCode, description and failingUrl; missing keys
				// default to 0 and to empty strings.
				Dictionary<string, object> param = JSONUtil.Deserialize(message);
				int errorcode = DicUtil.GetInt(param, StringConst.errorCode, 0);
				string description = DicUtil.GetStr(param, StringConst.description, string.Empty);
				string failingUrl = DicUtil.GetStr(param, StringConst.failingUrl, string.Empty);
				if (MLog.isDebugLogEnabled()) {
					MLog.df("HandleOnReceivedError:errorCode={0},description={1}, failingUrl={2}", errorcode.ToString(), description, failingUrl);					
				}
				
				// An empty failingUrl gives a null Uri instead of a parse error.
				Uri url = String.IsNullOrEmpty(failingUrl)?null:new Uri(failingUrl);				
				OnReceivedError(errorcode, description, url);
			}
		}

		//onDismiss
		public void HandleOnDismis(string message)
		{
			if(MLog.isVerboseLogEnabled()) {
				MLog.vf("HandleOnDismis:");
			}			
			// Visible is cleared only inside this check, after the handlers have run.
			if (OnDismiss != null) {
				OnDismiss();
				Visible = false;
			}			
		}		
	}
}
