/*
 * Keeps the names of visible view objects in the order they were registered and treats the last
 * one as the front view. ViewObj.Visible adds and removes names. The back key is forwarded to the
 * front view's GameObject by name through SendMessage.
 */
using System.Collections;
using System.Linq;
using Ixdalor.Core.Base.Common;
using UnityEngine;
using Ixdalor.Core.Base.Util;

namespace Ixdalor.Core.Base.Bridge
{
	public class ViewLayerManager		
	{
		private static string OnBackKeyPressed = "OnBackKeyPressed";
		private static ArrayList visibleViews = new ArrayList();
		public static void RegisterView(string gameObjName)
		{
			// A name already present keeps its position, so showing a view again does not bring it
			// to the front.
			if (visibleViews.Contains(gameObjName)) {
				return;	
			}	
			
			if (MLog.isDebugLogEnabled()) {
				MLog.d("RegisterView " + gameObjName);
			}
			visibleViews.Add(gameObjName);
		}

		public static void RemoveView(string gameObjName)
		{	
			if (!visibleViews.Contains(gameObjName)) {
				return;
			}
			
			if (MLog.isDebugLogEnabled()) {
				MLog.d("RemoveView " + gameObjName);
			}
			// Removes by value, so a view can leave from any position, not only the front.
			visibleViews.Remove(gameObjName);
			
			if (MLog.isVerboseLogEnabled()) {
				System.Collections.Generic.IEnumerable<string> all = (from object e in visibleViews.ToArray () select e.ToString ());
				string names = string.Join(", ", all.ToArray());
				MLog.v("All visible views: " + (string.IsNullOrEmpty(names) ? "(empty)" : names));
			}
		}
		
		
		public static  bool  HandleOnBackPressed()
		{			
			if (visibleViews.Count > 0) {
				string viewName = (string)visibleViews[visibleViews.Count - 1];
				
				// If no active object has the name, this returns false and the name stays in the
				// list.
				GameObject gameObj = GameObject.Find(viewName );
				if (gameObj != null) {
					if (MLog.isDebugLogEnabled()) {
						MLog.d("HandleOnBackPressed: " + viewName);
					}
					// Reaches ViewObj.OnBackKeyPressed, which raises OnBackPressed.
					gameObj.SendMessage(OnBackKeyPressed);
					return true;
				}
			}
			return false;
		}
		
		public static string GetFrontViewObjName()
		{
			if (visibleViews.Count > 0) {
				string viewName = (string)visibleViews[visibleViews.Count - 1];
				return viewName;
			}
			return string.Empty;
		}
	}
}
