/*
 * A lazily created singleton keeps a list of subscribed objects, and Send runs the given action on
 * each subscriber that implements T, in subscription order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BrivoVia.Messaging {
	public class Broadcast {
		private static Broadcast instance;
		private readonly List<object> targetObjects = new();
		private static Broadcast Instance => instance ?? (instance = new Broadcast());

		public static void Subscribe(object target) {
			Instance.SubscribeTarget(target);
		}

		public static void UnSubscribe(object target) {
			Instance.UnSubscribeTarget(target);
		}
		
		private void UnSubscribeTarget(object target) {
			// Removes only the first occurrence, so a target subscribed twice stays subscribed
			// once.
			targetObjects.Remove(target);
		}
		
		public static void Send<T>(Action<T> action) where T : IMessageHandler {
			Instance.SendMessage(action);
		}

		private void SendMessage<T>(Action<T> action) where T : IMessageHandler {
			// Handlers must not subscribe or unsubscribe during this loop, because changing the
			// list while it is enumerated throws.
			foreach (var targetObject in targetObjects.OfType<T>()) {
				action(targetObject);
			}
		}

		private void SubscribeTarget(object target) {
			targetObjects.Add(target);
		}
	}
}
