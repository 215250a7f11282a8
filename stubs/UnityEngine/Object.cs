// Stand-in for the Unity engine: the object model (objects, game objects, components, transforms)
// with only the members that this project's scripts, its example host and its tests call.
using System.Collections.Generic;
using Numerics = System.Numerics;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		internal bool _destroyed;

		/// <summary>
		/// Takes a game object, with its children and components, or a single component out of the
		/// live scene; from then on it compares equal to null.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform._children.ToArray())
				{
					Destroy(child.gameObject);
				}
				go.transform.SetParent(null);
				foreach (Component component in go._components.ToArray())
				{
					Destroy(component);
				}
				Engine._objects.Remove(go);
			}
			else if (obj is Component component)
			{
				component.gameObject._components.Remove(component);
				Engine._components.Remove(component);
			}
			obj._destroyed = true;
		}

		/// <summary>
		/// Copies the object that holds original, with its components, as a new active object
		/// named "&lt;name&gt;(Clone)", and returns the copy of original.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			copy.transform.localScale = source.transform.localScale;

			Object result = copy;
			foreach (Component component in source._components)
			{
				if (!(component is Transform))
				{
					Component clone = (Component)component.MemberwiseClone();
					clone._awake = false;
					clone._started = false;
					copy.Attach(clone);
					if (ReferenceEquals(component, original))
					{
						result = clone;
					}
				}
			}
			return (T)result;
		}

		public static bool operator ==(Object a, Object b)
		{
			// A destroyed object counts as null, as in Unity.
			bool aMissing = a is null || a._destroyed;
			bool bMissing = b is null || b._destroyed;
			if (aMissing || bMissing)
			{
				return aMissing == bMissing;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();

		bool _activeSelf = true;

		Transform _transform;

		public GameObject(string name)
		{
			this.name = name;
			_transform = new Transform();
			_transform.gameObject = this;
			_components.Add(_transform);
			Engine._objects.Add(this);
		}

		public Transform transform
		{
			get
			{
				return _transform;
			}
		}

		public bool activeSelf
		{
			get
			{
				return _activeSelf;
			}
		}

		public bool activeInHierarchy
		{
			get
			{
				return _activeSelf && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy);
			}
		}

		public void SetActive(bool value)
		{
			_activeSelf = value;
			Engine.Wake(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			Attach(component);
			return component;
		}

		internal void Attach(Component component)
		{
			component.gameObject = this;
			_components.Add(component);
			Engine._components.Add(component);
			Engine.Wake(this);
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component component in _components)
			{
				if (component is T found)
				{
					return found;
				}
			}
			return null;
		}

		public T[] GetComponents<T>() where T : Component
		{
			return _components.FindAll(component => component is T).ConvertAll(component => (T)component).ToArray();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T found = GetComponent<T>();
			for (int i = 0; found == null && i < _transform._children.Count; i++)
			{
				found = _transform._children[i].gameObject.GetComponentInChildren<T>();
			}
			return found;
		}

		/// <summary>
		/// Finds a live object by name among those active in the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			return Engine._objects.Find(go => go.name == name && go.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		internal bool _awake;
		internal bool _started;

		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get
			{
				return gameObject.transform;
			}
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>() where T : Component
		{
			return gameObject.GetComponents<T>();
		}
	}

	public class MonoBehaviour : Component
	{
	}

	public enum Space
	{
		World
	}

	public class Transform : Component
	{
		internal readonly List<Transform> _children = new List<Transform>();

		Transform _parent;

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get
			{
				return _parent;
			}
		}

		internal Numerics.Matrix4x4 localToWorld
		{
			get
			{
				Numerics.Matrix4x4 local = Numerics.Matrix4x4.CreateScale(localScale.numerics)
					* Numerics.Matrix4x4.CreateFromQuaternion(localRotation._value)
					* Numerics.Matrix4x4.CreateTranslation(localPosition.numerics);
				return _parent == null ? local : local * _parent.localToWorld;
			}
		}

		public Matrix4x4 worldToLocalMatrix
		{
			get
			{
				Numerics.Matrix4x4 inverse;
				Numerics.Matrix4x4.Invert(localToWorld, out inverse);
				return new Matrix4x4 { _value = inverse };
			}
		}

		public Vector3 position
		{
			get
			{
				return TransformPoint(Vector3.zero);
			}
			set
			{
				localPosition = _parent == null ? value : new Vector3(Numerics.Vector3.Transform(value.numerics, _parent.worldToLocalMatrix._value));
			}
		}

		public Quaternion rotation
		{
			get
			{
				return _parent == null ? localRotation : _parent.rotation * localRotation;
			}
		}

		/// <summary>
		/// Rotates by angle degrees about the given axis of this transform's own space.
		/// </summary>
		public void Rotate(Vector3 axis, float angle)
		{
			localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
		}

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position = position + translation;
		}

		/// <summary>
		/// Keeps the local position, rotation and scale, now taken relative to the new parent.
		/// </summary>
		public void SetParent(Transform parent)
		{
			if (_parent != null)
			{
				_parent._children.Remove(this);
			}
			_parent = parent;
			if (parent != null)
			{
				parent._children.Add(this);
				Engine.Wake(gameObject);
			}
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			return new Vector3(Numerics.Vector3.Transform(point.numerics, localToWorld));
		}
	}
}
