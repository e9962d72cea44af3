/*
 * Stand-in for the Unity engine's scene objects: Object (Instantiate, Destroy, the null and bool
 * rules), GameObject, Component, MonoBehaviour and Transform.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		string _name = "";
		internal bool destroyed;
		public virtual string name { get { return _name; } set { _name = value; } }

		public static bool operator ==(Object a, Object b) {
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public static implicit operator bool(Object o) { return o != null; }
		public override string ToString() { return name; }

		// copies the hierarchy and the components' public fields; references into the original
		// hierarchy point at the copy's counterparts
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			// Only a GameObject can be cloned here, since any other Object fails this cast; Unity
			// also clones a Component, copying its whole GameObject and returning the matching
			// component.
			GameObject og = (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool was = Host.building;
			Host.building = true;
			GameObject copy = Copy(og, map);
			Host.building = was;
			foreach (KeyValuePair<Object, Object> p in map) {
				if (!(p.Key is Component) || p.Key is Transform) continue;
				foreach (FieldInfo f in p.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
					f.SetValue(p.Value, Remap(f.GetValue(p.Key), map));
			}
			copy.name = og.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (!Host.building) Host.Awaken(copy);
			return copy;
		}

		static GameObject Copy(GameObject og, Dictionary<Object, Object> map) {
			GameObject ng = new GameObject(og.name);
			ng.active = og.active;
			ng.tag = og.tag;
			ng.transform.localPosition = og.transform.localPosition;
			ng.transform.localRotation = og.transform.localRotation;
			ng.transform.localScale = og.transform.localScale;
			map[og] = ng;
			map[og.transform] = ng.transform;
			foreach (Component c in og.comps) {
				if (c is Transform) continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType());
				ng.Add(nc);
				map[c] = nc;
			}
			foreach (Transform ch in og.transform.children) Copy(ch.gameObject, map).transform.SetParent(ng.transform, false);
			return ng;
		}

		static object Remap(object v, Dictionary<Object, Object> map) {
			Object o = v as Object, n;
			if (o is not null && map.TryGetValue(o, out n)) return n;
			Array a = v as Array;
			if (a == null) return v;
			Array b = (Array)a.Clone();
			for (int i = 0; i < b.Length; i++) b.SetValue(Remap(a.GetValue(i), map), i);
			return b;
		}

		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) {
			if (obj != null) Host.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}
		public static void DestroyImmediate(Object obj) { Host.Kill(obj); }
	}

	public class GameObject : Object {
		internal List<Component> comps = new List<Component>();
		internal bool active = true;
		public string tag = "Untagged";
		public Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			Add(transform);
			Host.scene.Add(this);
		}
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) {
			active = value;
			if (value && activeInHierarchy && !Host.building) Host.Awaken(this);
		}
		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			Add(c);
			if (c is MonoBehaviour && activeInHierarchy && !Host.building) Host.Awaken(this);
			return c;
		}
		internal void Add(Component c) {
			c.gameObject = this;
			comps.Add(c);
		}
		public T GetComponent<T>() {
			foreach (Component c in comps) if (c is T && !c.destroyed) return (T)(object)c;
			return default(T);
		}

		public T[] GetComponents<T>() {
			List<T> list = new List<T>();
			foreach (Component c in comps) if (c is T && !c.destroyed) list.Add((T)(object)c);
			return list.ToArray();
		}

		public static GameObject Find(string name) {
			// A name containing "/" is compared as a plain name, whereas Unity's Find follows it
			// as a path down the hierarchy.
			foreach (GameObject g in Host.Objects()) if (g.activeInHierarchy && g.name == name) return g;
			return null;
		}
		public static GameObject FindGameObjectWithTag(string tag) {
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			List<GameObject> list = new List<GameObject>();
			// A tag that is not defined gives an empty array here, unlike Unity, which throws.
			foreach (GameObject g in Host.Objects()) if (g.activeInHierarchy && g.tag == tag) list.Add(g);
			return list.ToArray();
		}
	}

	public class Component : Object {
		internal GameObject go;
		public GameObject gameObject { get { return go; } internal set { go = value; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;
	}

	public class Transform : Component {
		internal Transform _parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return _parent; } }
		public void SetParent(Transform p, bool worldPositionStays) {
			Vector3 pos = position;
			Quaternion rot = rotation;
			if (_parent != null) _parent.children.Remove(this);
			_parent = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays) { position = pos; rotation = rot; }
		}
		public Vector3 position {
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation {
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}
		public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 l = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
			return new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
		}
		public Vector3 InverseTransformPoint(float x, float y, float z) { return InverseTransformPoint(new Vector3(x, y, z)); }
		public void LookAt(Transform target) {
			Vector3 d = target.position - position;
			if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, Vector3.up);
		}
		public Transform FindChild(string n) {
			// Only direct children are searched and "/" paths are not followed, unlike Unity's
			// Transform.Find.
			foreach (Transform c in children) if (c.gameObject.name == n) return c;
			return null;
		}
	}
}
