// Stands in for the Unity engine: the scene, its objects and their components, with only what the game's scripts and the host call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {

		protected static List<GameObject> scene = new List<GameObject>();

		// The host's part: starts a new, empty scene
		public static void NewScene() {
			scene.Clear();
			MonoBehaviour.waiting.Clear();
		}

		// Copies a prefab with all its components, each copy with its own material
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject prefab = (GameObject)original;
			GameObject copy = new GameObject(prefab.name + "(Clone)");
			copy.layer = prefab.layer;
			copy.transform.position = position;
			foreach(Component c in prefab.components) {
				Component component = (Component)c.MemberwiseClone();
				component.gameObject = copy;
				copy.components.Add(component);
			}
			if(copy.renderer != null) {
				copy.renderer.material = new Material { color = copy.renderer.material.color };
			}
			return copy;
		}

		public static void Destroy(Object obj) {
			// The object leaves the scene at once, unlike Unity, which destroys it after the
			// current frame's update.
			scene.Remove(obj as GameObject);
		}

		public static T[] FindObjectsOfType<T>() where T : Object {
			return scene.Select(g => g.GetComponent<T>()).Where(c => c != null).ToArray();
		}
	}

	public class GameObject : Object {

		public string name;
		public int layer;
		public Transform transform = new Transform();
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			scene.Add(this);
		}

		public Renderer renderer {
			get { return GetComponent<Renderer>(); }
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() {
			foreach(Component c in components) {
				if(c is T) return (T)(object)c;
			}
			return default(T);
		}

		// Calls the method of that name, private ones too, on every component
		public void SendMessage(string methodName) {
			foreach(Component c in components) {
				MethodInfo method = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if(method != null) method.Invoke(c, null);
			}
		}
	}

	public class Component : Object {

		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public Renderer renderer {
			get { return gameObject.renderer; }
		}
	}

	public class MonoBehaviour : Component {

		static float time;
		internal static List<(float wake, IEnumerator routine)> waiting = new List<(float, IEnumerator)>();

		// Runs the coroutine up to its first yield; the rest once the clock has passed the WaitForSeconds it yielded
		public void StartCoroutine(IEnumerator routine) {
			resume(routine);
		}

		static void resume(IEnumerator routine) {
			if(routine.MoveNext()) {
				// A yield of anything but a WaitForSeconds throws here, unlike Unity, where yield
				// null waits a frame.
				waiting.Add((time + ((WaitForSeconds)routine.Current).seconds, routine));
			}
		}

		// The host's part: moves the clock on
		public static void AdvanceTime(float seconds) {
			time += seconds;
			List<(float wake, IEnumerator routine)> due = waiting.FindAll(w => w.wake <= time);
			waiting.RemoveAll(w => w.wake <= time);
			foreach(var w in due) {
				resume(w.routine);
			}
		}
	}

	public class Transform {

		public Vector3 position;

		// Nothing is drawn: a rotation changes nothing that the game reads
		public void Rotate(Vector3 eulers) {
		}
	}

	public class Renderer : Component {

		public Material material = new Material();
	}

	public class Material : Object {

		public Color color = new Color(1.0f, 1.0f, 1.0f);

		public void SetColor(string propertyName, Color value) {
			if(propertyName == "_Color") color = value;
		}
	}

	public class TextAsset : Object {

		public string text;

		public TextAsset(string text) {
			this.text = text;
		}
	}
}
