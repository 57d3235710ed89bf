/*
 * Round-trips JSON trees through the binary and text formatters. The binary tests check that each
 * value comes back with the same type code and text, along with null members, nested paths and
 * arrays, through both the byte-array and stream overloads. The text tests cover parsing of every
 * value kind and escape, the exact compact output, and a FormatException naming a position for
 * malformed input.
 */
using System;
using System.IO;
using System.Text;
using Hive.Json;
using Xunit;

namespace Hive.Tests
{
	public class JsonBinaryFormatterTests
	{
		[Fact]
		public void TreeComesBackThroughBytesAndStream()
		{
			var tree = new JsonObject();
			tree.Set("b", true);
			tree.Set("i", -5);
			tree.Set("l", long.MinValue);
			tree.Set("u", uint.MaxValue);
			tree.Set("ul", ulong.MaxValue);
			tree.Set("f", 1.5f);
			tree.Set("d", 0.1);
			tree.Set("s", "é\"");
			// A member set to null must come back as a null member, which the Count comparison
			// also checks.
			tree.Set("none", (JsonNode)null);
			tree.SetInt32ToPath("o/a", 1);
			var array = new JsonArray();
			array.Add("x");
			array.Add((JsonNode)null);
			tree.Set("a", array);

			var formatter = new JsonBinaryFormatter();
			var stream = new MemoryStream();
			formatter.Serialize(stream, tree);
			// One copy is read from the byte-array overload and one from the bytes the stream
			// overload wrote, and both get the same checks.
			var loaded = new[] { formatter.Deserialize(formatter.Serialize(tree)), formatter.Deserialize(stream.ToArray()) };

			foreach (JsonObject node in loaded)
			{
				Assert.Equal(tree.Count, node.Count);
				foreach (var kv in tree)
				{
					var value = kv.Value as JsonValue;
					// Only leaf values are compared by type code and text; the null, object and
					// array members are checked after the loop.
					if (value != null)
					{
						Assert.Equal(value.ValueTypeCode, ((JsonValue)node[kv.Key]).ValueTypeCode);
						Assert.Equal(value.ToString(), node.GetString(kv.Key));
					}
				}
				Assert.Null(node["none"]);
				Assert.Equal(1, node.GetInt32FromPath("o/a"));
				Assert.Equal("x", node.GetArray("a").GetString(0));
				Assert.Null(node.GetArray("a")[1]);
			}
		}

		[Fact]
		public void UnknownTypeByteThrows()
		{
			Assert.Throws<FormatException>(() => new JsonBinaryFormatter().Deserialize(new byte[] { 9 }));
			Assert.Throws<FormatException>(() => new JsonBinaryFormatter().Deserialize(new byte[] { 2, 99 }));
		}
	}

	public class JsonStringFormatterTests
	{
		private static JsonNode Read(string text)
		{
			return new JsonStringFormatter().Deserialize(Encoding.UTF8.GetBytes(text));
		}

		[Fact]
		public void ReadsNodesAndTypes()
		{
			// A number takes the first of Int32, Int64 or UInt64 that holds it: -2147483649 is one
			// below int.MinValue, so it becomes Int64; ulong.MaxValue becomes UInt64; an exponent
			// makes it Double.
			var node = (JsonObject)Read(" {\"o\": {\"a\": [1, -2147483649, 18446744073709551615, 1.5e2, true, false, null, {}, []]},\n\t\"s\": \"\\\"\\\\\\/\\b\\f\\n\\r\\t\\u00e9é\"} ");
			var array = node.GetObjectFromPath("o").GetArray("a");
			Assert.Equal(9, array.Count);
			Assert.Equal(TypeCode.Int32, ((JsonValue)array[0]).ValueTypeCode);
			Assert.Equal(TypeCode.Int64, ((JsonValue)array[1]).ValueTypeCode);
			Assert.Equal(-2147483649L, array.GetInt64(1));
			Assert.Equal(TypeCode.UInt64, ((JsonValue)array[2]).ValueTypeCode);
			Assert.Equal(ulong.MaxValue, array.GetUInt64(2));
			Assert.Equal(TypeCode.Double, ((JsonValue)array[3]).ValueTypeCode);
			Assert.Equal(150.0, array.GetDouble(3));
			Assert.True(array.GetBoolean(4));
			Assert.Equal(TypeCode.Boolean, ((JsonValue)array[5]).ValueTypeCode);
			Assert.Null(array[6]);
			Assert.Equal(0, array.GetObject(7).Count);
			Assert.Equal(0, array.GetArray(8).Count);
			Assert.Equal("\"\\/\b\f\n\r\téé", node.GetString("s"));
		}

		[Fact]
		public void WritesCompactTextThatReadsBack()
		{
			var tree = new JsonObject();
			tree.Set("s", "q\"\\\n😀");
			var array = new JsonArray();
			array.Add(true);
			array.Add(-7L);
			array.Add(0.1f);
			array.Add(0.1);
			array.Add((JsonNode)null);
			array.Add(new JsonObject());
			tree.Set("a", array);

			var formatter = new JsonStringFormatter();
			var text = Encoding.UTF8.GetString(formatter.Serialize(tree));
			const string expected = "{\"s\":\"q\\\"\\\\\\u000a\\ud83d\\ude00\",\"a\":[true,-7,0.1,0.1,null,{}]}";
			Assert.Equal(expected, text);

			// Reading the text back and writing it again through the stream overload must give
			// identical text.
			var back = (JsonObject)Read(text);
			Assert.Equal("q\"\\\n😀", back.GetString("s"));
			var stream = new MemoryStream();
			formatter.Serialize(stream, back);
			Assert.Equal(expected, Encoding.UTF8.GetString(stream.ToArray()));
		}

		/// <summary>
		/// Each case must throw FormatException with "position" in its message: empty or blank
		/// input, an unterminated string, a missing colon or comma, an unquoted key, a broken
		/// literal, a bad escape, and text left after a complete value.
		/// </summary>
		[Theory]
		[InlineData("")]
		[InlineData("  ")]
		[InlineData("\"abc")]
		[InlineData("{\"a\" 1}")]
		[InlineData("{\"a\":1 \"b\":2}")]
		[InlineData("[1 2]")]
		[InlineData("{a:1}")]
		[InlineData("nul")]
		[InlineData("tru e")]
		[InlineData("1-2")]
		[InlineData("\"\\x\"")]
		[InlineData("\"\\u12g4\"")]
		[InlineData("{} x")]
		public void MalformedTextThrows(string text)
		{
			var exception = Assert.Throws<FormatException>(() => Read(text));
			Assert.Contains("position", exception.Message);
		}
	}
}
