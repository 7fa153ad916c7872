// Stand-in of the engine: the scene lists, component lifecycle, messages by reflection, coroutines and destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.StandIn
{
	internal static class Engine
	{
		internal static GameObject attaching;
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<Component> components = new List<Component>();
		internal static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<Action> deferred = new List<Action>();
		internal static string pendingLevel;
		internal static int building;

		internal class Invocation
		{
			internal MonoBehaviour owner;
			internal string method;
			internal float at, repeat;
		}

		internal static Component Attach(GameObject go, Type type)
		{
			GameObject before = attaching;
			attaching = go;
			try
			{
				Component c = (Component)Activator.CreateInstance(type, true);
				c.go = go;
				go.comps.Add(c);
				if (!go.isAsset)
				{
					components.Add(c);
				}
				return c;
			}
			finally
			{
				attaching = before;
			}
		}

		internal static List<Transform> Tree(Transform root)
		{
			List<Transform> all = new List<Transform> { root };
			for (int i = 0; i < all.Count; i++)
			{
				all.AddRange(all[i].children);
			}
			return all;
		}

		internal static T[] Cast<T>(Component[] cs) where T : Component { return Array.ConvertAll(cs, c => (T)c); }

		// ---- lifecycle ----
		internal static bool Alive(MonoBehaviour mb) { return !mb.destroyed && mb.go.InScene; }

		// Awake once the object is active in the scene, then OnEnable/OnDisable as the enabled state changes.
		internal static void Wake(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (building > 0 || mb == null || mb.destroyed)
			{
				return;
			}
			bool alive = mb.go.InScene;
			if (alive && !mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake", null);
				alive = Alive(mb);
			}
			bool on = alive && mb.m_enabled;
			if (on != mb.isOn)
			{
				mb.isOn = on;
				Call(mb, on ? "OnEnable" : "OnDisable", null);
			}
			if (!alive)
			{
				coroutines.FindAll(co => co.owner == mb).ForEach(co => co.done = true);
			}
		}

		internal static void Refresh(GameObject go)
		{
			if (building == 0)
			{
				foreach (Transform t in Tree(go.transform))
				{
					t.gameObject.comps.ToArray().ForEachItem(Wake);
				}
			}
		}

		static void ForEachItem<T>(this T[] items, Action<T> a) { foreach (T i in items) a(i); }

		internal static void Start(MonoBehaviour mb)
		{
			if (!mb.started)
			{
				mb.started = true;
				Call(mb, "Start", null);
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (o == null)
			{
				return;
			}
			GameObject go = o as GameObject;
			Component comp = o as Component;
			// A Transform passed here matches none of the branches below and is left as it is,
			// while Unity refuses to destroy a Transform and logs an error.
			if (go != null)
			{
				List<Transform> tree = Tree(go.transform);
				tree.ForEach(t => t.gameObject.dying = true);
				foreach (Transform t in tree)
				{
					t.gameObject.comps.ToArray().ForEachItem(Wake);
				}
				foreach (Transform t in tree)
				{
					t.gameObject.comps.ToArray().ForEachItem(c => Gone(c, false));
					t.gameObject.destroyed = true;
					scene.Remove(t.gameObject);
				}
				Transform p = go.transform.m_parent;
				if ((object)p != null)
				{
					p.children.Remove(go.transform);
				}
			}
			else if (comp != null && !(comp is Transform))
			{
				MonoBehaviour mb = comp as MonoBehaviour;
				if (mb != null && mb.isOn)
				{
					mb.isOn = false;
					Call(mb, "OnDisable", null);
				}
				Gone(comp, true);
			}
			else if (comp == null)
			{
				o.destroyed = true;
			}
		}

		static void Gone(Component c, bool detach)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && mb.awoken)
			{
				Call(mb, "OnDestroy", null);
			}
			c.destroyed = true;
			components.Remove(c);
			if (detach)
			{
				c.go.comps.Remove(c);
			}
			if (mb != null)
			{
				coroutines.FindAll(co => co.owner == mb).ForEach(co => co.done = true);
				invokes.RemoveAll(i => i.owner == mb);
			}
		}

		internal static void DestroyDue()
		{
			List<KeyValuePair<Object, float>> due = destroys.FindAll(d => d.Value <= Time.time + 1e-4f);
			destroys.RemoveAll(d => d.Value <= Time.time + 1e-4f);
			due.ForEach(d => DestroyNow(d.Key));
		}

		// ---- serialized fields (public or [SerializeField], of a type the engine's serializer keeps) ----
		static Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

		internal static bool IsStub(Type t) { return t.Assembly == typeof(Object).Assembly; }

		internal static List<FieldInfo> Fields(Type type)
		{
			List<FieldInfo> list;
			if (fieldCache.TryGetValue(type, out list))
			{
				return list;
			}
			list = new List<FieldInfo>();
			for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component)
				&& t != typeof(ScriptableObject) && t != typeof(Object) && t != typeof(object) && t != null; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false))
					{
						continue;
					}
					if (IsStub(t) ? f.IsPublic || IsPublicAutoProperty(t, f) : (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType))
					{
						list.Add(f);
					}
				}
			}
			fieldCache[type] = list;
			return list;
		}

		static bool IsPublicAutoProperty(Type t, FieldInfo f)
		{
			if (!f.Name.StartsWith("<") || !f.Name.EndsWith(">k__BackingField"))
			{
				return false;
			}
			PropertyInfo p = t.GetProperty(f.Name.Substring(1, f.Name.Length - 17), BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
			return p != null && p.GetSetMethod() != null;
		}

		internal static Type ElementType(Type t)
		{
			if (t.IsArray && t.GetArrayRank() == 1)
			{
				return t.GetElementType();
			}
			return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
		}

		static bool Serializable(Type t)
		{
			Type e = ElementType(t);
			if (e != null)
			{
				return ElementType(e) == null && Serializable(e);
			}
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| IsStub(t) && !typeof(Delegate).IsAssignableFrom(t)
				|| t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType && t.Assembly != typeof(object).Assembly;
		}

		// The serializer fills null string, array and List fields of a new script.
		internal static void Fill(object o)
		{
			if (!(o is MonoBehaviour) && !(o is ScriptableObject))
			{
				return;
			}
			foreach (FieldInfo f in Fields(o.GetType()))
			{
				if (f.GetValue(o) == null)
				{
					f.SetValue(o, Empty(f.FieldType));
				}
			}
		}

		internal static object Empty(Type t)
		{
			if (t == typeof(string))
			{
				return string.Empty;
			}
			if (t.IsArray)
			{
				return Array.CreateInstance(t.GetElementType(), 0);
			}
			return ElementType(t) != null ? Activator.CreateInstance(t) : null;
		}

		// ---- messages ----
		static Dictionary<Tuple<Type, string, int>, MethodInfo> methodCache = new Dictionary<Tuple<Type, string, int>, MethodInfo>();

		// The script's own method of that name (any access level), as the engine finds it.
		internal static MethodInfo Method(Type type, string name, int argc)
		{
			Tuple<Type, string, int> key = Tuple.Create(type, name, argc);
			MethodInfo found;
			if (methodCache.TryGetValue(key, out found))
			{
				return found;
			}
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject)
				&& t != typeof(object); t = t.BaseType)
			{
				MethodInfo none = null;
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && !m.IsGenericMethod)
					{
						int n = m.GetParameters().Length;
						if (n == argc)
						{
							found = m;
						}
						else if (n == 0)
						{
							none = m;
						}
					}
				}
				found = found ?? none;
			}
			methodCache[key] = found;
			return found;
		}

		// Calls the named callback if the object has it; exceptions are reported and the frame goes on.
		internal static bool Call(Object target, string name, object[] args)
		{
			MethodInfo m = Method(target.GetType(), name, args == null ? 0 : args.Length);
			if (m == null)
			{
				return false;
			}
			try
			{
				object r = m.Invoke(target, m.GetParameters().Length == 0 ? null : args);
				MonoBehaviour mb = target as MonoBehaviour;
				if (r is IEnumerator && mb != null)
				{
					StartCoroutine(mb, (IEnumerator)r, null);
				}
			}
			catch (Exception e)
			{
				Report(e);
			}
			return true;
		}

		internal static void Report(Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null)
			{
				e = e.InnerException;
			}
			Runtime.Exceptions.Add(e);
			Console.WriteLine("Exception: " + e.GetType().FullName + ": " + e.Message);
			// Only the first line of the stack trace is printed here, while Unity's console keeps
			// the whole trace.
			string trace = e.StackTrace ?? string.Empty;
			int nl = trace.IndexOf('\n');
			Console.WriteLine((nl < 0 ? trace : trace.Substring(0, nl)).Trim());
		}

		internal static void Send(List<GameObject> targets, string name, object value, SendMessageOptions options)
		{
			object[] args = value == null ? null : new object[] { value };
			bool received = false;
			foreach (GameObject go in targets)
			{
				if (!go.InScene)
				{
					continue;
				}
				foreach (Component c in go.comps.ToArray())
				{
					if (c is MonoBehaviour && !c.destroyed)
					{
						received |= Call(c, name, args) || args == null && Call(c, name, new object[] { null });
					}
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + name + " has no receiver!");
			}
		}

		internal static void Send(GameObject[] targets, string name, object value, SendMessageOptions options)
		{
			Send(new List<GameObject>(targets), name, value, options);
		}

		// ---- coroutines and invokes ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (!Alive(owner))
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = owner, routine = routine, method = method };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			try
			{
				if (!co.routine.MoveNext())
				{
					co.done = true;
					return;
				}
			}
			catch (Exception e)
			{
				Report(e);
				co.done = true;
				return;
			}
			co.wait = co.routine.Current;
			co.frame = Runtime.FrameCount;
			WaitForSeconds w = co.wait as WaitForSeconds;
			co.until = w != null ? Time.time + w.seconds : 0f;
		}

		// fixedStep: those waiting for FixedUpdate; otherwise those waiting a frame, for seconds or for a coroutine.
		internal static void RunCoroutines(bool fixedStep)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || co.frame >= Runtime.FrameCount && !(co.wait is Coroutine))
				{
					continue;
				}
				Coroutine inner = co.wait as Coroutine;
				bool ready = co.wait is WaitForFixedUpdate ? fixedStep
					: !fixedStep && (inner != null ? inner.done : Time.time + 1e-4f >= co.until);
				if (ready)
				{
					Step(co);
				}
			}
			coroutines.RemoveAll(co => co.done);
			if (!fixedStep)
			{
				foreach (Invocation i in invokes.ToArray())
				{
					if (i.at > Time.time + 1e-4f || !invokes.Contains(i))
					{
						continue;
					}
					if (i.repeat > 0f)
					{
						i.at += i.repeat;
					}
					else
					{
						invokes.Remove(i);
					}
					if (Alive(i.owner))
					{
						Call(i.owner, i.method, null);
					}
				}
			}
		}
	}
}
