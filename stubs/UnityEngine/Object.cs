// Plain stand-in for the Unity engine's UnityEngine.Object, with only the members that Hive calls.
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		/// <summary>
		/// A component of type T on any game object made so far, else null.
		/// </summary>
		public static T FindObjectOfType<T>() where T : Object
		{
			return GameObject._all.SelectMany(o => o._components).OfType<T>().FirstOrDefault();
		}

		public static void DontDestroyOnLoad(Object target)
		{
			// There are no scene loads here, so there is nothing to do.
		}
	}
}
