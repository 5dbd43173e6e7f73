// Stand-in for the Unity engine (not rebuilt): cameras looking along their own +Z over the whole
// screen, and ray casts against box colliders. Nothing is rendered.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public int cullingMask = -1;
		public Color backgroundColor;
		public RenderTexture targetTexture;

		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		public float aspect { get { return (float)pixelWidth / pixelHeight; } }

		/// <summary>Half the view height at the given distance.</summary>
		private float HalfHeight(float distance)
		{
			return orthographic ? orthographicSize : distance * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
		}

		/// <summary>x and y from 0 to 1 across the view, z the distance from the camera.</summary>
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float half = HalfHeight(v.z);
			Vector3 local = new Vector3((v.x - 0.5f) * 2f * half * aspect, (v.y - 0.5f) * 2f * half, v.z);
			return transform.position + transform.rotation * local;
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 v = new Vector3(p.x / pixelWidth, p.y / pixelHeight, 0f);
			if(orthographic)
				return new Ray(ViewportToWorldPoint(v), transform.rotation * Vector3.forward);
			v.z = 1f;
			return new Ray(transform.position, ViewportToWorldPoint(v) - transform.position);
		}

		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (world - transform.position);
			float half = HalfHeight(local.z);
			return new Vector3((local.x / (2f * half * aspect) + 0.5f) * pixelWidth, (local.y / (2f * half) + 0.5f) * pixelHeight, local.z);
		}
	}

	public class Collider : Component
	{
	}

	/// <summary>An axis-aligned box at its object's position, its size times the object's scale.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			return Raycast(ray, out hit, maxDistance, -1);
		}

		/// <summary>The nearest box of an active object on one of the mask's layers.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = new RaycastHit();
			float nearest = maxDistance;
			foreach(BoxCollider box in Engine.objects.Where(o => o.activeInHierarchy && (layerMask & (1 << o.layer)) != 0).SelectMany(o => o.components).OfType<BoxCollider>())
			{
				Vector3 c = box.transform.position, s = Vector3.Scale(box.size, box.transform.lossyScale);
				float enter = 0f, exit = float.PositiveInfinity;
				float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
				float[] lo = { c.x - Math.Abs(s.x) / 2, c.y - Math.Abs(s.y) / 2, c.z - Math.Abs(s.z) / 2 };
				float[] hi = { c.x + Math.Abs(s.x) / 2, c.y + Math.Abs(s.y) / 2, c.z + Math.Abs(s.z) / 2 };
				for(int i = 0; i < 3; i++)
				{
					if(d[i] == 0f)
					{
						if(o[i] < lo[i] || o[i] > hi[i])
							exit = -1f;
						continue;
					}
					float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if(enter <= exit && enter <= nearest)
				{
					nearest = enter;
					hit.collider = box;
				}
			}
			return hit.collider != null;
		}
	}
}
