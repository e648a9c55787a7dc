/*
 * A string-keyed event bus whose static methods all go through one lazily created manager holding
 * a dictionary from key to UnityEvent. A key's UnityEvent is created only by the first
 * AddEventListener for that key. Until then, TriggerEvent and RemoveEventListener for that key do
 * nothing. TriggerEvent runs the key's listeners synchronously inside the call.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SocialPlatforms;

namespace BraroLia {
	/// <summary>
	/// Keys for LANRIDOREventManager. Listeners and triggers must use the same string.
	/// </summary>
	public class LANRIDOREvent {
		public static string NO_MONEY = "no_money";
		public static string CLOUD_LOAD_START = "cloud_load_start";
		public static string CLOUD_LOADED = "cloud_loaded";
		public static string BUY = "buy";
		public static string UPDATE_GUI = "update_gui";
	}

	public class LANRIDOREventManager {
		private LANRIDOREventManager () {
			this.eventDictionary = new System.Collections.Generic.Dictionary<string, UnityEvent> ();
		}

		private readonly System.Collections.Generic.Dictionary <string, UnityEvent> eventDictionary;
		public static LANRIDOREventManager instance;

		public static LANRIDOREventManager Instance
		{
			get
			{
				// The manager is created on first access, so any static method can be called
				// first.
				return instance ?? (instance = new LANRIDOREventManager ());
			}
		}

		public static void AddEventListener (string eventName, UnityAction listener) {
			UnityEvent thisEvent = null;

			// The first listener for a key creates and stores its UnityEvent, and later listeners
			// for the same key are added to that stored event.
			if (Instance.eventDictionary.TryGetValue (eventName, out thisEvent)) {
				thisEvent.AddListener (listener);
			} else {
				thisEvent = new UnityEvent ();
				thisEvent.AddListener (listener);
				Instance.eventDictionary.Add (eventName, thisEvent);
			}
		}

		public static void RemoveEventListener (string eventName, UnityAction listener) {
			UnityEvent thisEvent = null;

			if (Instance.eventDictionary.TryGetValue (eventName, out thisEvent)) {
				// The UnityEvent stays in the dictionary even after its last listener is removed,
				// so a later AddEventListener reuses it.
				thisEvent.RemoveListener (listener);
			}
		}

		public static void TriggerEvent (string eventName) {
			UnityEvent thisEvent = null;
			if (Instance.eventDictionary.TryGetValue (eventName, out thisEvent)) {
				thisEvent.Invoke ();
			}
		}
	}
}
