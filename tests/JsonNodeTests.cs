/*
 * Checks the typed accessors of JsonObject and JsonArray: Set and Add by key or index, Get that
 * converts between strings and numbers, and the three ways of reading a missing or mismatched
 * entry, where Get throws, Opt gives a default and TryGet returns false. Also covers paths split
 * on '/' or '.', and members that belong to another node kind throwing.
 */
using System;
using System.Collections.Generic;
using Hive.Json;
using Xunit;

namespace Hive.Tests
{
	public class JsonObjectTests
	{
		[Fact]
		public void TypedValuesByKey()
		{
			var node = new JsonObject();
			node.Set("b", true);
			node.AddInt32("i", -5);
			node.SetInt64("l", long.MaxValue);
			node.Add("u", uint.MaxValue);
			node.SetUInt64("ul", ulong.MaxValue);
			node.AddSingle("f", 1.5f);
			node.Set("d", 2.25);
			node.AddString("s", "12");
			// Set replaces the existing "i", so nine calls leave Count at 8.
			node.Set("i", 6);

			Assert.True(node.GetBoolean("b"));
			Assert.Equal(6, node.GetInt32("i"));
			Assert.Equal(long.MaxValue, node.GetInt64("l"));
			Assert.Equal(uint.MaxValue, node.OptUInt32("u"));
			Assert.Equal(ulong.MaxValue, node.GetUInt64("ul"));
			Assert.Equal(1.5f, node.GetSingle("f"));
			Assert.Equal(2.25, node.OptDouble("d", 0));
			// Values convert when read: the string "12" reads as 12 and the number 6 reads as "6".
			Assert.Equal(12, node.GetInt32("s"));
			Assert.Equal("6", node.GetString("i"));
			string text;
			Assert.True(node.TryGetString("s", out text));
			Assert.Equal("12", text);
			Assert.Equal(8, node.Count);
		}

		[Fact]
		public void KeyRules()
		{
			var node = new JsonObject();
			node.Add("s", "abc");
			// Add refuses a key that is already present, while Set replaces it.
			Assert.Throws<ArgumentException>(() => node.Add("s", 1));
			Assert.Throws<KeyNotFoundException>(() => node.GetInt32("missing"));
			Assert.Equal(7, node.OptInt32("missing", 7));
			// Opt gives the default both for a missing key and for a value that won't convert,
			// such as "abc".
			Assert.Equal(7, node.OptInt32("s", 7));
			Assert.Null(node.OptString("missing"));
			int number;
			Assert.False(node.TryGetInt32("s", out number));
			Assert.False(node.TryGetInt32("missing", out number));
			Assert.Null(node.OptObject("s"));
			node.Add("n", (JsonNode)null);
			JsonArray array;
			JsonObject child;
			// A null member fails TryGetArray and TryGetObject just as a missing one does.
			Assert.False(node.TryGetArray("n", out array));
			Assert.False(node.TryGetObject("n", out child));
			node.Remove("n");

			var other = new JsonObject();
			other.Set("s", "new");
			other.Set("t", true);
			// AddRange overwrites "s" with "new" instead of throwing as Add does.
			node.AddRange(other);
			Assert.Equal("new", node.GetString("s"));
			// Remove also takes a node, and the value taken from other counts as present here
			// after AddRange.
			Assert.True(node.Remove(other["t"]));
			Assert.True(node.Remove("s"));
			Assert.False(node.Remove("s"));
			Assert.Equal(0, node.Count);
		}

		[Fact]
		public void ValuesByPath()
		{
			var node = new JsonObject();
			// '/' and '.' both split a path, so "a/b.c" builds objects a and b holding c.
			node.SetInt32ToPath("a/b.c", 3);
			Assert.Equal(3, node.GetObject("a").GetObject("b").GetInt32("c"));
			Assert.Equal(3, node.GetInt32FromPath("a.b/c"));
			// A missing middle object throws a plain Exception, matched exactly, while a missing
			// last key throws KeyNotFoundException.
			Assert.Throws<Exception>(() => node.GetInt32FromPath("a/x/c"));
			Assert.Throws<KeyNotFoundException>(() => node.GetInt32FromPath("a/b/x"));
			// The Opt path readers give the default or null whenever any part is missing.
			Assert.Equal(9, node.OptInt32FromPath("a/x/c", 9));
			Assert.Null(node.OptStringFromPath("a/x/c"));

			// A value standing where a parent is wanted is replaced by an object.
			node.SetStringToPath("a/b/c/d", "x");
			Assert.Equal("x", node.GetStringFromPath("a/b/c/d"));
		}
	}

