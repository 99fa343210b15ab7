// Plain stand-in for Unity's engine: UnityEngine.Object (identity, null semantics of destroyed objects, Instantiate, Destroy, Find).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextId;

		[NonSerialized] internal string m_Name;
		[NonSerialized] internal bool m_Destroyed;
		[NonSerialized] readonly int m_Id = ++s_NextId;

		public string name
		{
			get { return this is Component c ? c.gameObject.m_Name : m_Name; }
			set { if (this is Component c) c.gameObject.m_Name = value; else m_Name = value; }
		}

		public int GetInstanceID() => m_Id;

		public override string ToString() => (m_Destroyed ? "null" : name) + " (" + GetType().FullName + ")";
		public override int GetHashCode() => m_Id;
		public override bool Equals(object other) => other is Object o ? this == o : other == null && !Alive(this);

		// A destroyed object compares equal to null, as Unity's do.
		static bool Alive(Object o) => (object)o != null && !o.m_Destroyed;

		public static bool operator ==(Object x, Object y)
		{
			bool ax = Alive(x), ay = Alive(y);
			if (!ax || !ay) return ax == ay;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) => !(x == y);

		public static implicit operator bool(Object exists) => Alive(exists);

		public static Object Instantiate(Object original) => Cloner.Clone(original, null, false, false, default, default);
		public static Object Instantiate(Object original, Transform parent) => Instantiate(original, parent, false);
		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) => Cloner.Clone(original, parent, instantiateInWorldSpace, false, default, default);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Clone(original, null, true, true, position, rotation);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) => Cloner.Clone(original, parent, true, true, position, rotation);

		public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent);
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Instantiate((Object)original, parent, worldPositionStays);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Instantiate((Object)original, position, rotation);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Instantiate((Object)original, position, rotation, parent);

		// Takes effect at the end of the frame (or after t seconds).
		public static void Destroy(Object obj, float t = 0f) => Runtime.Destroy(obj, t);

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component c ? c.gameObject : target as GameObject;
			// Any object in a hierarchy marks its root to survive scene loads here, whereas Unity
			// applies DontDestroyOnLoad only to a root GameObject and logs a warning for a child.
			if (go != null) go.transform.root.gameObject.m_Keep = true;
		}

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in Find(type, true)) return o;
			return null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (Object o in Find(typeof(T), false)) found.Add((T)o);
			return found.ToArray();
		}

		// Active scene objects only (assets and inactive objects are not found).
		static IEnumerable<Object> Find(Type type, bool first)
		{
			List<GameObject> objects = Runtime.objects;
			for (int i = 0; i < objects.Count; i++)
			{
				GameObject go = objects[i];
				if (go.m_Destroyed || !go.activeInHierarchy) continue;
				// A search type that GameObject fits, such as Object, yields GameObjects only and
				// no components, whereas in Unity a search for Object also finds the components.
				if (type.IsAssignableFrom(typeof(GameObject))) { yield return go; if (first) yield break; continue; }
				foreach (Component c in go.m_Components)
				{
					if (!type.IsInstanceOfType(c)) continue;
					yield return c;
					if (first) yield break;
				}
			}
		}
	}
}

namespace UnityEngine
{
	using System.Collections;
	using System.Reflection;
	using System.Runtime.CompilerServices;

	// Instantiate: a deep copy of the hierarchy with Unity's serialization rules for the fields.
	internal static class Cloner
	{
		static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();
		static readonly Assembly s_Engine = typeof(Object).Assembly;

