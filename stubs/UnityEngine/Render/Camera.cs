// Stand-in of the engine's API: Camera. Perspective math on the camera's transform; screen points have their origin at
// the bottom left and the size of Screen.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000;
		public int cullingMask = -1;

		public float aspect
		{
			get { return (float)Screen.width / Screen.height; }
		}

		// The first enabled camera on an active object tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (Object o in Object.FindObjectsOfType(typeof(Camera)))
				{
					Camera c = o as Camera;
					if (c != null && c.enabled && c.CompareTag("MainCamera"))
					{
						return c;
					}
				}
				return null;
			}
		}

		// The old name of main.
		public static Camera mainCamera
		{
			get { return main; }
		}

		float TanHalf()
		{
			return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			float t = TanHalf();
			Vector3 local = new Vector3((position.x / Screen.width * 2 - 1) * t * aspect, (position.y / Screen.height * 2 - 1) * t, 1);
			Quaternion rot = transform.rotation;
			return new Ray(transform.position + rot * (local * nearClipPlane), rot * local);
		}

		// x and y in pixels, z the distance in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float t = TanHalf();
			return new Vector3((local.x / (local.z * t * aspect) + 1) * 0.5f * Screen.width, (local.y / (local.z * t) + 1) * 0.5f * Screen.height, local.z);
		}
	}
}
