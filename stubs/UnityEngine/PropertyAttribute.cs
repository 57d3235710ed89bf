// Plain stand-in for the Unity engine's UnityEngine.PropertyAttribute.
namespace UnityEngine
{
	public abstract class PropertyAttribute : System.Attribute
	{
	}
}
