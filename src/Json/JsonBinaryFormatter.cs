/*
 * Converts a JSON node tree to and from a compact binary form through BinaryReader and
 * BinaryWriter. Each node starts with a type byte. Arrays and objects follow it with an Int32
 * count and their children, objects also writing each key as a length-prefixed string. Values
 * follow it with a TypeCode byte and the raw value. A null node is written as an object type byte
 * plus a count of -1 and read back as null. The reader and writer live in fields only for one
 * call, so each instance handles one call at a time.
 */
using System;
using System.IO;

namespace Hive.Json
{
	/// <summary>
	/// JSON to binary formatter.
	/// </summary>
	public class JsonBinaryFormatter : IJsonFormatter
	{
		/// <summary>
		/// Written in place of an object's count to mark a null node; a real list count is never
		/// negative.
		/// </summary>
		private const int JSON_OBJECT_NULL = -1;

		private BinaryReader _reader;
		private BinaryWriter _writer;

		//
		// Reader
		//

		/// <summary>
		/// Deserialize a JSON node from stream.
		/// </summary>
		/// <param name="stream">Data stream.</param>
		/// <returns>JSON node.</returns>
		public JsonNode Deserialize(Stream stream)
		{
			JsonNode rootNode = null;
			Exception exception = null;

			try
			{
				_reader = new BinaryReader(stream);
				rootNode = ReadNode();
			}
			catch (Exception ex)
			{
				exception = ex;
			}

			if (_reader != null)
			{
				// Disposing the reader also closes the caller's stream, since a BinaryReader built
				// without leaveOpen owns its stream.
				_reader.Dispose();
				_reader = null;
			}

			if (exception != null)
			{
				// Rethrowing the captured exception this way resets its stack trace to this line.
				throw exception;
			}

			return rootNode;
		}

		/// <summary>
		/// Deserialize a JSON node from bytes.
		/// </summary>
		/// <param name="buffer">Data buffer.</param>
		/// <returns>JSON node.</returns>
		public JsonNode Deserialize(byte[] buffer)
		{
			var stream = new MemoryStream(buffer);

			return Deserialize(stream);
		}

		private JsonNode ReadNode()
		{
			JsonNode rootNode = null;

			// First byte of every node selects how the rest of it is read.
			var nodeType = (JsonNodeType)_reader.ReadByte();

			switch (nodeType)
			{
				case JsonNodeType.Array:
					rootNode = ReadArrayNode();
					break;

				case JsonNodeType.Object:
					rootNode = ReadObjectNode();
					break;

				case JsonNodeType.Boolean:
				case JsonNodeType.Numeric:
				case JsonNodeType.String:
					rootNode = ReadValueNode();
					break;

				default:
					throw new FormatException();
			}

			return rootNode;
		}

		private JsonArray ReadArrayNode()
		{
			// Arrays carry no null marker; a negative count makes the loop run zero times and
			// yields an empty array.
			var length = _reader.ReadInt32();

			var arrayNode = new JsonArray();

			var collection = arrayNode.GetCollection();
			for (int i = 0; i < length; i++)
			{
				collection.Add(ReadNode());
			}

			return arrayNode;
		}

		private JsonObject ReadObjectNode()
		{
			var length = _reader.ReadInt32();
			if (length == JSON_OBJECT_NULL)
			{
				return null;
			}

			var objectNode = new JsonObject();

			var collection = objectNode.GetCollection();
			for (int i = 0; i < length; i++)
			{
				// Keys are length-prefixed strings, matching what BinaryWriter.Write(string)
				// produced.
				var key = _reader.ReadString();
				collection.Add(key, ReadNode());
			}

			return objectNode;
		}

		private JsonValue ReadValueNode()
		{
			JsonValue valueNode = null;

			// Second byte after the node type, naming the value's storage type.
			var typeCode = (TypeCode)_reader.ReadByte();

			switch (typeCode)
			{
				case TypeCode.Boolean:
					valueNode = new JsonValue(_reader.ReadBoolean());
					break;

				case TypeCode.Int32:
					valueNode = new JsonValue(_reader.ReadInt32());
					break;

				case TypeCode.Int64:
					valueNode = new JsonValue(_reader.ReadInt64());
					break;

				case TypeCode.UInt32:
					valueNode = new JsonValue(_reader.ReadUInt32());
					break;

				case TypeCode.UInt64:
					valueNode = new JsonValue(_reader.ReadUInt64());
					break;

				case TypeCode.Single:
					valueNode = new JsonValue(_reader.ReadSingle());
					break;

				case TypeCode.Double:
					valueNode = new JsonValue(_reader.ReadDouble());
					break;

				case TypeCode.String:
					valueNode = new JsonValue(_reader.ReadString());
					break;

				default:
					throw new FormatException();
			}

			return valueNode;
		}

