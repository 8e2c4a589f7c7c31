using UnityEngine;
using Ixdalor.Core.Base.Util;

namespace Ixdalor.Core.Base.Bridge
{
	public class CommandResult
	{
		public CommandResult(){	}
		
		public int retCode;
		public string retValue;
	}
}
