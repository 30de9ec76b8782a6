// Stand-in for the Unity engine: scene objects, their components and transforms.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>Clones a prefab, with its components, into the scene.</summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject (source.name + "(Clone)");
			copy.tag = source.tag;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			// Each cloned component shares its arrays, lists and other reference fields with the
			// prefab's in this stub, while Unity gives the clone its own copies of serialized
			// arrays and lists.
			foreach (Component component in source.components)
				if (!(component is Transform))
					copy.Add (component.Clone ());
			return copy;
		}

		/// <summary>The object leaves the scene at the end of the frame.</summary>
		public static void Destroy (Object obj)
		{
			// A component passed here stays on its object in this stub, unlike Unity, which
			// removes it.
			Host.destroyed.Add (obj);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		public readonly List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			Host.scene.Add (this);
			transform = AddComponent<Transform> ();
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T ();
			// The editor keeps an empty string in a text field that the inspector leaves blank.
			foreach (FieldInfo field in typeof (T).GetFields (BindingFlags.Public | BindingFlags.Instance))
				if (field.FieldType == typeof (string) && field.GetValue (component) == null)
					field.SetValue (component, "");
			return (T)Add (component);
		}

		internal Component Add (Component component)
		{
			component.gameObject = this;
			components.Add (component);
			if (Host.scene.Contains (this))
				Host.Send (component, "Awake");
			return component;
		}

		public T GetComponent<T> () where T : Component
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			// An undefined tag gives an empty array in this stub, unlike Unity, which throws.
			return Host.scene.Where (o => o.tag == tag).ToArray ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}

		internal Component Clone ()
		{
			return (Component)MemberwiseClone ();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
	}

	public enum Space { World }

	/// <summary>Position and rotation, kept relative to the parent; no scale.</summary>
	public class Transform : Component
	{
		public Transform parent;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : parent.rotation.Inverse () * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : parent.rotation.Inverse () * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler (value); }
		}

		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Transform root { get { return parent == null ? this : parent.root; } }

		public Vector3 TransformDirection (Vector3 direction)
		{
			return rotation * direction;
		}

		public void Translate (Vector3 translation, Space relativeTo)
		{
			position += translation;
		}

		/// <summary>Turns by Euler angles in degrees about the object's own axes.</summary>
		public void Rotate (Vector3 eulers)
		{
			localRotation = localRotation * Quaternion.Euler (eulers);
		}

		/// <summary>Turns about a world axis through point, by degrees.</summary>
		public void RotateAround (Vector3 point, Vector3 axis, float angle)
		{
			Quaternion turn = Quaternion.Turn (axis, Quaternion.Radians (angle));
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}

		/// <summary>Turns about an axis of the object's own, by radians.</summary>
		public void RotateAroundLocal (Vector3 axis, float angle)
		{
			localRotation = localRotation * Quaternion.Turn (axis, angle);
		}
	}
}
