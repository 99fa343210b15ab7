// Plain stand-in for Unity's engine: JsonUtility, with Unity's serialization rules (written over System.Text.Json).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
	// An Object field is written as the resource path it was loaded from (else its name) and read back through Resources.Load.
	public static class JsonUtility
	{
		const int MaxDepth = 10; // Unity's limit for nested serializable classes
		static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

		public static string ToJson(object obj) => ToJson(obj, false);

		public static string ToJson(object obj, bool prettyPrint)
		{
			if (obj == null) return "";
			MemoryStream stream = new MemoryStream();
			using (Utf8JsonWriter w = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = prettyPrint, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
				WriteObject(w, obj, 0);
			return Encoding.UTF8.GetString(stream.ToArray());
		}

		public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

		// The object is made without running its constructor, as Unity does.
		public static object FromJson(string json, Type type)
		{
			if (string.IsNullOrEmpty(json)) return null;
			// A MonoBehaviour or ScriptableObject type gets an uninitialized instance here,
			// whereas Unity's FromJson throws ArgumentException for those types and points to
			// FromJsonOverwrite.
			object obj = RuntimeHelpers.GetUninitializedObject(type);
			// Malformed text throws System.Text.Json's JsonException here; Unity reports a JSON
			// parse error as ArgumentException.
			using (JsonDocument doc = JsonDocument.Parse(json))
				ReadObject(doc.RootElement, obj, true, 0);
			return obj;
		}

		public static void FromJsonOverwrite(string json, object objectToOverwrite)
		{
			// Null or empty text throws here, whereas Unity's FromJsonOverwrite returns and leaves
			// the object unchanged.
			using (JsonDocument doc = JsonDocument.Parse(json))
				ReadObject(doc.RootElement, objectToOverwrite, false, 0);
		}

		// A component made as a scene's serializer would: no serialized string, collection or nested object left null.
		internal static void FillNulls(object obj)
		{
			foreach (FieldInfo f in Fields(obj.GetType()))
				if (f.GetValue(obj) == null && !typeof(Object).IsAssignableFrom(f.FieldType))
					f.SetValue(obj, !f.FieldType.IsArray && f.FieldType.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(f.FieldType) : Empty(f.FieldType, 0));
		}

		// Public or [SerializeField] instance fields of a supported type, not readonly or [NonSerialized]; base class first.
		static FieldInfo[] Fields(Type type)
		{
			if (s_Fields.TryGetValue(type, out FieldInfo[] fields)) return fields;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(object) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				int at = 0;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Supported(f.FieldType, true))
						list.Insert(at++, f);
			}
			return s_Fields[type] = list.ToArray();
		}

		static Type ElementType(Type t) =>
			t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;

		static bool IsComposite(Type t) =>
			!t.IsPrimitive && !t.IsEnum && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
			&& (t.Assembly == typeof(Object).Assembly && t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false) && !t.FullName.StartsWith("System."));

		static bool Supported(Type t, bool collectionAllowed)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return t != typeof(IntPtr) && t != typeof(UIntPtr);
			Type element = ElementType(t);
			if (element != null) return collectionAllowed && (!t.IsArray || t.GetArrayRank() == 1) && Supported(element, false);
			return IsComposite(t);
		}

		static void WriteObject(Utf8JsonWriter w, object obj, int depth)
		{
			w.WriteStartObject();
			if (depth <= MaxDepth)
				foreach (FieldInfo f in Fields(obj.GetType()))
				{
					w.WritePropertyName(f.Name);
					WriteValue(w, f.GetValue(obj), f.FieldType, depth);
				}
			w.WriteEndObject();
		}

		static void WriteValue(Utf8JsonWriter w, object v, Type t, int depth)
		{
			// Unity writes a UnityEngine.Object field as an object holding its instanceID; this
			// stub writes a resource path or name string instead.
			if (t == typeof(string)) w.WriteStringValue((string)v ?? "");
			else if (t == typeof(bool)) w.WriteBooleanValue((bool)v);
			else if (t.IsEnum) w.WriteNumberValue(Convert.ToInt64(v));
			else if (t == typeof(float)) w.WriteNumberValue((float)v);
			else if (t == typeof(double)) w.WriteNumberValue((double)v);
			else if (t == typeof(ulong)) w.WriteNumberValue((ulong)v);
			else if (t == typeof(char)) w.WriteNumberValue((char)v);
			else if (t.IsPrimitive) w.WriteNumberValue(Convert.ToInt64(v));
			else if (typeof(Object).IsAssignableFrom(t)) w.WriteStringValue(v is Object o && o != null ? Resources.PathOf(o) ?? o.name : "");
			else if (ElementType(t) is Type element)
			{
				w.WriteStartArray();
				if (v != null)
					foreach (object item in (IEnumerable)v) WriteValue(w, item, element, depth);
				w.WriteEndArray();
			}
			else WriteObject(w, v ?? RuntimeHelpers.GetUninitializedObject(t), depth + 1);
		}

		// A fresh object gets empty strings, collections and nested objects for the fields the text leaves out.
		static void ReadObject(JsonElement e, object obj, bool fresh, int depth)
		{
			foreach (FieldInfo f in Fields(obj.GetType()))
			{
				if (e.ValueKind == JsonValueKind.Object && e.TryGetProperty(f.Name, out JsonElement p))
					f.SetValue(obj, ReadValue(p, f.FieldType, f.GetValue(obj), fresh, depth));
				else if (fresh && depth < MaxDepth)
					f.SetValue(obj, Empty(f.FieldType, depth));
			}
		}

		static object Empty(Type t, int depth)
		{
			if (t == typeof(string)) return "";
			if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
			if (ElementType(t) != null) return Activator.CreateInstance(t);
			if (t.IsValueType) return Activator.CreateInstance(t);
			if (!IsComposite(t)) return null;
			object obj = RuntimeHelpers.GetUninitializedObject(t);
			ReadObject(default, obj, true, depth + 1);
			return obj;
		}

		static object ReadValue(JsonElement p, Type t, object current, bool fresh, int depth)
		{
			switch (p.ValueKind)
			{
				case JsonValueKind.String:
					if (t == typeof(string)) return p.GetString();
					if (typeof(Object).IsAssignableFrom(t)) return p.GetString().Length == 0 ? null : Resources.Load(p.GetString(), t);
					return current;
				case JsonValueKind.True:
				case JsonValueKind.False:
					return t == typeof(bool) ? p.GetBoolean() : current;
				case JsonValueKind.Number:
					if (t.IsEnum) return Enum.ToObject(t, p.GetInt64());
					if (t == typeof(float)) return (float)p.GetDouble();
					if (t == typeof(double)) return p.GetDouble();
					if (t == typeof(char)) return (char)p.GetInt32();
					if (t.IsPrimitive && t != typeof(bool)) return p.TryGetInt64(out long l) ? Convert.ChangeType(l, t) : Convert.ChangeType(p.GetDouble(), t);
					return current;
				case JsonValueKind.Array:
					Type element = ElementType(t);
					if (element == null) return current;
					IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
					foreach (JsonElement item in p.EnumerateArray())
						list.Add(ReadValue(item, element, null, true, depth));
					if (!t.IsArray) return list;
					Array array = Array.CreateInstance(element, list.Count);
					list.CopyTo(array, 0);
					return array;
				case JsonValueKind.Object:
					if (!IsComposite(t) || depth >= MaxDepth) return current;
					object obj = !fresh && current != null ? current : RuntimeHelpers.GetUninitializedObject(t);
					ReadObject(p, obj, fresh || current == null, depth + 1);
					return obj;
				default:
					return current;
			}
		}
	}
}
