// Stand-in for the Unity engine, not Unity itself: objects, components and transforms, with only what the
// game's scripts, the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		// Done at the end of the frame, with the children.
		public static void Destroy(Object obj) {
			if (obj is GameObject gameObject) Engine.doomed.Add(gameObject);
		}

		public static void DontDestroyOnLoad(Object target) {
			((target as GameObject) ?? ((Component)target).gameObject).keep = true;
		}

		// An active copy in the scene, named "<name>(Clone)", with the components, their public fields and the children.
		public static T Instantiate<T>(T original) where T : Object {
			Component part = original as Component;
			GameObject source = part != null ? part.gameObject : original as GameObject;
			GameObject copy = Copy(source, null);
			copy.name += "(Clone)";
			if (!Engine.building) Engine.EnableTree(copy);
			return part != null ? (T)(Object)copy.components[source.components.IndexOf(part)] : (T)(Object)copy;
		}

		static GameObject Copy(GameObject source, Transform parent) {
			GameObject copy = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
			copy.transform.SetParent(parent, false);
			foreach (Component part in source.components) {
				Component made = part is Transform ? copy.transform : copy.Attach((Component)Activator.CreateInstance(part.GetType()));
				foreach (FieldInfo field in part.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
					field.SetValue(made, field.GetValue(part));
			}
			foreach (Transform child in source.transform) Copy(child.gameObject, copy.transform);
			return copy;
		}

		public static T[] FindObjectsOfType<T>() =>
			Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; } = true;
		public Transform transform { get; }
		internal List<Component> components = new List<Component>();
		internal bool keep, asset, destroyed;

		public GameObject(string name) {
			this.name = name;
			transform = Attach(new Transform());
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy =>
			activeSelf && !destroyed && (transform.parent != null ? transform.parent.gameObject.activeInHierarchy : !asset);

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

		public T AddComponent<T>() where T : Component, new() {
			T part = Attach(new T());
			if (part is MonoBehaviour script && !Engine.building && activeInHierarchy) Engine.Enable(script);
			return part;
		}

		internal T Attach<T>(T part) where T : Component {
			part.gameObject = this;
			components.Add(part);
			return part;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		// Activation wakes the scripts (Awake once, OnEnable each time); deactivation stops their coroutines.
		public void SetActive(bool value) {
			if (value == activeSelf) return;
			activeSelf = value;
			if (!value) Engine.routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
			else if (!Engine.building) Engine.EnableTree(this);
		}

		public void SendMessage(string methodName, params object[] value) {
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray()) Engine.Send(script, methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public bool CompareTag(string tag) => gameObject.tag == tag;

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public T GetComponentInChildren<T>() {
			T found = GetComponent<T>();
			foreach (Transform child in transform)
				if (found == null && child.gameObject.activeSelf) found = child.GetComponentInChildren<T>();
			return found;
		}
	}

	public class Behaviour : Component {
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		// Runs to the first yield now; the engine resumes it after a WaitForSeconds, or else the next frame.
		public void StartCoroutine(IEnumerator routine) => Engine.Step(new Engine.Routine { owner = this, steps = routine });
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	// Parent rotation and scale are left out: a world position is the parents' positions plus the local one.
	public class Transform : Component, IEnumerable {
		public Vector3 localPosition;
		public Quaternion localRotation;
		public Vector3 localScale = Vector3.one;
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();

		public Transform parent { get => parentTransform; set => SetParent(value); }

		public Vector3 position {
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		public Vector3 localEulerAngles {
			get => localRotation.eulerAngles;
			set => localRotation = Quaternion.Euler(value.x, value.y, value.z);
		}

		public void SetParent(Transform p) => SetParent(p, true);

		public void SetParent(Transform p, bool worldPositionStays) {
			Vector3 world = position;
			parentTransform?.children.Remove(this);
			parentTransform = p;
			p?.children.Add(this);
			if (worldPositionStays) position = world;
		}

		public void Translate(float x, float y, float z) => localPosition += new Vector3(x, y, z);

		public void Translate(Vector3 translation) => localPosition += translation;

		public void Rotate(float xAngle, float yAngle, float zAngle) => localEulerAngles += new Vector3(xAngle, yAngle, zAngle);

		// The game turns objects only about their own position, so the position stays.
		public void RotateAround(Vector3 point, Vector3 axis, float angle) => localEulerAngles += axis * angle;

		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
	}
}
