using System;  
using System.Drawing;

namespace MelmeNex.Core.MsgMonitorTypes
{
	public enum MsgEventTypes
	{
		/// <summary>
		/// Order matters if these are ever stored or compared as numbers, since no explicit values
		/// are given.
		/// </summary>
		InitialShow, ActivateStateChange, PositionChange, ValueChanged, WindowIdChanged, WindowDestroyed, WindowSignal, HeartPulse
	};

	public delegate void WindowTrackerCallback (string key, IWindowTracker tracker);

	public interface IMsgMonitorToEngine
	{
		void RegisterToMsgQueue (MonitorEvents msgQueue);

		void UnRegisterFromMsgQueue (MonitorEvents msgQueue);
		
		string GetWindowKeyForId (string windowId);

		IntPtr GetHwndForTopWindowViaId (string topWindowId);

		/// <summary>
		/// Returns a tracker, and the callback receives the window key together with the tracker.
		/// </summary>
		IWindowTracker GetWindowTrackerForTopWindowViaId (string topWindowId, WindowTrackerCallback callback);
		
		/// <summary>
		/// Field lookup needs both the top window id and the field key.
		/// </summary>
		IWindowTracker GetWindowTrackerForFieldViaId (string topWindowId, string windowKey, WindowTrackerCallback callback);

		// need this bolck for the window event callback with the parse key ....
		WindowEventCallbacks GetWindowEventsBlock (string key);
	}

	public interface IWindowIdKeyDescription
	{
		string Key { get; }
		
		string Id { get; }

		/// <summary>
		/// null if the IsTopWindow is false
		/// </summary>
		IWindowIdKeyDescription TopWindowIdKey { get; }

		bool IsTopWindow { get; }

		string GetKeyOfTopMostWindow ();

		string GetIdOfTopMostWindow ();

		string GetKeyOfFieldWindow ();

		string GetIdOfFieldWindow ();
	}

	public interface IWindowIdDescription
	{
		string Id { get; }
		
		/// <summary>
		/// Like TopWindowIdKey, this is null when the description is itself a top window.
		/// </summary>
		IWindowIdDescription TopWindowId { get; }
		
		bool IsTopWindow { get; }
		
		string GetIdOfTopMostWindow ();

		string GetIdOfFieldWindow ();
	}


	/// <summary>
	/// tracked windows must have the property of being the handle to the window
	/// </summary>
	public interface IWindowTracker
	{
		string Key { get; }
		
		bool IsCurrentlyVisible { get; }
		
		/// <summary>
		/// Returns the coordinates as they are at the moment of the call; nothing is cached by the
		/// interface.
		/// </summary>
		Rectangle GetCurrentCoordinates ();
	}

}
