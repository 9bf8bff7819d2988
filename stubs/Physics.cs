// A plain stand-in of the Unity engine: transforms, colliders, ray casts and the camera. There is no
// physics simulation and no contact detection: a host delivers trigger and collision messages.
using System;
using System.Linq;
using Quaternion = System.Numerics.Quaternion;

namespace UnityEngine
{
	/// <summary>No parenting: local and world position and rotation are the same.</summary>
	public class Transform : Component
	{
		public Vector3 position;
		Quaternion rotation = Quaternion.Identity;

		public Vector3 localPosition { get => position; set => position = value; }

		/// <summary>Unity's Euler angles in degrees, 0..360, applied Z, then X, then Y.</summary>
		public Vector3 eulerAngles
		{
			get
			{
				Vector3 f = forward, r = right, u = up;
				return new Vector3(Degrees(MathF.Asin(Math.Clamp(-f.y, -1f, 1f))), Degrees(MathF.Atan2(f.x, f.z)), Degrees(MathF.Atan2(r.y, u.y)));
			}
			set { rotation = Euler(value.x, value.y, value.z); }
		}

		public Vector3 localEulerAngles { get => eulerAngles; set => eulerAngles = value; }
		public Vector3 forward => TransformDirection(Vector3.forward);
		public Vector3 right => TransformDirection(new Vector3(1, 0, 0));
		public Vector3 up => TransformDirection(Vector3.up);

		public void Rotate(float xAngle, float yAngle, float zAngle) { rotation *= Euler(xAngle, yAngle, zAngle); }
		public void Translate(float x, float y, float z) { position += TransformDirection(new Vector3(x, y, z)); }
		public Vector3 TransformDirection(Vector3 direction) => new Vector3(System.Numerics.Vector3.Transform(direction.numerics, rotation));

		static Quaternion Euler(float x, float y, float z) => Quaternion.CreateFromYawPitchRoll(y * Mathf.PI / 180, x * Mathf.PI / 180, z * Mathf.PI / 180);
		static float Degrees(float radians) => (radians * 180 / Mathf.PI % 360 + 360) % 360;
	}

	public class Collider : Component { }

	/// <summary>A box of the given size centred on its transform, unrotated.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	public class Rigidbody : Component
	{
		public bool useGravity = true;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public struct ContactPoint
	{
		public Collider thisCollider, otherCollider;
		public Vector3 point, normal;
	}

	public class Collision
	{
		public GameObject gameObject;
		public ContactPoint[] contacts = new ContactPoint[0];
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray.origin, ray.direction, out hitInfo);

		/// <summary>The nearest box of an active object; a ray that starts inside a box does not hit it.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			hitInfo = default;
			Vector3 d = direction.normalized;
			foreach (BoxCollider box in Engine.objects.OfType<BoxCollider>().Where(b => b.gameObject.activeSelf))
			{
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				for (int i = 0; i < 3; i++)
				{
					float offset = origin[i] - box.transform.position[i], half = box.size[i] / 2;
					float t1 = (-half - offset) / d[i], t2 = (half - offset) / d[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near > 0 && near <= far && (hitInfo.collider == null || near < hitInfo.distance))
					hitInfo = new RaycastHit { point = origin + d * near, distance = near, collider = box };
			}
			return hitInfo.collider != null;
		}
	}

	/// <summary>Orthographic: orthographicSize is half the screen's height in world units.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public Ray ScreenPointToRay(Vector3 position)
		{
			float unit = 2 * orthographicSize / Screen.height;
			Vector3 origin = transform.position + transform.right * ((position.x - Screen.width / 2f) * unit) + transform.up * ((position.y - Screen.height / 2f) * unit);
			return new Ray(origin, transform.forward);
		}
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
	}
}
