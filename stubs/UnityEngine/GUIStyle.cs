// Plain stand-in for the Unity engine's UnityEngine.GUIStyle.
namespace UnityEngine
{
	public class GUIStyle
	{
	}
}