		internal static Object Clone(Object original, Transform parent, bool worldSpace, bool placed, Vector3 pos, Quaternion rot)
		{
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject src = original is Component oc ? oc.gameObject : original as GameObject;
			if (src == null)
			{
				// A plain asset (material, sprite...).
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, map, 0);
				copy.m_Name = original.m_Name + "(Clone)";
				return copy;
			}
			bool asset = parent != null && parent.m_GameObject.m_IsAsset;
			GameObject dst = CopyTree(src, null, map, asset);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map, 0);
			dst.m_Name = src.m_Name + "(Clone)";
			Transform t = dst.m_Transform, st = src.m_Transform;
			Vector3 wp = placed ? pos : st.position;
			Quaternion wr = placed ? rot : st.rotation;
			if (parent != null)
			{
				t.m_Parent = parent;
				parent.m_Children.Add(t);
			}
			if (parent == null || placed || worldSpace)
			{
				t.position = wp;
				t.rotation = wr;
			}
			if (!asset) Runtime.Sync(dst);
			return map[original];
		}

		static GameObject CopyTree(GameObject src, GameObject parentCopy, Dictionary<Object, Object> map, bool asset)
		{
			GameObject go = new GameObject(src.m_Name, src.m_Transform is RectTransform, asset);
			go.m_Active = src.m_Active;
			go.tag = src.tag;
			go.layer = src.layer;
			map[src] = go;
			map[src.m_Transform] = go.m_Transform;
			src.m_Transform.CopyTo(go.m_Transform);
			if (parentCopy != null)
			{
				go.m_Transform.m_Parent = parentCopy.m_Transform;
				parentCopy.m_Transform.m_Children.Add(go.m_Transform);
			}
			for (int i = 1; i < src.m_Components.Count; i++)
			{
				Component c = (Component)Activator.CreateInstance(src.m_Components[i].GetType(), true);
				go.Attach(c);
				map[src.m_Components[i]] = c;
			}
			foreach (Transform child in src.m_Transform.m_Children)
				CopyTree(child.m_GameObject, go, map, asset);
			return go;
		}

		// Unity's serialized fields: public or [SerializeField], not static, readonly or [NonSerialized].
		// The stand-in's own engine types keep all their state (Unity serializes it natively).
		static FieldInfo[] FieldsOf(Type type)
		{
			if (s_Fields.TryGetValue(type, out FieldInfo[] fields)) return fields;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly) continue;
					if (t.Assembly == s_Engine || f.IsPublic || f.IsDefined(typeof(SerializeField), false)) list.Add(f);
				}
			return s_Fields[type] = list.ToArray();
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
		{
			foreach (FieldInfo f in FieldsOf(src.GetType()))
				f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
		}

		// References into the copied hierarchy point to the copies; collections and serializable classes are copied deeply.
		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
			Type t = v.GetType();
			if (t.IsValueType || v is string) return v;
			// Unity does not serialize plain delegate fields, so its clone keeps what its
			// constructor set, whereas this stub copies them and moves each listener whose target
			// was copied onto the copy.
			if (v is Delegate d) return Rebind(d, map);
			if (v is Array a)
			{
				Array na = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth), i);
				return na;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList nl = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)v) nl.Add(CopyValue(item, map, depth));
				return nl;
			}
			if (depth < 10 && (t.Assembly == s_Engine || (t.IsDefined(typeof(SerializableAttribute), false) && !t.FullName.StartsWith("System."))))
			{
				object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
					? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
				CopyFields(v, copy, map, depth + 1);
				return copy;
			}
			// Any other reference, such as a Dictionary or a class without [Serializable], is
			// shared with the original here, whereas Unity does not serialize such a field, so its
			// clone keeps the constructor's value.
			return v;
		}

		// A listener on a copied object is bound to the copy (as Unity's persistent listeners are).
		static Delegate Rebind(Delegate d, Dictionary<Object, Object> map)
		{
			Delegate result = null;
			foreach (Delegate one in d.GetInvocationList())
			{
				Delegate bound = one.Target is Object o && map.TryGetValue(o, out Object copy)
					? Delegate.CreateDelegate(one.GetType(), copy, one.Method) : one;
				result = Delegate.Combine(result, bound);
			}
			return result;
		}
	}
}
