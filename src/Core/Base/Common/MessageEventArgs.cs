/*
 * Event argument carrying a single string message.
 */
using System;

namespace Ixdalor.Core.Base.Common
{
	public class MessageEventArgs : EventArgs
	{
		public MessageEventArgs ()	{}
		
		public string Message { get; set;}
	}
}
