/*
 * Sends a command to Java on Android by calling the static Execute method of the UnityProxy class
 * with the command's JSON. It then reads the string field retValue from the returned Java object.
 * Unity's Android types are reached by reflection; the static fields resolve them on first use and
 * throw if they are missing.
 */
using System;
using Ixdalor.Core.Base.Common;
using System.Linq;
using System.Reflection;

namespace Ixdalor.Core.Base.Bridge.Handler
{
	internal class AndroidHandler
	{
		private static Type AndroidJavaClass = Type.GetType("UnityEngine.AndroidJavaClass, UnityEngine", true);
		private static Type AndroidJavaObject = Type.GetType("UnityEngine.AndroidJavaObject, UnityEngine", true);
		private static MethodInfo AndroidJavaObjectGetMethod = AndroidJavaObject.GetMethod("Get").MakeGenericMethod( new[] { typeof( string ) });
		private static object proxy = Activator.CreateInstance(AndroidJavaClass, Const.UNITYPROXY_CLASS);
		/// <summary>
		/// Closes the first generic CallStatic overload over AndroidJavaObject, so the call returns
		/// a Java object.
		/// </summary>
		private static MethodInfo CallStaticMethod = AndroidJavaClass.GetMethods().Where( x => x.Name.Equals( "CallStatic" ) ).Where( x => x.IsGenericMethod ).First().MakeGenericMethod( new[] { AndroidJavaObject });
		
		public static string Invoke(Command cmd)
		{
			object result = CallStaticMethod.Invoke( proxy, new object[]  {"Execute", new object[] { cmd.toJSONString() }} );
			Object retJavaObj = AndroidJavaObjectGetMethod.Invoke( result, new object[] { "retValue" } );
			MLog.d( "retJavaObj=" + retJavaObj );
			// A null Java string comes back as null and yields an empty string.
			if (retJavaObj == null) {
				return string.Empty;
			} else {
				return retJavaObj.ToString();
			}						
		}
		
	}
}
