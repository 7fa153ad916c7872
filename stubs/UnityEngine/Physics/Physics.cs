// Stand-in of the engine's API: Physics. Raycast, Linecast, SphereCast and OverlapSphere are geometric queries against
// the enabled colliders of active scene objects; nothing moves bodies or finds contacts. Mouse events on objects, and
// the collisions and trigger contacts the player reports (StandInCollide, StandInTrigger), reach the game from here.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Physics
	{
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
		public const int AllLayers = -1;

		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		static readonly HashSet<KeyValuePair<Collider, Collider>> ignored = new HashSet<KeyValuePair<Collider, Collider>>();
		static GameObject mouseOver, mouseDown;
		static readonly List<KeyValuePair<GameObject, GameObject>> contacts = new List<KeyValuePair<GameObject, GameObject>>();

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Cast(new Ray(origin, direction), 0, out hitInfo, distance, layerMask);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Cast(ray, 0, out hitInfo, distance, layerMask);
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers)
		{
			return Cast(new Ray(start, end - start), 0, out hitInfo, (end - start).magnitude, layerMask);
		}

		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Cast(new Ray(origin, direction), radius, out hitInfo, distance, layerMask);
		}

		// As the engine of this version does: tests the sphere against the colliders' bounding boxes.
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider c in Colliders(layerMask))
			{
				Bounds b = c.bounds;
				Vector3 p = Vector3.Max(b.min, Vector3.Min(b.max, position));
				if ((p - position).sqrMagnitude <= radius * radius)
				{
					found.Add(c);
				}
			}
			return found.ToArray();
		}

		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
		{
			KeyValuePair<Collider, Collider> a = new KeyValuePair<Collider, Collider>(collider1, collider2), b = new KeyValuePair<Collider, Collider>(collider2, collider1);
			if (ignore)
			{
				ignored.Add(a);
				ignored.Add(b);
			}
			else
			{
				ignored.Remove(a);
				ignored.Remove(b);
			}
		}

		static List<Collider> Colliders(int layerMask)
		{
			List<Collider> list = new List<Collider>();
			foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
			{
				Collider c = o as Collider;
				if (c != null && c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0)
				{
					list.Add(c);
				}
			}
			return list;
		}

		// The nearest collider the ray (or a sphere of that radius moved along it) meets within distance; a collider
		// the ray starts inside is not hit.
		static bool Cast(Ray ray, float radius, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			ray = new Ray(ray.origin, ray.direction.normalized);
			bool any = false;
			foreach (Collider c in Colliders(layerMask))
			{
				RaycastHit h;
				if (c.StandInCast(ray, radius, out h) && h.distance <= distance && (!any || h.distance < hitInfo.distance))
				{
					hitInfo = h;
					any = true;
				}
			}
			return any;
		}

		static GameObject Receiver(Collider c)
		{
			Rigidbody r = c.attachedRigidbody;
			return r != null ? r.gameObject : c.gameObject;
		}

		static void Send(GameObject go, string message)
		{
			if (go != null)
			{
				go.SendMessage(message, SendMessageOptions.DontRequireReceiver);
			}
		}

		// Called by the runtime each frame before Update: the ray from Camera.main through the mouse picks the nearest
		// collider; its rigidbody's object (or its own) gets the OnMouse* messages as the engine sends them.
		internal static void StandInMouseEvents()
		{
			Camera cam = Camera.main;
			GameObject over = null;
			RaycastHit hit;
			if (cam != null && Cast(cam.ScreenPointToRay(Input.mousePosition), 0, out hit, cam.farClipPlane, cam.cullingMask & DefaultRaycastLayers))
			{
				over = Receiver(hit.collider);
			}
			if (Input.GetMouseButtonDown(0))
			{
				mouseDown = over;
				Send(over, "OnMouseDown");
			}
			else if (Input.GetMouseButtonUp(0))
			{
				Send(mouseDown, "OnMouseUp");
				mouseDown = null;
			}
			else if (Input.GetMouseButton(0))
			{
				Send(mouseDown, "OnMouseDrag");
			}
			if (over != mouseOver)
			{
				Send(mouseOver, "OnMouseExit");
				Send(over, "OnMouseEnter");
			}
			mouseOver = over;
			Send(over, "OnMouseOver");
		}

		static Collider ColliderOf(GameObject go)
		{
			Collider c = go.GetComponent<Collider>();
			return c != null ? c : go.GetComponentInChildren<Collider>();
		}

		// The player's report of a collision between a and b at that speed: OnCollisionEnter to both sides, each Collision
		// naming the other side, relativeVelocity of that size along the line from a to b, one contact between them.
		public static void StandInCollide(GameObject a, GameObject b, float speed)
		{
			Collider ca = ColliderOf(a), cb = ColliderOf(b);
			if (ca != null && cb != null && ignored.Contains(new KeyValuePair<Collider, Collider>(ca, cb)))
			{
				return;
			}
			Vector3 pa = ca != null ? ca.bounds.center : a.transform.position, pb = cb != null ? cb.bounds.center : b.transform.position;
			Vector3 dir = (pb - pa).normalized;
			Vector3 point = (pa + pb) * 0.5f;
			a.SendMessage("OnCollisionEnter", Collision.StandInMake(ca, cb, b, dir * speed, point), SendMessageOptions.DontRequireReceiver);
			b.SendMessage("OnCollisionEnter", Collision.StandInMake(cb, ca, a, -dir * speed, point), SendMessageOptions.DontRequireReceiver);
		}

		// The player's report of a and b touching as triggers: OnTriggerEnter(the other's collider) to both; the contact
		// lasts until StandInUntrigger or until either leaves the scene.
		public static void StandInTrigger(GameObject a, GameObject b)
		{
			TriggerMessage(a, b, "OnTriggerEnter");
			contacts.Add(new KeyValuePair<GameObject, GameObject>(a, b));
		}

		// The player's report of a and b parting: OnTriggerExit to both, where they touched.
		public static bool StandInUntrigger(GameObject a, GameObject b)
		{
			if (contacts.RemoveAll(p => p.Key == a && p.Value == b || p.Key == b && p.Value == a) == 0)
			{
				return false;
			}
			TriggerMessage(a, b, "OnTriggerExit");
			return true;
		}

		// Called by the runtime on each physics step: OnTriggerStay to both sides of each contact that lasts.
		internal static void StandInStep()
		{
			contacts.RemoveAll(p => p.Key == null || p.Value == null);
			foreach (KeyValuePair<GameObject, GameObject> p in contacts.ToArray())
			{
				TriggerMessage(p.Key, p.Value, "OnTriggerStay");
			}
		}

		static void TriggerMessage(GameObject a, GameObject b, string message)
		{
			Collider ca = ColliderOf(a), cb = ColliderOf(b);
			a.SendMessage(message, cb, SendMessageOptions.DontRequireReceiver);
			b.SendMessage(message, ca, SendMessageOptions.DontRequireReceiver);
		}
	}
}
