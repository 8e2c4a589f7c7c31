/*
 * Builds a native alert through a chain of setters and shows it by sending a bridge command.
 * ShowAlert reads the title, message and label when it builds the command, so the setters must
 * come first. On dismissal, the native side's message is passed to the DismissDelegate together
 * with this dialog.
 */
using UnityEngine;
using Ixdalor.Core.Base.Bridge;
using Ixdalor.Core.Base.Common;

namespace Ixdalor.Core.Base.Ui
{
	// a native alert dialog over AlertDialogObj
	public class AlertDialog
	{
		public delegate void DismissDelegate(AlertDialog dialog, string message);

		private string title = string.Empty;
		private string message = string.Empty;
		private string okLabel = StringConst.ok;
		private DismissDelegate onDismiss;

		public static AlertDialog GetInstance()
		{
			return new AlertDialog();
		}

		public AlertDialog SetTitle(string title)
		{
			this.title = title;
			return this;
		}

		public AlertDialog SetMessage(string message)
		{
			this.message = message;
			return this;
		}

		public AlertDialog SetOkLabel(string okLabel)
		{
			this.okLabel = okLabel;
			return this;
		}

		public AlertDialog SetOnDismiss(DismissDelegate onDismiss)
		{
			this.onDismiss = onDismiss;
			return this;
		}

		public void ShowAlert()
		{
			AlertDialogObj alertDialogObj = AlertDialogObj.GetAlertDialogObj(Name.CmdAlertDialog, typeof(AlertDialog).Name);
			// The handler reads onDismiss only when the dismissal arrives, so a SetOnDismiss call
			// made after ShowAlert still takes effect, and a null delegate is skipped.
			alertDialogObj.OnAlertDismiss += delegate(string dismissMessage) {
				if (onDismiss != null) {
					onDismiss(this, dismissMessage);
				}
			};
			alertDialogObj.ExecuteCommand(cmd => {
				cmd.AddParam(Name.callMethod, Name.ShowAlert);
				cmd.AddParam(Name.alertTitle, title);
				cmd.AddParam(Name.alertMessage, message);
				cmd.AddParam(Name.okLabel, okLabel);
				// in the editor and on a desktop player the alert is printed, and it appears as the native one does
				cmd.ExecuteInEditor = delegate(string json) {
					MLog.i(string.Format("AlertDialog [{0}] {1} ({2})", title, message, okLabel));
					alertDialogObj.SendBridgeObj("HandleOnAlertAppear", json);
					return Command.DEFAULT_SUCCESS;
				};
			});
		}
	}
}
