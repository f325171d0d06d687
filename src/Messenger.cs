using UnityEngine;
using System;
using System.Collections.Generic;
 
//no parameters
public static class Messenger {
	/// <summary>
	/// Each event name maps to one multicast delegate, and every listener added under that name
	/// runs on Invoke.
	/// </summary>
	private static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

	/// <summary>
	/// Adds the listener.
	/// </summary>
	/// <param name="eventType">Event type.</param>
	/// <param name="handler">Handler.</param>
	public static void AddListener(string eventType, Callback handler) {
		lock (eventTable) {
			// A null entry lets the first handler combine with nothing, since null plus a handler
			// is just that handler.
			if (!eventTable.ContainsKey(eventType)) {
				eventTable.Add(eventType, null);
			}
			
			// Adding the same handler twice makes it run twice per Invoke.
			eventTable[eventType] = (Callback)eventTable[eventType] + handler;
		}
		
	}
	
	//No parameters
	/// <summary>
	/// Removes the listener.
	/// </summary>
	/// <param name="eventType">Event type.</param>
	/// <param name="handler">Handler.</param>
	public static void RemoveListener(string eventType, Callback handler) {
		lock (eventTable) {
			if (eventTable.ContainsKey(eventType)) {
				// Removing a handler that was never added leaves the delegate unchanged.
				eventTable[eventType] = (Callback)eventTable[eventType] - handler;
				
				// The name is dropped once its last handler goes, so Invoke then does nothing.
				if (eventTable[eventType] == null) {
					eventTable.Remove(eventType);
				}
				
			}
		}
		
	}
	
	//No parameters
    /// <summary>
    /// Invoke the specified eventType.
    /// </summary>
    /// <param name="eventType">Event type.</param>
	public static void Invoke(string eventType) {
		Delegate d;
		// Unknown event names are ignored, not treated as errors.
		if (eventTable.TryGetValue(eventType, out d)) {
			Callback callback = (Callback)d;
			if (callback != null) {
				// If a handler throws, later handlers in the chain are skipped and the exception
				// reaches the caller.
				callback();
				
			}
		}
	}
}
 
//one parameter
/// <summary>
/// Messenger.
/// </summary>
public static class Messenger<T> {
	/// <summary>
	/// Each T gets its own static table, so Invoke must use the same type argument as AddListener
	/// or no listener runs.
	/// </summary>
	private static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();
	
	//One parameter
	/// <summary>
	/// Adds the listener.
	/// </summary>
	/// <param name="eventType">Event type.</param>
	/// <param name="handler">Handler.</param>
	public static void AddListener(string eventType, Callback<T> handler) {
		lock (eventTable) {
			if (!eventTable.ContainsKey(eventType)) {
				eventTable.Add(eventType, null);
			}
			
			eventTable[eventType] = (Callback<T>)eventTable[eventType] + handler;
		}
		
	}
	
	//One parameter
	/// <summary>
	/// Removes the listener.
	/// </summary>
	/// <param name="eventType">Event type.</param>
	/// <param name="handler">Handler.</param>
	public static void RemoveListener(string eventType, Callback<T> handler) {
		lock (eventTable) {
			if (eventTable.ContainsKey(eventType)) {
				eventTable[eventType] = (Callback<T>)eventTable[eventType] - handler;
				
				if (eventTable[eventType] == null) {
					eventTable.Remove(eventType);
				}
				
			}
		}
		
	}
	
	//One parameters
	/// <summary>
	/// Invoke the specified eventType and arg1.
	/// </summary>
	/// <param name="eventType">Event type.</param>
	/// <param name="arg1">Arg1.</param>
	public static void Invoke(string eventType, T arg1) {
		Delegate d;
		if (eventTable.TryGetValue(eventType, out d)) {
			Callback<T> callback = (Callback<T>)d;
			if (callback != null) {
				callback(arg1);
				
			}
		}
	}
}
 
//Two parameters
/// <summary>
/// Messenger.
/// </summary>
public static class Messenger<T, U> {
	/// <summary>
	/// Separate table per type pair, as with the one-argument version.
	/// </summary>
	private static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();
	
	//Two parameters
	/// <summary>
	/// Adds the listener.
	/// </summary>
	/// <param name="eventType">Event type.</param>
	/// <param name="handler">Handler.</param>
	public static void AddListener(string eventType, Callback<T, U> handler) {
		lock (eventTable) {
			if (!eventTable.ContainsKey(eventType)) {
				eventTable.Add(eventType, null);
			}
			
			eventTable[eventType] = (Callback<T, U>)eventTable[eventType] + handler;
		}
		
	}
	
	//Two parameters
	/// <summary>
	/// Removes the listener.
	/// </summary>
	/// <param name="eventType">Event type.</param>
	/// <param name="handler">Handler.</param>
	public static void RemoveListener(string eventType, Callback<T, U> handler) {
		lock (eventTable) {
			if (eventTable.ContainsKey(eventType)) {
				eventTable[eventType] = (Callback<T, U>)eventTable[eventType] - handler;
				
				if (eventTable[eventType] == null) {
					eventTable.Remove(eventType);
				}
				
			}
		}
		
	}
	
	//Two parameters
	/// <summary>
	/// Invoke the specified eventType, arg1 and arg2.
	/// </summary>
	/// <param name="eventType">Event type.</param>
	/// <param name="arg1">Arg1.</param>
	/// <param name="arg2">Arg2.</param>
	public static void Invoke(string eventType, T arg1, U arg2) {
		Delegate d;
		if (eventTable.TryGetValue(eventType, out d)) {
			Callback<T, U> callback = (Callback<T, U>)d;
			if (callback != null) {
				callback(arg1, arg2);
				
			}
		}
	}
}