	public class JsonArrayTests
	{
		[Fact]
		public void TypedValuesByIndex()
		{
			var node = new JsonArray();
			node.Add(true);
			node.AddInt32(-5);
			node.Add(long.MaxValue);
			node.AddUInt32(uint.MaxValue);
			node.Add(ulong.MaxValue);
			node.Add(1.5f);
			node.AddDouble(2.25);
			node.Add("abc");
			// Set(1, 6) replaces the -5, so Count stays 8.
			node.Set(1, 6);

			Assert.True(node.GetBoolean(0));
			Assert.Equal(6, node.GetInt32(1));
			Assert.Equal(long.MaxValue, node.OptInt64(2));
			Assert.Equal(uint.MaxValue, node.GetUInt32(3));
			Assert.Equal(ulong.MaxValue, node.GetUInt64(4));
			Assert.Equal(1.5f, node.OptSingle(5, 0));
			Assert.Equal(2.25, node.GetDouble(6));
			Assert.Equal("abc", node.GetString(7));
			Assert.Equal(8, node.Count);
		}

		[Fact]
		public void IndexRules()
		{
			var node = new JsonArray();
			node.Add("abc");
			node.Add(2);
			// Reading or setting past the end throws; Set never appends.
			Assert.Throws<ArgumentOutOfRangeException>(() => node.GetInt32(2));
			Assert.Throws<ArgumentOutOfRangeException>(() => node.Set(2, 1));
			Assert.Equal(7, node.OptInt32(2, 7));
			// Opt gives the default for a negative index, an index past the end, or a value like
			// "abc" that won't convert.
			Assert.Equal(7, node.OptInt32(-1, 7));
			Assert.Equal(7, node.OptInt32(0, 7));
			Assert.Null(node.OptString(2));
			int number;
			Assert.False(node.TryGetInt32(0, out number));
			Assert.False(node.TryGetInt32(2, out number));
			Assert.True(node.TryGetInt32(1, out number));
			Assert.Equal(2, number);
			node.Add((JsonNode)null);
			JsonArray array;
			JsonObject child;
			Assert.False(node.TryGetArray(2, out array));
			Assert.False(node.TryGetObject(2, out child));
			node.Remove(2);

			// Adding the array to itself doubles ["abc", 2] to 4 items and does not loop.
			node.AddRange(node);
			Assert.Equal(4, node.Count);
			// Removing index 0 shifts 2 down to index 0.
			node.Remove(0);
			Assert.Equal(2, node.GetInt32(0));
			Assert.Equal(3, node.Count);
		}

		[Fact]
		public void MembersOfAnotherKindThrow()
		{
			var array = new JsonArray();
			var value = new JsonValue("abc");
			// A key accessor on an array and Add on a plain value both throw
			// NotSupportedException.
			Assert.Throws<NotSupportedException>(() => array.GetInt32("key"));
			Assert.Throws<NotSupportedException>(() => value.Add(1));
			// Converting to the wrong node kind throws InvalidCastException and a non-numeric
			// string throws FormatException, but the overloads taking a default return it instead;
			// ToArray on an array returns the array itself.
			Assert.Throws<InvalidCastException>(() => array.ToObject());
			Assert.Throws<InvalidCastException>(() => array.ToInt32());
			Assert.Throws<FormatException>(() => value.ToInt32());
			Assert.Null(value.AsArray);
			Assert.Equal(3, array.ToInt32(3));
			Assert.Equal("x", array.ToString("x"));
			Assert.Same(array, array.ToArray());
		}
	}
}
