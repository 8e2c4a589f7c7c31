/*
 * Wraps a native alert dialog in a Unity component. GetAlertDialogObj creates a new GameObject
 * carrying it and names it through setInitParam. The native side later reports appearance and
 * dismissal by calling HandleOnAlertAppear and HandleOnAlertDismiss with a string message. Each
 * handler sets Visible, which registers or removes the view with ViewLayerManager, and then raises
 * the matching event.
 */
using Ixdalor.Core.Base.Common;
using UnityEngine;
using Ixdalor.Core.Base.Util;

namespace Ixdalor.Core.Base.Bridge
{
	public class AlertDialogObj : ViewObj
	{
		// A event to notify app when this view is appeared.
		public delegate void AppearAlertDelegate();
		public event AppearAlertDelegate OnAlertAppear;
		

		// A event to notify app when alert is dismissed.
		public delegate void DismissAlertDelegate(string message);
		public event DismissAlertDelegate OnAlertDismiss;

		public AlertDialogObj () {}
		

		public static AlertDialogObj GetAlertDialogObj(string commandName, string gameObjName)
		{
			GameObject entrance = new GameObject();
			AlertDialogObj alertDialogObj = entrance.AddComponent<AlertDialogObj>();
			// setInitParam below replaces this value with the name plus the hash code.
			alertDialogObj.gameObjName = gameObjName;
			alertDialogObj.setInitParam(commandName, gameObjName);				
			return alertDialogObj;
		}
		
		public void HandleOnAlertAppear(string message)
		{
			Visible = true;
			if(MLog.isVerboseLogEnabled()) {
				MLog.vf("HandleOnAlertDismiss:message={0}", message);
			}
			if(OnAlertAppear!=null) {
				OnAlertAppear();
			}
		}

		public void HandleOnAlertDismiss(string message)
		{
			Visible = false;
			if(MLog.isVerboseLogEnabled()) {
				MLog.vf("HandleOnAlertDismiss:message={0}", message);
			}
			if(OnAlertDismiss!=null) {
				OnAlertDismiss(message);
			}
		}

	}
}
