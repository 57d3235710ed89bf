/*
 * Keeps one shared foundation component in the scene. A derived type's accessor first reuses an
 * existing scene instance, otherwise creates a persistent GameObject for it. Extension components
 * are then found or created beneath it. Instance must already be set before
 * GetExtensionComponentInstance runs, since that method dereferences it.
 */
using UnityEngine;

namespace Hive
{
	public abstract class FoundationBase : MonoBehaviourWrapper
	{
		public static string UNIQUE_NAME = "HiveFoundation";
		protected static FoundationBase _instance = null;

		/// <summary>
		/// Current foundation singleton instance.
		/// </summary>
		public static FoundationBase Instance { get { return _instance; } }

		public abstract LogLevel LogLevel { get; set; }

		protected static T GetFoundationInstance<T>() where T : FoundationBase
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<T>();
			}

			if (_instance == null)
			{
				_instance = new GameObject(UNIQUE_NAME).AddComponent<T>();

				// Keeps the foundation across scene loads so the cached static reference keeps
				// pointing at a live object.
				DontDestroyOnLoad(_instance.gameObject);
			}

			return (T)_instance;
		}

		// find component in foundation or its children, create a child object if missing
		public static T GetExtensionComponentInstance<T>(string name) where T : MonoBehaviour
		{
			var inst = Instance.transform.GetComponentInChildren<T>();

			if (inst == null)
			{
				inst = new GameObject(name).AddComponent<T>();
				// Parenting under the foundation lets later calls find this same component instead
				// of creating another.
				inst.transform.SetParent(Instance.transform);
			}

			return inst;
		}

		public virtual string InternalStoragePath { get { return Application.persistentDataPath; } }
		public virtual string ExternalStoragePath { get { return Application.persistentDataPath; } }
	}
}
