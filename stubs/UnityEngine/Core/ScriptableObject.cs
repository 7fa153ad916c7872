// Stand-in of the engine's API: ScriptableObject (made by CreateInstance; Awake and OnEnable run at once).
using System;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject o = (ScriptableObject)Activator.CreateInstance(type, true);
			Engine.Fill(o);
			Engine.Call(o, "Awake", null);
			Engine.Call(o, "OnEnable", null);
			return o;
		}

		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
	}
}
