// Stand-in of the engine: Instantiate copies a hierarchy and its components' serialized fields, pointing
// references inside the copied hierarchy at the copy; assets and outside objects are shared.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.StandIn
{
	internal static class Cloner
	{
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null)
			{
				throw new ArgumentException("The thing you want to instantiate is null.");
			}
			GameObject src = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (src == null)
			{
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, o => o);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<KeyValuePair<Component, Component>> made = new List<KeyValuePair<Component, Component>>();
			Engine.building++;
			try
			{
				GameObject root = Copy(src, null, map, made);
				root.name = src.name + "(Clone)";
				root.transform.localPosition = position ?? src.transform.position;
				root.transform.localRotation = rotation ?? src.transform.rotation;
				Func<Object, Object> remap = o => (object)o != null && map.ContainsKey(o) ? map[o] : o;
				made.ForEach(m => CopyFields(m.Key, m.Value, remap));
				foreach (KeyValuePair<Component, Component> m in made)
				{
					ICloneFixup fix = m.Value as ICloneFixup;
					if (fix != null)
					{
						fix.AfterClone(m.Key, remap);
					}
				}
			}
			finally
			{
				Engine.building--;
			}
			made.ForEach(m => Engine.Wake(m.Value));
			return map[original];
		}

		static GameObject Copy(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> made)
		{
			GameObject go = new GameObject(src.name);
			go.tag = src.tag;
			go.layer = src.layer;
			go.SetActive(src.activeSelf);
			map[src] = go;
			map[src.transform] = go.transform;
			if ((object)parent != null)
			{
				go.transform.Attach(parent);
			}
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (Component c in src.comps)
			{
				if (!(c is Transform))
				{
					Component n = Engine.Attach(go, c.GetType());
					map[c] = n;
					made.Add(new KeyValuePair<Component, Component>(c, n));
				}
			}
			foreach (Transform child in src.transform.children)
			{
				Copy(child.gameObject, go.transform, map, made);
			}
			return go;
		}

		static void CopyFields(object from, object to, Func<Object, Object> remap)
		{
			if (from is Behaviour)
			{
				((Behaviour)to).m_enabled = ((Behaviour)from).m_enabled;
			}
			foreach (FieldInfo f in Engine.Fields(from.GetType()))
			{
				f.SetValue(to, Value(f.GetValue(from), f.FieldType, remap, Engine.IsStub(f.DeclaringType)));
			}
		}

		static object Value(object v, Type type, Func<Object, Object> remap, bool stub)
		{
			if (v == null)
			{
				return stub ? null : Engine.Empty(type);
			}
			if (v is Object)
			{
				return remap((Object)v);
			}
			Type e = Engine.ElementType(v.GetType());
			if (e != null)
			{
				IList items = (IList)v;
				IList copy = v is Array ? (IList)Array.CreateInstance(e, items.Count) : (IList)Activator.CreateInstance(v.GetType());
				for (int i = 0; i < items.Count; i++)
				{
					object x = Value(items[i], e, remap, stub);
					if (v is Array)
					{
						copy[i] = x;
					}
					else
					{
						copy.Add(x);
					}
				}
				return copy;
			}
			Type t = v.GetType();
			if (!stub && t.IsClass && t != typeof(string) && !Engine.IsStub(t))
			{
				object copy = Activator.CreateInstance(t, true);
				CopyFields(v, copy, remap);
				return copy;
			}
			return v;
		}
	}
}
