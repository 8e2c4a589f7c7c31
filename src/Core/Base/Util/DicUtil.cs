/*
 * Typed reads and writes on a non-generic IDictionary that tolerate nulls. A null dictionary or a
 * missing key gives the caller's default, and a value that is present is converted with Convert.
 */
using System;
using System.Collections;
using System.Linq;

namespace Ixdalor.Core.Base.Util
{
	public class DicUtil
	{
		private static object Get(IDictionary dic, string key)
		{
			// A key that is present with a null value counts as missing, so the typed getters
			// return their default for it.
			return (dic == null || !dic.Contains(key)) ? null : dic[key];
		}

		public static string GetStr(IDictionary dic, string key, string defaultValue)
		{
			object value = Get(dic, key);
			return value == null ? defaultValue : Convert.ToString(value);
		}

		public static int GetInt(IDictionary dic, string key, int defaultValue)
		{
			object value = Get(dic, key);
			// Convert.ToInt32 rounds fractions and throws on non-numeric strings or out-of-range
			// values, for example a long 3000000000 from JSONUtil.
			return value == null ? defaultValue : Convert.ToInt32(value);
		}

		public static bool GetBool(IDictionary dic, string key, bool defaultValue)
		{
			object value = Get(dic, key);
			return value == null ? defaultValue : Convert.ToBoolean(value);
		}

		public static IDictionary GetDic(IDictionary dic, string key)
		{
			return Get(dic, key) as IDictionary;
		}

		public static void AddStr(IDictionary dic, string key, string value)
		{
			dic[key] = value ?? string.Empty;
		}

		public static void AddObj(IDictionary dic, string key, object value)
		{
			dic[key] = value;
		}

		public static string ToString(IDictionary dic)
		{
			if (dic == null) {
				return "null";
			}
			return "{" + string.Join(", ", dic.Keys.Cast<object>().Select(key => key + "=" + dic[key])) + "}";
		}
	}
}
