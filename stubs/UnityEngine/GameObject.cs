// Plain stand-in for the Unity engine's UnityEngine.GameObject, with only the members that Hive calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class GameObject : Object
	{
		internal static readonly List<GameObject> _all = new List<GameObject>();
		internal readonly List<Component> _components = new List<Component>();

		public string name;

		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			_all.Add(this);
		}

		public T AddComponent<T>() where T : Component
		{
			var component = Activator.CreateInstance<T>();
			component.gameObject = this;

			var newTransform = component as Transform;
			if (newTransform != null && transform != null)
			{
				// A RectTransform takes the place of the Transform, keeping its parent and children.
				newTransform.TakePlaceOf(transform);
				_components[_components.IndexOf(transform)] = newTransform;
				transform = newTransform;
			}
			else
			{
				_components.Add(component);
			}

			return component;
		}
	}
}
