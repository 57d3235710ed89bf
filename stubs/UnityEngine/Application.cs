// Plain stand-in for the Unity engine's UnityEngine.Application, with only the member that Hive calls.
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		/// <summary>
		/// A writable folder of this machine.
		/// </summary>
		public static string persistentDataPath
		{
			get
			{
				return Path.GetTempPath();
			}
		}
	}
}
