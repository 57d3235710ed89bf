/*
 * Caches the object's Transform on first access and exposes it as a RectTransform, adding one to
 * the GameObject when the cached Transform is not already of that type.
 */
using UnityEngine;

namespace Hive
{
	public class MonoBehaviourWrapper : MonoBehaviour
	{
		private bool _hasRectTransform;
		private Transform _transform;
		public new Transform transform {
			get {
				if (_transform == null)
				{
					_transform = base.GetComponent<Transform>();
				}

				return _transform;
			}
		}

		public RectTransform rectTransform {
			get {
				if (!_hasRectTransform) {
					_hasRectTransform = transform is RectTransform;

					if (!_hasRectTransform) {
						// Unity replaces the plain Transform with the added RectTransform, so it
						// becomes the cached transform.
						_transform = gameObject.AddComponent<RectTransform>();

						_hasRectTransform = true;
					}
				}

				return (RectTransform)_transform;
			}
		}

		public bool HasRectTransform {
			get {
				if (!_hasRectTransform) {
					_hasRectTransform = transform is RectTransform;
				}

				return _hasRectTransform;
			}
		}
	}
}
