// Plain stand-in for the Unity engine's UnityEngine.RectTransform.
namespace UnityEngine
{
	public class RectTransform : Transform
	{
	}
}
