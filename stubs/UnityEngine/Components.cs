// Stand-in for the Unity engine's built-in components and sound (a plain stand-in, not the engine):
// no physics, rendering or audio, just the state the game's scripts set and read. A clip loaded by
// name is a blank placeholder, and a speaker keeps the names of the clips it played, in order.
using System.Collections.Generic;

namespace UnityEngine {
	public class Rigidbody : Component {
		public bool useGravity = true, isKinematic, freezeRotation;
		public Vector3 velocity;
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }

	public class SphereCollider : Collider { }

	public class SpriteRenderer : Component {
		public Color color = Color.white;
	}

	public class AnimationState {
		public float normalizedTime;
	}

	public class Animation : Behaviour {
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string clip] {
			get {
				if (!states.ContainsKey(clip))
					states[clip] = new AnimationState();
				return states[clip];
			}
		}
	}

	public class TextMesh : Component {
		public string text;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public readonly List<string> played = new List<string>();

		public void PlayOneShot (AudioClip clip) { played.Add(clip.name); }
	}

	public static class Resources {
		/// <summary>There are no assets here: a blank placeholder of that name.</summary>
		public static T Load<T> (string path) where T : Object, new() { return new T { name = path }; }
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
	}
}
