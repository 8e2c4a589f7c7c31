/*
 * Web view subclass for a dashboard; GetDashboradObj creates a fresh GameObject with this
 * component and names it through setInitParam.
 */
using UnityEngine;
using Ixdalor.Core.Base.Util;

namespace Ixdalor.Core.Base.Bridge
{
	public class DashboardObj : WebViewObj
	{
		public DashboardObj(){}
		

		public static DashboardObj GetDashboradObj(string commandName, string gameObjName)
		{
			GameObject entrance = new GameObject();
			DashboardObj dashboardObj = entrance.AddComponent<DashboardObj>();
			dashboardObj.setInitParam(commandName, gameObjName);
			return dashboardObj;
		}
	}
}
