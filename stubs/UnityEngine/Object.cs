// Stand-in of the Unity engine's object model (Object, GameObject, Component, MonoBehaviour,
// Transform), not Unity itself: only the members that the two programs call. Host.cs runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		/// <summary>
		/// A destroyed object converts to false, as Unity's does.
		/// </summary>
		public static implicit operator bool(Object exists)
		{
			return (object)exists != null && !exists.destroyed;
		}

		/// <summary>
		/// Prefabs are inactive objects; the copy is active, named NAME(Clone), and awake at once.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = ((GameObject)original).Copy();
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Host.Current.Awake(copy);
			return copy;
		}

		public static void Destroy(Object obj)
		{
			Host.Current.Destroy((GameObject)obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool kept;
		public string tag = "Untagged";

		/// <summary>
		/// A new object joins the loaded scene.
		/// </summary>
		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Host.Current.objects.Add(this);
		}

		GameObject()
		{
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public Transform transform
		{
			get { return (Transform)components[0]; }
		}

		public Collider collider
		{
			get { return GetComponent<Collider>(); }
		}

		public static GameObject Find(string name)
		{
			return Host.Current.objects.Find(o => o.active && !o.destroyed && o.name == name);
		}

		public void SetActive(bool value)
		{
			active = value;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		internal Component GetComponent(Type type)
		{
			return components.Find(type.IsInstanceOfType);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if(component is MonoBehaviour)
				(component as MonoBehaviour).FillPlaceholders();
			return component;
		}

		internal GameObject Copy()
		{
			GameObject copy = new GameObject();
			copy.name = name + "(Clone)";
			copy.tag = tag;
			foreach(Component component in components)
			{
				Component clone = component.Clone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			Host.Current.objects.Add(copy);
			return copy;
		}

		internal void Kill()
		{
			destroyed = true;
			foreach(Component component in components)
				component.destroyed = true;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public string tag
		{
			get { return gameObject.tag; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public AudioSource audio
		{
			get { return GetComponent<AudioSource>(); }
		}

		public Rigidbody rigidbody
		{
			get { return GetComponent<Rigidbody>(); }
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		internal Component Clone()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken;
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			Host.Current.StartCoroutine(this, routine);
		}

		public void StopAllCoroutines()
		{
			Host.Current.StopCoroutines(this);
		}

		/// <summary>
		/// A style, clip or picture field left empty gets a blank one named after the field, as
		/// the Inspector would have assigned it.
		/// </summary>
		internal void FillPlaceholders()
		{
			foreach(FieldInfo field in GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if(field.GetValue(this) != null)
					continue;
				if(field.FieldType == typeof(GUIStyle))
					field.SetValue(this, new GUIStyle { name = field.Name });
				else if(field.FieldType == typeof(AudioClip) || field.FieldType == typeof(Texture2D))
				{
					Object placeholder = (Object)Activator.CreateInstance(field.FieldType);
					placeholder.name = field.Name;
					field.SetValue(this, placeholder);
				}
			}
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// No parenting: position, rotation and scale are the world ones.
	/// </summary>
	public sealed class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 forward
		{
			get { return rotation * new Vector3(0, 0, 1); }
		}

		public Vector3 right
		{
			get { return rotation * new Vector3(1, 0, 0); }
		}

		public Vector3 up
		{
			get { return rotation * new Vector3(0, 1, 0); }
		}

		/// <summary>
		/// Turns about the object's own axes.
		/// </summary>
		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			rotation = Quaternion.Combine(rotation, Quaternion.Euler(xAngle, yAngle, zAngle));
		}
	}
}
