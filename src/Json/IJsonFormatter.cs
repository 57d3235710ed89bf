using System.IO;

namespace Hive.Json
{
	/// <summary>
	/// Turns a JSON node tree into bytes and back.
	/// </summary>
	public interface IJsonFormatter
	{
		JsonNode Deserialize(Stream stream);

		JsonNode Deserialize(byte[] buffer);

		void Serialize(Stream stream, JsonNode node);

		byte[] Serialize(JsonNode node);
	}
}
