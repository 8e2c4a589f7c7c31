/*
 * Routes a command to the iOS, Android or editor handler. Any exception becomes a result with
 * retCode 9 and the exception text, instead of propagating to the caller.
 */
using System;
using UnityEngine;
using Ixdalor.Core.Base.Common;
using Ixdalor.Core.Base.Util;

namespace Ixdalor.Core.Base.Bridge.Handler
{
	public class CommandHandler
	{
		public static CommandResult Execute(Command cmd)
		{
			if(MLog.isVerboseLogEnabled()) {
				MLog.vf("Command.Execute {0} json={1}",cmd.commandKey, cmd.toJSONString());
			}		

			CommandResult result = new CommandResult();
			try {
	           	if(Runtime.IsIOS()) {
					result.retCode = CommandResult.SUCCESS;
					result.retValue = IOSHandler.Invoke(cmd);
	            }else if(Runtime.IsAndroid()) {
					result.retCode = CommandResult.SUCCESS;
					result.retValue = AndroidHandler.Invoke(cmd);
	            }else {
					// This assignment replaces the fresh result. If the editor handler throws, the
					// catch writes to the fresh object, not to the shared default.
					result = EditorHandler.Invoke(cmd);
	            }
			} catch (Exception e) {
				MLog.ex(e);
				result.retCode = 9;
				result.retValue = e.ToString();
			}

			if (!string.IsNullOrEmpty(result.retValue)) {
            	MLog.v("Command end  returnValue="+ result.retValue);   
			}
			return result;
		}
	}
}
