// Stand-in for the Unity engine: vectors, rotations, colours, random numbers and ray casts, on
// .NET's System.Numerics, with only the members that this project's scripts, its example host and
// its tests call.
using System;
using Numerics = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static readonly Vector2 zero = new Vector2(0, 0);

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0);
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		internal Vector3(Numerics.Vector3 v) : this(v.X, v.Y, v.Z)
		{
		}

		internal Numerics.Vector3 numerics
		{
			get
			{
				return new Numerics.Vector3(x, y, z);
			}
		}

		public static readonly Vector3 zero = new Vector3(0, 0, 0);
		public static readonly Vector3 one = new Vector3(1, 1, 1);
		public static readonly Vector3 up = new Vector3(0, 1, 0);
		public static readonly Vector3 forward = new Vector3(0, 0, 1);

		public Vector3 normalized
		{
			get
			{
				// Normalizing a zero vector gives NaN components here, while Unity returns
				// Vector3.zero for any vector too short to normalize.
				return new Vector3(Numerics.Vector3.Normalize(numerics));
			}
		}

		public float sqrMagnitude
		{
			get
			{
				return numerics.LengthSquared();
			}
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.numerics + b.numerics);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.numerics - b.numerics);
		}

		public static Vector3 operator *(Vector3 v, float d)
		{
			return new Vector3(v.numerics * d);
		}

		// Equal within a hair, as in Unity.
		public static bool operator ==(Vector3 a, Vector3 b)
		{
			return (a - b).sqrMagnitude < 1e-10f;
		}

		public static bool operator !=(Vector3 a, Vector3 b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Vector3 v && this == v;
		}

		public override int GetHashCode()
		{
			return numerics.GetHashCode();
		}
	}

	public struct Quaternion
	{
		internal Numerics.Quaternion _value;

		public static Quaternion identity
		{
			get
			{
				return new Quaternion { _value = Numerics.Quaternion.Identity };
			}
		}

		/// <summary>
		/// Rotates about z, then x, then y, in degrees.
		/// </summary>
		public static Quaternion Euler(Vector3 euler)
		{
			return new Quaternion { _value = Numerics.Quaternion.CreateFromYawPitchRoll(euler.y * Mathf.Deg2Rad, euler.x * Mathf.Deg2Rad, euler.z * Mathf.Deg2Rad) };
		}

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			return new Quaternion { _value = Numerics.Quaternion.CreateFromAxisAngle(axis.normalized.numerics, angle * Mathf.Deg2Rad) };
		}

		/// <summary>
		/// Turns forward (z) onto the given direction, keeping up as near to y as it can.
		/// </summary>
		public static Quaternion LookRotation(Vector3 forward)
		{
			// A zero direction turns into NaN here, while Unity logs a message and returns the
			// identity rotation.
			Numerics.Vector3 z = forward.normalized.numerics;
			Numerics.Vector3 x = Numerics.Vector3.Cross(Numerics.Vector3.UnitY, z);
			// Looking straight up or down leaves x as it is.
			x = x.LengthSquared() < 1e-12f ? Numerics.Vector3.UnitX : Numerics.Vector3.Normalize(x);
			Numerics.Vector3 y = Numerics.Vector3.Cross(z, x);
			Numerics.Matrix4x4 basis = new Numerics.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1);
			return new Quaternion { _value = Numerics.Quaternion.CreateFromRotationMatrix(basis) };
		}

		/// <summary>
		/// Rotates by b, then by a.
		/// </summary>
		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion { _value = a._value * b._value };
		}
	}

	public struct Matrix4x4
	{
		internal Numerics.Matrix4x4 _value;

		public static bool operator ==(Matrix4x4 a, Matrix4x4 b)
		{
			return a._value == b._value;
		}

		public static bool operator !=(Matrix4x4 a, Matrix4x4 b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Matrix4x4 m && this == m;
		}

		public override int GetHashCode()
		{
			return _value.GetHashCode();
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static readonly Color white = new Color(1, 1, 1, 1);
		public static readonly Color red = new Color(1, 0, 0, 1);
		public static readonly Color green = new Color(0, 1, 0, 1);
		public static readonly Color blue = new Color(0, 0, 1, 1);
	}

	public static class Mathf
	{
		public const float Deg2Rad = MathF.PI / 180;

		public static int Clamp(int value, int min, int max)
		{
			// Math.Clamp throws when min is greater than max, while Unity's Mathf.Clamp returns a
			// value without throwing.
			return Math.Clamp(value, min, max);
		}

		public static float Sin(float f)
		{
			return MathF.Sin(f);
		}
	}

	public static class Random
	{
		static readonly System.Random _random = new System.Random();

		/// <summary>
		/// A whole number from min up to, but not including, max.
		/// </summary>
		public static int Range(int min, int max)
		{
			// System.Random.Next throws when min is greater than max, while Unity's Random.Range
			// does not throw in that case.
			return _random.Next(min, max);
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public static class Physics
	{
		/// <summary>
		/// Finds the nearest hit on either face of the triangles of every mesh collider whose
		/// object is active.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit { distance = float.PositiveInfinity };
			foreach (Component component in Engine._components)
			{
				MeshCollider collider = component as MeshCollider;
				if (collider == null || collider.sharedMesh == null || !collider.gameObject.activeInHierarchy)
				{
					continue;
				}

				Numerics.Matrix4x4 localToWorld = collider.transform.localToWorld;
				Vector3[] vertices = collider.sharedMesh.vertices;
				int[] triangles = collider.sharedMesh.triangles;
				for (int i = 0; i + 2 < triangles.Length; i += 3)
				{
					float distance = Intersect(ray,
						Numerics.Vector3.Transform(vertices[triangles[i]].numerics, localToWorld),
						Numerics.Vector3.Transform(vertices[triangles[i + 1]].numerics, localToWorld),
						Numerics.Vector3.Transform(vertices[triangles[i + 2]].numerics, localToWorld));
					if (distance < hitInfo.distance)
					{
						hitInfo.distance = distance;
						hitInfo.collider = collider;
					}
				}
			}

			if (hitInfo.collider == null)
			{
				return false;
			}
			hitInfo.point = ray.origin + ray.direction * hitInfo.distance;
			return true;
		}

		// Moller-Trumbore: the distance along the ray to triangle abc, or infinity for a miss.
		static float Intersect(Ray ray, Numerics.Vector3 a, Numerics.Vector3 b, Numerics.Vector3 c)
		{
			Numerics.Vector3 direction = ray.direction.numerics;
			Numerics.Vector3 edge1 = b - a;
			Numerics.Vector3 edge2 = c - a;
			Numerics.Vector3 p = Numerics.Vector3.Cross(direction, edge2);
			float determinant = Numerics.Vector3.Dot(edge1, p);
			// Taking the absolute value lets a ray hit a triangle from behind, while Unity's
			// raycasts skip mesh back faces by default.
			if (MathF.Abs(determinant) < 1e-9f)
			{
				return float.PositiveInfinity;
			}

			Numerics.Vector3 s = ray.origin.numerics - a;
			float u = Numerics.Vector3.Dot(s, p) / determinant;
			Numerics.Vector3 q = Numerics.Vector3.Cross(s, edge1);
			float v = Numerics.Vector3.Dot(direction, q) / determinant;
			float distance = Numerics.Vector3.Dot(edge2, q) / determinant;
			if (u < 0 || v < 0 || u + v > 1 || distance < 0)
			{
				return float.PositiveInfinity;
			}
			return distance;
		}
	}
}
