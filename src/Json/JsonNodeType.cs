namespace Hive.Json
{
	/// <summary>
	/// Kind of a JSON node. The binary formatter writes it as a byte, and a null node as Object
	/// (0) followed by the count -1.
	/// </summary>
	public enum JsonNodeType
	{
		Object = 0,
		Array,
		Boolean,
		Numeric,
		String
	}
}
