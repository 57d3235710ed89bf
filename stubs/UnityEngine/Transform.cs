// Plain stand-in for the Unity engine's UnityEngine.Transform, with only the members that Hive calls.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal readonly List<Transform> _children = new List<Transform>();
		private Transform _parent;

		/// <summary>
		/// Only relinks the parent and child lists; Unity also keeps the world position.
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
			}
		}

		internal void TakePlaceOf(Transform old)
		{
			_parent = old._parent;
			if (_parent != null)
			{
				_parent._children[_parent._children.IndexOf(old)] = this;
			}

			_children.AddRange(old._children);
			foreach (var child in _children)
			{
				child._parent = this;
			}
		}
	}
}
