// Stand-in for the Unity engine's objects and components: only the members the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		// As in the engine, a destroyed object tests false and compares equal to null.
		public static implicit operator bool (Object o) => !(o is null) && !o.destroyed;
		public static bool operator == (Object a, Object b) => ReferenceEquals (a ? a : null, b ? b : null);
		public static bool operator != (Object a, Object b) => !(a == b);
		public override bool Equals (object o) => o is Object other && this == other;
		public override int GetHashCode () => base.GetHashCode ();

		/// <summary>
		/// Unlike Unity, which delays destruction until after the current frame and also sends
		/// OnDestroy, this stub destroys at once and sends only OnDisable.
		/// </summary>
		public static void Destroy (Object o) {
			if (!o) {
				return;
			}
			o.destroyed = true;
			if (o is GameObject go) {
				Host.objects.Remove (go);
				foreach (Component c in go.components.ToArray ()) {
					if (go.activeSelf && c is MonoBehaviour b && b.enabled) {
						b.Call ("OnDisable");
					}
					c.destroyed = true;
				}
			} else if (o is Component c) {
				c.gameObject.components.Remove (c);
			}
		}

		public static void DontDestroyOnLoad (Object o) {
			((o as Component)?.gameObject ?? (GameObject)o).kept = true;
		}

		public static T FindObjectOfType<T> () where T : Object => (T)FindObjectOfType (typeof (T));

		public static Object FindObjectOfType (Type type) {
			foreach (GameObject go in Host.objects) {
				Component c = go.activeSelf ? go.GetComponent (type) : null;
				if (c) {
					return c;
				}
			}
			return null;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component> ();
		internal bool kept;
		public bool activeSelf { get; private set; } = true;
		public readonly Transform transform;

		public GameObject (string name) {
			this.name = name;
			Host.objects.Add (this);
			transform = AddComponent<Transform> ();
		}

		public GameObject gameObject => this;
		public IEnumerable<Component> Components => components;

		public static GameObject Find (string name) => Host.objects.Find (go => go.activeSelf && go.name == name);

		public void SetActive (bool value) { activeSelf = value; }

		public T GetComponent<T> () where T : Component => (T)GetComponent (typeof (T));

		public Component GetComponent (Type type) => components.Find (type.IsInstanceOfType);

		public T AddComponent<T> () where T : Component => (T)AddComponent (typeof (T));

		public Component AddComponent (Type type) {
			Component c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			components.Add (c);
			Host.starting.Add (c);
			return c;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T> ();

		// Runs the engine message of that name if the script has one, private or public.
		internal object Call (string method) => GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke (this, BindingFlags.DoNotWrapExceptions, null, null, null);
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine (string methodName) {
			Host.Routine routine = new Host.Routine { owner = this, name = methodName, body = (IEnumerator)Call (methodName) };
			Host.routines.Add (routine);
			routine.Step ();
		}

		public void StopCoroutine (string methodName) {
			Host.routines.ForEach (r => r.stopped |= r.owner == this && r.name == methodName);
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;

		/// <summary>
		/// Unlike Unity, which turns the quaternion by Euler angles, this stub adds the angles
		/// straight to the quaternion's components modulo 360, so rotation.y reads as degrees.
		/// </summary>
		public void Rotate (float x, float y, float z) {
			rotation = new Quaternion { x = (rotation.x + x) % 360, y = (rotation.y + y) % 360, z = (rotation.z + z) % 360 };
		}
	}

	public class RectTransform : Component {
		public Rect rect;
		public Vector2 sizeDelta;
	}

	public class Rigidbody : Component {
		public bool isKinematic;
	}

	public class Canvas : Behaviour {
	}

	public class Texture : Object {
	}

	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }

		public void Play () { isPlaying = true; }

		public void Stop () { isPlaying = false; }
	}

	public class AudioListener : Behaviour {
		public static float volume = 1;
	}
}
