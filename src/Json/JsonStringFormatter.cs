using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace Hive.Json
{
	/// <summary>
	/// JSON to text formatter: reads JSON text (RFC 8259) and writes it compact, as UTF-8.
	/// </summary>
	public class JsonStringFormatter : IJsonFormatter
	{
		/// <summary>
		/// Reader and writer live in fields, so one instance can serve only one call at a time.
		/// </summary>
		private IJsonStringFormatterReader _reader;
		private IJsonStringFormatterWriter _writer;

		//
		// Reader
		//

		/// <summary>
		/// Deserialize a JSON node from stream. Malformed text throws FormatException.
		/// </summary>
		/// <param name="stream">Data stream, which must support seeking.</param>
		/// <returns>JSON node.</returns>
		public JsonNode Deserialize(Stream stream)
		{
			try
			{
				_reader = new JsonStringFormatterStreamReader(stream);
				var rootNode = ReadNode(ReadToken());

				char c;
				while (_reader.ReadChar(out c))
				{
					if (!IsWhitespace(c))
					{
						throw Error("text after the value");
					}
				}

				return rootNode;
			}
			finally
			{
				// Closing the reader also closes the caller's stream.
				if (_reader != null)
				{
					_reader.Close();
					_reader = null;
				}
			}
		}

		/// <summary>
		/// Deserialize a JSON node from bytes.
		/// </summary>
		/// <param name="buffer">Data buffer.</param>
		/// <returns>JSON node.</returns>
		public JsonNode Deserialize(byte[] buffer)
		{
			return Deserialize(new MemoryStream(buffer));
		}

		private JsonNode ReadNode(char c)
		{
			switch (c)
			{
				case '{':
					return ReadObjectNode();

				case '[':
					return ReadArrayNode();

				case '"':
					return new JsonValue(ReadString());

				case 't':
					ReadLiteral("rue");
					return new JsonValue(true);

				case 'f':
					ReadLiteral("alse");
					return new JsonValue(false);

				case 'n':
					// null is kept as a null node, as the binary formatter keeps it.
					ReadLiteral("ull");
					return null;

				default:
					if (c == '-' || (c >= '0' && c <= '9'))
					{
						return ReadNumber(c);
					}
					throw Error(string.Format("unexpected '{0}'", c));
			}
		}

		private JsonObject ReadObjectNode()
		{
			var objectNode = new JsonObject();

			var c = ReadToken();
			if (c == '}')
			{
				return objectNode;
			}

			while (true)
			{
				if (c != '"')
				{
					throw Error("key expected");
				}
				var key = ReadString();

				if (ReadToken() != ':')
				{
					throw Error("':' expected");
				}
				objectNode.Set(key, ReadNode(ReadToken()));

				c = ReadToken();
				if (c == '}')
				{
					return objectNode;
				}
				if (c != ',')
				{
					throw Error("',' or '}' expected");
				}
				c = ReadToken();
			}
		}

		private JsonArray ReadArrayNode()
		{
			var arrayNode = new JsonArray();

			var c = ReadToken();
			if (c == ']')
			{
				return arrayNode;
			}

			while (true)
			{
				arrayNode.Add(ReadNode(c));

				c = ReadToken();
				if (c == ']')
				{
					return arrayNode;
				}
				if (c != ',')
				{
					throw Error("',' or ']' expected");
				}
				c = ReadToken();
			}
		}

		/// <summary>
		/// Reads the rest of a string whose opening quote is read.
		/// </summary>
		private string ReadString()
		{
			var builder = new StringBuilder();

			char c;
			while ((c = ReadChar()) != '"')
			{
				if (c == '\\')
				{
					c = ReadChar();
					switch (c)
					{
						case '"':
						case '\\':
						case '/':
							break;

						case 'b':
							c = '\b';
							break;

						case 'f':
							c = '\f';
							break;

						case 'n':
							c = '\n';
							break;

						case 'r':
							c = '\r';
							break;

						case 't':
							c = '\t';
							break;

						case 'u':
							var hex = new string(new[] { ReadChar(), ReadChar(), ReadChar(), ReadChar() });
							ushort code;
							if (!ushort.TryParse(hex, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out code))
							{
								throw Error("malformed \\u escape");
							}
							c = (char)code;
							break;

						default:
							throw Error(string.Format("unknown escape '\\{0}'", c));
					}
				}
				builder.Append(c);
			}

			return builder.ToString();
		}

		private void ReadLiteral(string rest)
		{
			foreach (var expected in rest)
			{
				if (ReadChar() != expected)
				{
					throw Error("unknown literal");
				}
			}
		}

		/// <summary>
		/// An integer gives Int32 where it fits, else Int64, else UInt64. A fraction, an exponent
		/// or a larger integer gives Double.
		/// </summary>
		private JsonValue ReadNumber(char c)
		{
			var builder = new StringBuilder().Append(c);
			while ((c = _reader.PeekChar()) == '-' || c == '+' || c == '.' || c == 'e' || c == 'E' || (c >= '0' && c <= '9'))
			{
				builder.Append(ReadChar());
			}
			var text = builder.ToString();

			var culture = CultureInfo.InvariantCulture;
			int int32;
			long int64;
			ulong uint64;
			double real;
			if (int.TryParse(text, NumberStyles.AllowLeadingSign, culture, out int32))
			{
				return new JsonValue(int32);
			}
			if (long.TryParse(text, NumberStyles.AllowLeadingSign, culture, out int64))
			{
				return new JsonValue(int64);
			}
			if (ulong.TryParse(text, NumberStyles.None, culture, out uint64))
			{
				return new JsonValue(uint64);
			}
			if (double.TryParse(text, NumberStyles.Float, culture, out real))
			{
				return new JsonValue(real);
			}
			throw Error(string.Format("malformed number '{0}'", text));
		}

		/// <summary>
		/// Next character that isn't whitespace.
		/// </summary>
		private char ReadToken()
		{
			char c;
			do
			{
				c = ReadChar();
			}
			while (IsWhitespace(c));

			return c;
		}

		private char ReadChar()
		{
			char c;
			if (!_reader.ReadChar(out c))
			{
				throw Error("unexpected end");
			}
			return c;
		}

		private static bool IsWhitespace(char c)
		{
			return c == ' ' || c == '\t' || c == '\n' || c == '\r';
		}

		private FormatException Error(string message)
		{
			return new FormatException(string.Format("{0} at position {1}", message, _reader.Position));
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
			try
			{
				// Closing the writer at the end also closes the caller's stream.
				_writer = new JsonStringFormatterStreamWriter(stream);
				WriteNode(node);
			}
			finally
			{
				if (_writer != null)
				{
					_writer.Close();
					_writer = null;
				}
			}
		}

		/// <summary>
		/// Serialize a JSON node to bytes.
		/// </summary>
		/// <param name="node">JSON node.</param>
		/// <returns>UTF-8 text.</returns>
		public byte[] Serialize(JsonNode node)
		{
			var stream = new MemoryStream();
			Serialize(stream, node);

			// ToArray still works on the closed memory stream.
			return stream.ToArray();
		}

		private void WriteNode(JsonNode node)
		{
			if (node == null)
			{
				Write("null");
				return;
			}

			switch (node.NodeType)
			{
				case JsonNodeType.Array:
					WriteArrayNode((JsonArray)node);
					break;

				case JsonNodeType.Object:
					WriteObjectNode((JsonObject)node);
					break;

				case JsonNodeType.Boolean:
					Write(node.ToBoolean() ? "true" : "false");
					break;

				case JsonNodeType.Numeric:
					// "R" keeps every digit that Single and Double need to read back the same.
					var typeCode = ((JsonValue)node).ValueTypeCode;
					if (typeCode == TypeCode.Single)
					{
						Write(node.ToSingle().ToString("R", CultureInfo.InvariantCulture));
					}
					else if (typeCode == TypeCode.Double)
					{
						Write(node.ToDouble().ToString("R", CultureInfo.InvariantCulture));
					}
					else
					{
						Write(node.ToString());
					}
					break;

				case JsonNodeType.String:
					WriteString(node.ToString());
					break;

				default:
					throw new FormatException();
			}
		}

		private void WriteArrayNode(JsonArray node)
		{
			_writer.Write('[');
			var first = true;
			foreach (var item in node)
			{
				if (!first)
				{
					_writer.Write(',');
				}
				first = false;
				WriteNode(item);
			}
			_writer.Write(']');
		}

		private void WriteObjectNode(JsonObject node)
		{
			_writer.Write('{');
			var first = true;
			foreach (var kv in node)
			{
				if (!first)
				{
					_writer.Write(',');
				}
				first = false;
				WriteString(kv.Key);
				_writer.Write(':');
				WriteNode(kv.Value);
			}
			_writer.Write('}');
		}

		/// <summary>
		/// Quote, backslash, control characters and UTF-16 surrogates are escaped: the stream
		/// writer can't write half a surrogate pair.
		/// </summary>
		private void WriteString(string text)
		{
			_writer.Write('"');
			foreach (var c in text)
			{
				if (c == '"' || c == '\\')
				{
					_writer.Write('\\');
					_writer.Write(c);
				}
				else if (c < ' ' || char.IsSurrogate(c))
				{
					Write(string.Format("\\u{0:x4}", (int)c));
				}
				else
				{
					_writer.Write(c);
				}
			}
			_writer.Write('"');
		}

		private void Write(string text)
		{
			foreach (var c in text)
			{
				_writer.Write(c);
			}
		}
	}
}
