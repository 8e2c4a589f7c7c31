/*
 * Removes every CR and LF from a string and passes null through.
 */
namespace Ixdalor.Core.Base.Util
{
	public class StringUtil
	{
		public static string RemoveNewline(string str)
		{
			return str == null ? null : str.Replace("\r", string.Empty).Replace("\n", string.Empty);
		}
	}
}
