/*
 * Base Unity component for a view backed by the native layer. A factory creates the GameObject and
 * calls setInitParam, which sets the object's name and command key. Every command sent through
 * ExecuteCommand carries that key and name. Visible ties the object into ViewLayerManager's list.
 * Unity callbacks keep the native view in step: Update watches the back key and the screen size,
 * OnApplicationPause redraws on resume, and OnDestroy unregisters the view and sends Destroy.
 */
using UnityEngine;
using Ixdalor.Core.Base.Common;
using System;
using System.Collections.Generic;
using Ixdalor.Core.Base.Util;

namespace Ixdalor.Core.Base.Bridge
{
	public abstract class ViewObj : MonoBehaviour
	{
		protected ViewObj()
		{
		}

		//zero-argument delegate to notify OnBackPressed.
		public delegate void BackPressedDelegate ();
		public event BackPressedDelegate OnBackPressed;

		private Vector2 lastScreenSize;
		private bool visible  = false;
		
		/// <summary>
		/// Setting registers or removes this.name with ViewLayerManager. Getting is true only when
		/// the flag is set and this view is the front, so a visible view covered by a later one
		/// reads false.
		/// </summary>
		public bool Visible {
			set {
				visible = value;
				if (visible) {
					ViewLayerManager.RegisterView(this.name);
				} else {
					ViewLayerManager.RemoveView(this.name);
				}
			}
			get {
				string frontViewName = ViewLayerManager.GetFrontViewObjName();				
				if (visible && this.gameObjName == frontViewName) {
					return true;
				}
				return false;
			}
		}

		public static bool checkBackPress()
		{
			// Only Android handles the back key here. With no current event, or a key other than
			// Escape, this returns false.
			if (Runtime.IsAndroid()) {
				Event keyEvent = Event.current;
				if (keyEvent != null) {
					if (keyEvent.type == EventType.KeyDown) {
						if ( Input.GetKey(KeyCode.Escape)) {
							ViewLayerManager.HandleOnBackPressed();
							// Marks the event as used so later handlers skip it.
							keyEvent.Use();							
							return true;
						}
					}
				}
			}
			return false;
		}

		protected string gameObjName;
		protected string commandKey;

		protected CommandResult cmdResult;

		/// <summary>
		/// The action can add parameters before the command is sent; the result is also kept in
		/// cmdResult.
		/// </summary>
		public CommandResult ExecuteCommand(Action<Command> setCommandAction)
		{
			Command command = getCommand();						
			if (setCommandAction != null) {
				setCommandAction(command);	
			}			
			cmdResult = command.Execute();
			return cmdResult;
		}
		
		void Awake()
		{
			lastScreenSize = new Vector2(Screen.width, Screen.height);
		}
		
		void Update()
		{			
			// A frame that handled the back key skips the resize check.
			if (checkBackPress()) {
				return;	
			}
			
			Vector2 currentScreenSize = new Vector2(Screen.width, Screen.height);
			// Example: a rotation from 1080x1920 to 1920x1080 sends Redraw with width 1920 and
			// height 1080 on Android. Other platforms only record the new size.
			if (currentScreenSize.x != lastScreenSize.x || currentScreenSize.y != lastScreenSize.y) {
				if (Runtime.IsAndroid()) {
					ExecuteCommand(
						cmd=>{
								cmd.AddParam(Name.callMethod, Name.Redraw);
								Dictionary<string, int> sizeValue = new Dictionary<string, int>();
								sizeValue.Add(Name.width, (int)currentScreenSize.x);
								sizeValue.Add(Name.height, (int)currentScreenSize.y);
								cmd.AddParam(Name.size, sizeValue);
							}
					);
				}
				lastScreenSize = currentScreenSize;					
			}
		}
		
		void OnApplicationPause(bool pauseStatus)
		{
			// A pauseStatus of false means the app is resuming.
			if (!pauseStatus) {
				if (Runtime.IsAndroid()) {
					ExecuteCommand(cmd=>{cmd.AddParam(Name.callMethod, Name.Redraw);});
				}
			}
		}
		
		public Command getCommand()
		{			
			Command command = new Command(commandKey);
			command.callerGameObjName = this.name;
			command.AddParam(Name.isUiThread, Name.trueString);			
			return command;
		}

		protected void setInitParam(string commandKey, string gameObjName)
		{		
			this.commandKey = commandKey;		
			//AN-3859 gameObjName with hashCode.
			this.name = gameObjName + this.GetHashCode();			
			this.gameObjName = this.name;
			MLog.d("Bridge Obj Created :" + this.name);
		}
		
		public void SendBridgeObj(string message)
		{
			SendBridgeObj(message, string.Empty);
		}
		
		public void SendBridgeObj(string message, string args)
		{			
			// GameObject.Find returns null when no active object has this name, and the call then
			// throws.
			GameObject.Find(this.name).SendMessage(message, args);
		}

		public void DontDestroyOnLoad()
		{
			GameObject.DontDestroyOnLoad(this.gameObject);
			MLog.d("set DontDestroyOnLoad " + this.gameObject.name);
		}

		public void DestroyView()
		{
			if (this.gameObject == null) {
				MLog.d("DestroyView: GameObj null");
				return;
			}
			MLog.d("DestroyView: GameObj=" + gameObjName);
			GameObject.Destroy(this.gameObject);
			Visible = false;
		}
		
		void OnDestroy()
		{		
			MLog.d("ViewObj OnDestroy: gameObjName=" + gameObjName);
			// Unregisters the view first, then tells the native layer to destroy its view.
			Visible = false;
			
			ExecuteCommand(cmd=>{cmd.AddParam(Name.callMethod, Name.Destroy);});
		}
		
		public void OnBackKeyPressed()
		{		
			if (OnBackPressed != null) {
				OnBackPressed();	
			}
		}
		
	    ~ViewObj()
	    {
			MLog.d("ViewObj Descriptor: gameObjName=" + gameObjName);	        
	    }
	}
}
