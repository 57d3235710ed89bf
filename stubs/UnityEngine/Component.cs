// Plain stand-in for the Unity engine's UnityEngine.Component, with only the members that Hive calls.
using System.Linq;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get
			{
				return gameObject.transform;
			}
		}

		public T GetComponent<T>() where T : class
		{
			return gameObject._components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Its own object first, then its children's, depth first.
		/// </summary>
		public T GetComponentInChildren<T>() where T : class
		{
			var component = GetComponent<T>();

			for (int i = 0; component == null && i < transform._children.Count; i++)
			{
				component = transform._children[i].GetComponentInChildren<T>();
			}

			return component;
		}
	}
}
