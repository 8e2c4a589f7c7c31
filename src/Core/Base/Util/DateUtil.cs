/*
 * Gives the current UTC time in milliseconds since the Unix epoch.
 */
using System;

namespace Ixdalor.Core.Base.Util
{
	public class DateUtil
	{
		public static long GetCurrentMilliseconds()
		{
			return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		}
	}
}
