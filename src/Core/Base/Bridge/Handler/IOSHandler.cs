/*
 * On iOS, passes the command JSON to the native function MBGExecuteCommand linked into the app and
 * returns its string reply.
 */
using System.Runtime.InteropServices;
namespace Ixdalor.Core.Base.Bridge.Handler
{
	internal class IOSHandler
	{
		[DllImport("__Internal")]
		private static extern string MBGExecuteCommand(string json);
		
		public static string Invoke(Command cmd)
		{
			return MBGExecuteCommand(cmd.toJSONString());
		}
	}
}
