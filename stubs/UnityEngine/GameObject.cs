// Stand-in for the Unity engine: game objects with tags, active state, components, lookups and
// messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal readonly bool isAsset;

		public GameObject(string name, params Type[] components) : this(name, false)
		{
			foreach (Type type in components)
			{
				AddComponent(type);
			}
		}

		/// <summary>
		/// An asset (a loaded resource) is kept out of the scene: it is found by no lookup and runs no
		/// scripts.
		/// </summary>
		internal GameObject(string name, bool isAsset)
		{
			this.name = name;
			this.isAsset = isAsset;
			activeSelf = true;
			Transform root = new Transform();
			root.gameObject = this;
			components.Add(root);
			if (!isAsset)
			{
				Engine.objects.Add(this);
			}
		}

		public string tag { get; set; } = "Untagged";

		public bool activeSelf { get; private set; }

		public bool activeInHierarchy
		{
			get { return activeSelf && !isAsset && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public Transform transform
		{
			get { return (Transform)components[0]; }
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
			Engine.Wake(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>
		/// A Transform subclass such as RectTransform takes the place of the object's Transform.
		/// </summary>
		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type, true);
			component.gameObject = this;
			if (component is Transform)
			{
				((Transform)component).TakePlaceOf(transform);
				components[0] = component;
				return component;
			}
			components.Add(component);
			if (component is MonoBehaviour)
			{
				Engine.behaviours.Add((MonoBehaviour)component);
			}
			Engine.Wake(this);
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T GetComponentInChildren<T>()
		{
			T found = GetComponent<T>();
			if (found != null)
			{
				return found;
			}
			foreach (Transform child in transform.children.Where(c => c.gameObject.activeInHierarchy))
			{
				found = child.gameObject.GetComponentInChildren<T>();
				if (found != null)
				{
					return found;
				}
			}
			return default(T);
		}

		public bool CompareTag(string tag)
		{
			return this.tag == tag;
		}

		/// <summary>
		/// Calls the named method on every script of this object, with the value when it takes one.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
			{
				received |= Engine.Call(script, methodName, value);
			}
			if (!received)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
			}
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject FindWithTag(string tag)
		{
			return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindWithTag(tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
		}

		/// <summary>
		/// Copies this object, its children and their components. A reference that a copied component
		/// holds to an object or component inside the copied hierarchy, alone or in an array, is
		/// pointed at the copy's match; other references stay.
		/// </summary>
		internal GameObject Clone()
		{
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject clone = Clone(null, copies);
			foreach (Component copy in copies.Values.OfType<Component>().Where(c => !(c is Transform)))
			{
				for (Type type = copy.GetType(); type != typeof(Object); type = type.BaseType)
				{
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object value = field.GetValue(copy);
						Object[] array = value as Object[];
						if (array != null)
						{
							array = (Object[])array.Clone();
							for (int i = 0; i < array.Length; i++)
							{
								array[i] = CopyOf(array[i], copies);
							}
							field.SetValue(copy, array);
						}
						else if (value is Object)
						{
							field.SetValue(copy, CopyOf((Object)value, copies));
						}
					}
				}
			}
			return clone;
		}

		static Object CopyOf(Object original, Dictionary<Object, Object> copies)
		{
			Object copy;
			return !ReferenceEquals(original, null) && copies.TryGetValue(original, out copy) ? copy : original;
		}

		GameObject Clone(Transform parent, Dictionary<Object, Object> copies)
		{
			GameObject clone = new GameObject(name, false);
			// Keeps the transform's type, such as RectTransform.
			clone.AddComponent(transform.GetType());
			clone.tag = tag;
			clone.activeSelf = activeSelf;
			clone.transform.parent = parent;
			clone.transform.localPosition = transform.localPosition;
			clone.transform.localRotation = transform.localRotation;
			copies[this] = clone;
			copies[transform] = clone.transform;
			foreach (Component component in components.Skip(1))
			{
				Component copy = component.ShallowCopy();
				copy.gameObject = clone;
				clone.components.Add(copy);
				copies[component] = copy;
				if (copy is MonoBehaviour)
				{
					((MonoBehaviour)copy).started = false;
					Engine.behaviours.Add((MonoBehaviour)copy);
				}
			}
			foreach (Transform child in transform.children.ToList())
			{
				child.gameObject.Clone(clone.transform, copies);
			}
			return clone;
		}
	}
}
