/*
 * Builds a GUIStyle lazily on first request, then returns that same instance on every later call
 * or conversion.
 */
using UnityEngine;
using System;

namespace Hive
{
	public class GUICachedStyle
	{
		private bool _created;
		private GUIStyle _style;
		private Func<GUIStyle> _creator;

		public GUICachedStyle(Func<GUIStyle> creator)
		{
			_creator = creator;
		}

		public GUIStyle GetStyle()
		{
			if (!_created)
			{
				if (_creator != null)
				{
					_style = _creator();
				}
				else
				{
					_style = new GUIStyle();
				}

				// The flag, not a null check, marks creation, so the creator runs only once even
				// if it returns null.
				_created = true;
			}

			return _style;
		}

		public static implicit operator GUIStyle(GUICachedStyle obj)
		{
			return obj.GetStyle();
		}
	}
}
