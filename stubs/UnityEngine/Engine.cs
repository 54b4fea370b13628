// Stand-in for the Unity engine's player loop (a plain stand-in, not the engine): one static call
// runs one fixed frame. No physics: a trigger contact is a direct OnTriggerEnter call by the host.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Time {
		public static int frameCount;
	}

	public static class Engine {
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();

		/// <summary>
		/// Start, once, on each live, enabled behaviour of an active object that has not started, then
		/// FixedUpdate on each of them, in creation order. Objects made during the frame start on the
		/// next one.
		/// </summary>
		public static void RunFrame () {
			Time.frameCount++;
			MonoBehaviour[] frame = behaviours.ToArray();
			foreach (MonoBehaviour behaviour in frame) {
				if (Runs(behaviour) && !behaviour.started) {
					behaviour.started = true;
					Call(behaviour, "Start");
				}
			}
			foreach (MonoBehaviour behaviour in frame)
				if (Runs(behaviour) && behaviour.started)
					Call(behaviour, "FixedUpdate");
			behaviours.RemoveAll(behaviour => behaviour.destroyed);
		}

		static bool Runs (MonoBehaviour behaviour) {
			return behaviour && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
		}

		/// <summary>Calls the script's own method of that name, private ones of base classes too.</summary>
		internal static void Call (MonoBehaviour behaviour, string method) {
			for (System.Type type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType) {
				MethodInfo found = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
				if (found != null) {
					found.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
					return;
				}
			}
		}
	}
}
