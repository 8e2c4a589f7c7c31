/*
 * Outcome of a command: retCode 0 means success, and retValue carries the native reply.
 */
using UnityEngine;
using Ixdalor.Core.Base.Util;

namespace Ixdalor.Core.Base.Bridge
{
	public class CommandResult
	{
		public const int SUCCESS = 0;

		public CommandResult(){	}
		
		public int retCode;
		public string retValue;
	}
}
