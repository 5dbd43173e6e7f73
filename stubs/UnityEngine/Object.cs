// Stand-in for the Unity engine (not rebuilt): objects, components and behaviours, with only the
// members that the game and the host call. Engine.cs runs their messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Objects keep their components in a list, are copied field by field when cloned, and are
	/// found through the engine's list of objects. Unlike Unity, Destroy ignores anything that is
	/// not a GameObject, and Instantiate always activates the clone.
	/// </summary>
	public class Object
	{
		public string name;

		/// <summary>Destroyed at the end of the frame, with its children.</summary>
		public static void Destroy(Object obj)
		{
			if(obj is GameObject go)
				Engine.destroyQueue.Add(go);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject clone = Clone(original as GameObject, null);
			clone.SetActive(true);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone as T;
		}

		private static GameObject Clone(GameObject original, Transform parent)
		{
			GameObject go = new GameObject(parent == null ? original.name + "(Clone)" : original.name);
			go.layer = original.layer;
			go.activeSelf = original.activeSelf;
			go.transform.parent = parent;
			go.transform.localPosition = original.transform.localPosition;
			go.transform.localRotation = original.transform.localRotation;
			go.transform.localScale = original.transform.localScale;
			foreach(Component c in original.components)
			{
				if(c is Transform)
					continue;
				// This is a shallow copy, so fields that point into the original's hierarchy still
				// point there. Unity would point them at the clone's matching objects.
				Component copy = (Component)c.MemberwiseClone();
				copy.gameObject = go;
				if(copy is MonoBehaviour mb)
					mb.started = mb.live = false;
				go.components.Add(copy);
			}
			foreach(Transform child in original.transform.children)
				Clone(child.gameObject, go.transform);
			return go;
		}

		/// <summary>The components of that type on active objects.</summary>
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
		}

		/// <summary>Keeps the object, and so its children, when another scene loads.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			go.kept = true;
		}
	}

	public class GameObject : Object
	{
		public int layer;
		public Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		internal bool destroyed;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }

		/// <summary>The first active object of that name.</summary>
		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		public bool activeSelf { get; internal set; } = true;

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
			Engine.Refresh(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			Engine.Refresh(this);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach(Component c in components)
				if(c is T t)
					return t;
			return default(T);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		private bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set { _enabled = value; if(gameObject != null) Engine.Refresh(gameObject); }
		}
	}

	/// <summary>Its messages (Start, Update, OnEnable...) are called by name, private ones included.</summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		internal bool live;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}
}
