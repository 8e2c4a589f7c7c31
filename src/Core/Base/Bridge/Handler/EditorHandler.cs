/*
 * Handles commands in the editor and the PC player. It returns the command's ExecuteInEditor
 * result for its JSON, or the shared default success, and it throws on any other platform.
 */
using System;
using Ixdalor.Core.Base.Util;

namespace Ixdalor.Core.Base.Bridge.Handler
{
	internal class EditorHandler
	{
		public static CommandResult Invoke(Command cmd)
		{
			if (!Runtime.IsUnityEditorOrPCPlayer()) {
				throw new Exception("Illegal state exception in development.");
			}
			
			if (cmd.ExecuteInEditor != null) {				
				return cmd.ExecuteInEditor(cmd.toJSONString());
			}			 
			
			return Command.DEFAULT_SUCCESS;

		}
	}
}
