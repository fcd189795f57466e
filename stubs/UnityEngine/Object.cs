// Stand-in for the Unity engine (UnityEngine): objects, components, transforms and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;

		public virtual string name { get; set; }

		internal static bool Alive(Object o) {
			return (object)o != null && !o.destroyed;
		}

		public static bool operator ==(Object a, Object b) {
			return Alive(a) ? (object)a == (object)b : !Alive(b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool(Object o) {
			return Alive(o);
		}

		/// <summary>
		/// The rotation argument is ignored here and the copy keeps the original's rotation, unlike
		/// Unity, which gives the copy that rotation.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			return Engine.Copy(original, position);
		}

		public static void Destroy(Object obj) {
			Engine.Destroy(obj);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute {
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool asset;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			Engine.objects.Add(this);
		}

		internal bool isAsset {
			get { return asset || transform.parent != null && transform.parent.gameObject.isAsset; }
		}

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			active = value;
			Engine.Wake(this);
		}

		public T GetComponent<T>() where T : Component {
			return (T)components.FirstOrDefault(c => c is T && !c.destroyed);
		}

		public Component GetComponent(string type) {
			return components.FirstOrDefault(c => c.GetType().Name == type && !c.destroyed);
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			Add(component);
			Engine.Wake(this);
			return component;
		}

		internal void Add(Component component) {
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour) {
				Engine.behaviours.Add((MonoBehaviour)component);
			}
		}

		/// <summary>
		/// Only an exact name matches here, unlike Unity, where a name containing a slash is read
		/// as a path through parents.
		/// </summary>
		public static GameObject Find(string name) {
			return Engine.Objects.FirstOrDefault(o => o.name == name);
		}

		/// <summary>
		/// A tag that matches nothing gives null here, even one never defined, unlike Unity, which
		/// throws for an undefined tag.
		/// </summary>
		public static GameObject FindWithTag(string tag) {
			return Engine.Objects.FirstOrDefault(o => o.tag == tag);
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return FindWithTag(tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.Objects.Where(o => o.tag == tag).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Rigidbody rigidbody {
			get { return GetComponent<Rigidbody>(); }
		}

		public Collider collider {
			get { return GetComponent<Collider>(); }
		}

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(string type) {
			return gameObject.GetComponent(type);
		}

		public void SendMessage(string methodName, object value) {
			foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToArray()) {
				Engine.Send(behaviour, methodName, value);
			}
		}
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal System.Numerics.Quaternion rotation = System.Numerics.Quaternion.Identity;
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 position {
			// World position here only adds the parents' positions, unlike Unity, which also
			// applies their rotation and scale.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Vector3 lossyScale {
			get {
				Vector3 s = parent == null ? new Vector3(1, 1, 1) : parent.lossyScale;
				return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
			}
		}

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) {
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null) {
					value.children.Add(this);
				}
			}
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild(int index) {
			return children[index];
		}

		public void Translate(float x, float y, float z) {
			Translate(new Vector3(x, y, z));
		}

		public void Translate(Vector3 translation) {
			System.Numerics.Vector3 v = System.Numerics.Vector3.Transform(new System.Numerics.Vector3(translation.x, translation.y, translation.z), rotation);
			localPosition += new Vector3(v.X, v.Y, v.Z);
		}

		public void Rotate(float x, float y, float z) {
			const float radians = (float)Math.PI / 180;
			rotation *= System.Numerics.Quaternion.CreateFromYawPitchRoll(y * radians, x * radians, z * radians);
		}
	}

	public class MonoBehaviour : Component {
		internal bool awoken;
		internal bool started;

		public void StartCoroutine(string methodName) {
			StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null));
		}

		public void StartCoroutine(IEnumerator routine) {
			Engine.StartCoroutine(this, routine);
		}
	}
}
