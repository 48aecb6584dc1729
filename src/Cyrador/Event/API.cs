using System;

namespace Cyrador.Event
{
	/// <summary>
	/// The game's event bus (global API) under the namespace some callers use.
	/// </summary>
	public static class API
	{
		public static void AddListener(string name, Action listener) { global::API.AddListener(name, listener); }
		public static void RemoveListener(string name, Action listener) { global::API.RemoveListener(name, listener); }
	}

	/// <summary>
	/// The event names of the global ComEvent, under this namespace.
	/// </summary>
	public class ComEvent : global::ComEvent
	{
	}
}