		//
		// Writer
		//

		/// <summary>
		/// Serialize a JSON node to stream.
		/// </summary>
		/// <param name="stream">Data stream.</param>
		/// <param name="node">JSON node.</param>
		public void Serialize(Stream stream, JsonNode node)
		{
			Exception exception = null;

			try
			{
				_writer = new BinaryWriter(stream);
				WriteNode(node);
			}
			catch (Exception ex)
			{
				exception = ex;
			}

			if (_writer != null)
			{
				// Disposing the writer closes the caller's stream as well.
				_writer.Dispose();
				_writer = null;
			}

			if (exception != null)
			{
				throw exception;
			}
		}

		/// <summary>
		/// Serialize a JSON node to bytes.
		/// </summary>
		/// <param name="node">JSON node.</param>
		/// <returns>Data buffer.</returns>
		public byte[] Serialize(JsonNode node)
		{
			var stream = new MemoryStream();

			byte[] buffer = null;
			Exception exception = null;

			try
			{
				_writer = new BinaryWriter(stream);
				WriteNode(node);
				// buffer stays null if writing throws; the exception is rethrown only after the
				// writer and stream are closed.
				buffer = stream.ToArray();
			}
			catch (Exception ex)
			{
				exception = ex;
			}

			if (_writer != null)
			{
				_writer.Dispose();
				_writer = null;
			}

			stream.Close();

			if (exception != null)
			{
				throw exception;
			}

			return buffer;
		}

		private void WriteNode(JsonNode node)
		{
			if (node == null)
			{
				// Object type byte followed by the -1 count marker, read back as null.
				_writer.Write((byte)JsonNodeType.Object);
				_writer.Write(JSON_OBJECT_NULL);
				return;
			}

			var nodeType = node.NodeType;
			// The type byte precedes the payload so ReadNode can dispatch on it.
			_writer.Write((byte)nodeType);

			switch (nodeType)
			{
				case JsonNodeType.Array:
					WriteArrayNode((JsonArray)node);
					break;

				case JsonNodeType.Object:
					WriteObjectNode((JsonObject)node);
					break;

				case JsonNodeType.Boolean:
				case JsonNodeType.Numeric:
				case JsonNodeType.String:
					WriteValueNode((JsonValue)node);
					break;

				default:
					throw new FormatException();
			}
		}

		private void WriteArrayNode(JsonArray node)
		{
			var collection = node.GetCollection();

			// The count goes first so the reader knows how many child nodes follow.
			_writer.Write(collection.Count);

			for (int i = 0; i < collection.Count; i++)
			{
				WriteNode(collection[i]);
			}
		}

		private void WriteObjectNode(JsonObject node)
		{
			var collection = node.GetCollection();

			_writer.Write(collection.Count);

			foreach (var kv in collection)
			{
				_writer.Write(kv.Key);
				WriteNode(kv.Value);
			}
		}

		private void WriteValueNode(JsonValue node)
		{
			// The TypeCode fixes the payload width, so an Int32 value takes six bytes: node type
			// byte, TypeCode byte, then four value bytes.
			var typeCode = node.ValueTypeCode;
			_writer.Write((byte)typeCode);

			switch (typeCode)
			{
				case TypeCode.Boolean:
					_writer.Write(node.ToBoolean());
					break;

				case TypeCode.Int32:
					_writer.Write(node.ToInt32());
					break;

				case TypeCode.Int64:
					_writer.Write(node.ToInt64());
					break;

				case TypeCode.UInt32:
					_writer.Write(node.ToUInt32());
					break;

				case TypeCode.UInt64:
					_writer.Write(node.ToUInt64());
					break;

				case TypeCode.Single:
					_writer.Write(node.ToSingle());
					break;

				case TypeCode.Double:
					_writer.Write(node.ToDouble());
					break;

				case TypeCode.String:
					_writer.Write(node.ToString());
					break;

				default:
					throw new FormatException();
			}
		}
	}
}
