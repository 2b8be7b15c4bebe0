// Stand-in for Unity's engine (not Unity itself): colliders as axis-aligned boxes, raycasts,
// cameras with a perspective pick ray, and a navigation mesh that has never been baked.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		internal virtual Bounds LocalBounds { get { return new Bounds(Vector3.zero, Vector3.one); } }

		/// <summary>World box around the local box, scaled by the object's scale; rotation is ignored.</summary>
		public Bounds bounds
		{
			get
			{
				Vector3 size = Vector3.Scale(LocalBounds.size, transform.lossyScale);
				return new Bounds(transform.TransformPoint(LocalBounds.center), new Vector3(Math.Abs(size.x), Math.Abs(size.y), Math.Abs(size.z)));
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override Bounds LocalBounds { get { return new Bounds(center, size); } }
	}

	public class Mesh : Object
	{
		public Bounds bounds = new Bounds(Vector3.zero, Vector3.one);
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh = new Mesh();

		internal override Bounds LocalBounds { get { return sharedMesh.bounds; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(new Ray(origin, direction), out RaycastHit hit, maxDistance, layerMask);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
		}

		/// <summary>The nearest enabled collider on an active object whose layer is in the mask.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = new RaycastHit { distance = float.PositiveInfinity };
			foreach (GameObject go in UnityHost.objects)
			{
				if (go.destroyed || !go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
				foreach (Component c in go.components)
				{
					if (c is Collider col && col.enabled && col.bounds.IntersectRay(ray, out float d) && d <= maxDistance && d < hitInfo.distance)
					{
						hitInfo = new RaycastHit { collider = col, distance = d, point = ray.GetPoint(d) };
					}
				}
			}
			return hitInfo.collider != null;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public int cullingMask = -1;
		public Rect rect = new Rect(0, 0, 1, 1);
		public RenderTexture targetTexture;

		/// <summary>The first enabled camera tagged MainCamera on an active object.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in UnityHost.objects)
				{
					if (go.destroyed || !go.activeInHierarchy || go.tag != "MainCamera") continue;
					Camera cam = go.GetComponent<Camera>();
					if (cam != null && cam.enabled) return cam;
				}
				return null;
			}
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			float tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			float aspect = (float)Screen.width / Screen.height;
			Vector3 local = new Vector3((2 * position.x / Screen.width - 1) * tan * aspect, (2 * position.y / Screen.height - 1) * tan, 1);
			return new Ray(transform.position, transform.rotation * local);
		}

		/// <summary>Draws nothing: the stand-in renders nothing; the target texture stays blank.</summary>
		public void Render() { }
	}

	public class GUILayer : Behaviour { }

	public class AudioListener : Behaviour { }
}

namespace UnityEngine.AI
{
	public struct NavMeshHit
	{
		public Vector3 position;
	}

	/// <summary>No mesh is ever baked, so no position is found on it.</summary>
	public static class NavMesh
	{
		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
		{
			hit = new NavMeshHit { position = sourcePosition };
			return false;
		}
	}

	public class NavMeshAgent : Behaviour
	{
		bool onMesh;

		/// <summary>Unknown (infinite) until the agent has been warped onto a mesh.</summary>
		public float remainingDistance { get { return onMesh ? 0 : float.PositiveInfinity; } }

		public bool Warp(Vector3 position)
		{
			transform.position = position;
			onMesh = true;
			return true;
		}
	}
}
