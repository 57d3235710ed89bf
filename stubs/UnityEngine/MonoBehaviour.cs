// Plain stand-in for the Unity engine's UnityEngine.MonoBehaviour.
namespace UnityEngine
{
	public class MonoBehaviour : Component
	{
	}
}
