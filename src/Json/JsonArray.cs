/*
 * Stores a JSON array as an ordered list of nodes and overrides the node base class's index-based
 * accessors for it. Reads come in three forms. Get methods index directly and let the list or the
 * element's conversion throw. Opt methods return null or a default when the index is out of range
 * or the slot holds null. TryGet methods report success through a bool instead of throwing. Typed
 * Set and Add overloads wrap primitives in a new JsonValue before storing them. The binary
 * formatter fills and walks the list directly through GetCollection.
 */
using System;
using System.Collections.Generic;

namespace Hive.Json
{
	/// <summary>
	/// JSON array.
	/// </summary>
	public class JsonArray : JsonNode, IEnumerable<JsonNode>
	{
		//
		// public override properties
		//

		/// <summary>
		/// Node type.
		/// </summary>
		public override JsonNodeType NodeType { get { return JsonNodeType.Array; } }

		/// <summary>
		/// Node collection
		/// </summary>
		private List<JsonNode> _collection = new List<JsonNode>();

		//
		// internal methods and properties
		//

		internal List<JsonNode> GetCollection()
		{
			// Returns the live list, not a copy, so the formatter and AddRange can fill it without
			// going through the overrides.
			return _collection;
		}

		//
		// public override methods
		//

		public override void Add(JsonNode node)
		{
			// Stores the node as given, including null; a null slot later makes Opt calls return
			// their fallback and TryGet calls return false.
			_collection.Add(node);
		}

		public override void AddNode(JsonNode node)
		{
			_collection.Add(node);
		}

		/// <summary>
		/// Replaces an existing slot only: index must be in 0..Count-1, so Set(Count, x) throws
		/// rather than appending.
		/// </summary>
		public override void Set(int index, JsonNode node)
		{
			_collection[index] = node;
		}

		public override void SetNode(int index, JsonNode node)
		{
			_collection[index] = node;
		}

		public override int Count
		{
			get
			{
				return _collection.Count;
			}
		}

		/// <summary>
		/// Later elements shift down by one, so every index after this one changes.
		/// </summary>
		public override void Remove(int index)
		{
			_collection.RemoveAt(index);
		}

		/// <summary>
		/// Removes only the first element equal to node and reports whether one was found.
		/// </summary>
		public override bool Remove(JsonNode node)
		{
			return _collection.Remove(node);
		}

		public override void Clear()
		{
			_collection.Clear();
		}

		public override JsonNode this[int index]
		{
			get
			{
				return _collection[index];
			}
			set
			{
				_collection[index] = value;
			}
		}

		public IEnumerator<JsonNode> GetEnumerator()
		{
			return _collection.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return _collection.GetEnumerator();
		}

		public override void AddRange(JsonNode node)
		{
			// Elements are shared, not cloned, so both arrays end up holding the same node
			// objects.
			var bulk = node.ToArray().GetCollection();
			var target = this.GetCollection();

			// The count is read before the loop so AddRange(this) on [a, b] appends a and b once,
			// giving [a, b, a, b], instead of chasing the growing list forever.
			var length = bulk.Count;
			for (int i = 0; i < length; i++)
			{
				target.Add(bulk[i]);
			}
		}

		public override JsonNode GetNode(int index)
		{
			return _collection[index];
		}

		/// <summary>
		/// Any out-of-range index, negatives included, gives null instead of throwing.
		/// </summary>
		public override JsonNode OptNode(int index)
		{
			if (index < 0 || index >= _collection.Count)
			{
				return null;
			}

			return _collection[index];
		}

		public override bool TryGetNode(int index, out JsonNode value)
		{
			value = null;
			if (index >= 0 && index < _collection.Count)
			{
				value = _collection[index];
			}
			// False both for an out-of-range index and for an in-range slot that holds null.
			return (value != null);
		}

		/// <summary>
		/// An array converts to itself, so edits made through the result change this array.
		/// </summary>
		public override JsonArray ToArray()
		{
			return this;
		}

		public override JsonArray AsArray
		{
			get
			{
				return this;
			}
		}

		public override JsonArray GetArray(int index)
		{
			// Get uses the element's ToArray while OptArray and TryGetArray use AsArray; the
			// element's type decides what each does.
			return _collection[index].ToArray();
		}

		public override JsonArray OptArray(int index)
		{
			JsonNode node = null;
			if (index >= 0 && index < _collection.Count)
			{
				node = _collection[index];
			}
			if (node == null)
			{
				return null;
			}
			return node.AsArray;
		}

		public override bool TryGetArray(int index, out JsonArray value)
		{
			value = null;
			if (index >= 0 && index < _collection.Count)
			{
				// The null-conditional keeps a null slot from throwing; it is reported as false
				// like a missing index.
				value = _collection[index]?.AsArray;
			}
			return (value != null);
		}

		public override JsonObject GetObject(int index)
		{
			return _collection[index].ToObject();
		}

		public override JsonObject OptObject(int index)
		{
			JsonNode node = null;
			if (index >= 0 && index < _collection.Count)
			{
				node = _collection[index];
			}
			if (node == null)
			{
				return null;
			}
			return node.AsObject;
		}

		public override bool TryGetObject(int index, out JsonObject value)
		{
			value = null;
			if (index >= 0 && index < _collection.Count)
			{
				value = _collection[index]?.AsObject;
			}
			return (value != null);
		}

		public override bool GetBoolean(int index)
		{
			// Throws for a bad index or a null slot; conversion failures come from the element's
			// own ToBoolean.
			return _collection[index].ToBoolean();
		}

		public override bool OptBoolean(int index)
		{
			JsonNode node = null;
			if (index >= 0 && index < _collection.Count)
			{
				node = _collection[index];
			}
			if (node == null)
			{
				return default(bool);
			}
			// The fallback covers a missing index or null slot and is also handed to the element's
			// conversion.
			return node.ToBoolean(default(bool));
		}

		public override bool OptBoolean(int index, bool defaultValue)
		{
			JsonNode node = null;
			if (index >= 0 && index < _collection.Count)
			{
				node = _collection[index];
			}
			if (node == null)
			{
				return defaultValue;
			}
			return node.ToBoolean(defaultValue);
		}

		public override bool TryGetBoolean(int index, out bool value)
		{
			value = default(bool);
			if (index < 0 || index >= _collection.Count)
			{
				return false;
			}
			// Any exception from the conversion, including a null slot's NullReferenceException,
			// becomes false with value left at its default.
			try
			{
				value = _collection[index].ToBoolean();
				return true;
			}
			catch
			{
				return false;
			}
		}

		public override void Set(int index, bool value)
		{
			// Typed setters wrap the value in a new JsonValue and go through Set(int, JsonNode),
			// so the same in-range rule applies.
			Set(index, new JsonValue(value));
		}

		public override void SetBoolean(int index, bool value)
		{
			Set(index, new JsonValue(value));
		}

		public override void Add(bool value)
		{
			// Appends a new JsonValue at the end, growing Count by one.
			Add(new JsonValue(value));
		}

		public override void AddBoolean(bool value)
		{
			Add(new JsonValue(value));
		}

		public override int GetInt32(int index)
		{
			return _collection[index].ToInt32();
		}

		public override int OptInt32(int index)
		{
			JsonNode node = null;
			if (index >= 0 && index < _collection.Count)
			{
				node = _collection[index];
			}
			if (node == null)
			{
				// With no fallback given, a missing index or null slot reads as 0.
				return default(int);
			}
			return node.ToInt32(default(int));
		}

		public override int OptInt32(int index, int defaultValue)
		{
			JsonNode node = null;
			if (index >= 0 && index < _collection.Count)
			{
				node = _collection[index];
			}
			if (node == null)
			{
				return defaultValue;
			}
			return node.ToInt32(defaultValue);
		}

		public override bool TryGetInt32(int index, out int value)
		{
			value = default(int);
			if (index < 0 || index >= _collection.Count)
			{
				return false;
			}
			try
			{
				// Same rule as the other TryGet methods: a null slot or failed conversion returns
				// false and leaves value at 0.
				value = _collection[index].ToInt32();
				return true;
			}
			catch
			{
				return false;
			}
		}

		public override void Set(int index, int value)
		{
			Set(index, new JsonValue(value));
		}

		public override void SetInt32(int index, int value)
		{
			Set(index, new JsonValue(value));
		}

		public override void Add(int value)
		{
			Add(new JsonValue(value));
		}

		public override void AddInt32(int value)
		{
			Add(new JsonValue(value));
		}

		public override long GetInt64(int index)
		{
			return _collection[index].ToInt64();
		}

		public override long OptInt64(int index)
		{
			JsonNode node = null;
			if (index >= 0 && index < _collection.Count)
			{
				node = _collection[index];
			}
			if (node == null)
			{
				return default(long);
			}
			return node.ToInt64(default(long));
		}

		public override long OptInt64(int index, long defaultValue)
		{
			JsonNode node = null;
			if (index >= 0 && index < _collection.Count)
			{
				node = _collection[index];
			}
			if (node == null)
			{
				return defaultValue;
			}
			return node.ToInt64(defaultValue);
		}

		public override bool TryGetInt64(int index, out long value)
		{
			value = default(long);
			if (index < 0 || index >= _collection.Count)
			{
				return false;
			}
			try
			{
				value = _collection[index].ToInt64();
				return true;
			}
			catch
			{
				return false;
			}
		}

		public override void Set(int index, long value)
		{
			Set(index, new JsonValue(value));
		}

		public override void SetInt64(int index, long value)
		{
			Set(index, new JsonValue(value));
		}

		public override void Add(long value)
		{
			Add(new JsonValue(value));
		}

		public override void AddInt64(long value)
		{
			// The named form fixes the parameter type, so AddInt64(5) passes a long to JsonValue
			// where Add(5) would resolve to the int overload.
			Add(new JsonValue(value));
		}

		public override uint GetUInt32(int index)
		{
			return _collection[index].ToUInt32();
		}

		public override uint OptUInt32(int index)
		{
			JsonNode node = null;
			if (index >= 0 && index < _collection.Count)
			{
				node = _collection[index];
			}
			if (node == null)
			{
				return default(uint);
			}
			return node.ToUInt32(default(uint));
		}

		public override uint OptUInt32(int index, uint defaultValue)
		{
			JsonNode node = null;
			if (index >= 0 && index < _collection.Count)
			{
				node = _collection[index];
			}
			if (node == null)
			{
				return defaultValue;
			}
			return node.ToUInt32(defaultValue);
		}

		public override bool TryGetUInt32(int index, out uint value)
		{
			value = default(uint);
			if (index < 0 || index >= _collection.Count)
			{
				return false;
			}
			try
			{
				value = _collection[index].ToUInt32();
				return true;
			}
			catch
			{
				return false;
			}
		}

		public override void Set(int index, uint value)
		{
			Set(index, new JsonValue(value));
		}

		public override void SetUInt32(int index, uint value)
		{
			Set(index, new JsonValue(value));
		}

		public override void Add(uint value)
		{
			Add(new JsonValue(value));
		}

		public override void AddUInt32(uint value)
		{
			// AddUInt32(7) passes a uint, while Add(7) would pick the int overload and build a
			// different JsonValue.
			Add(new JsonValue(value));
		}

		public override ulong GetUInt64(int index)
		{
			return _collection[index].ToUInt64();
		}

		public override ulong OptUInt64(int index)
		{
			JsonNode node = null;
			if (index >= 0 && index < _collection.Count)
			{
				node = _collection[index];
			}
			if (node == null)
			{
				return default(ulong);
			}
			return node.ToUInt64(default(ulong));
		}

		public override ulong OptUInt64(int index, ulong defaultValue)
		{
			JsonNode node = null;
			if (index >= 0 && index < _collection.Count)
			{
				node = _collection[index];
			}
			if (node == null)
			{
				return defaultValue;
			}
			return node.ToUInt64(defaultValue);
		}

		public override bool TryGetUInt64(int index, out ulong value)
		{
			value = default(ulong);
			if (index < 0 || index >= _collection.Count)
			{
				return false;
			}
			try
			{
				value = _collection[index].ToUInt64();
				return true;
			}
			catch
			{
				return false;
			}
		}

		public override void Set(int index, ulong value)
		{
			Set(index, new JsonValue(value));
		}

		public override void SetUInt64(int index, ulong value)
		{
			Set(index, new JsonValue(value));
		}

		public override void Add(ulong value)
		{
			Add(new JsonValue(value));
		}

		public override void AddUInt64(ulong value)
		{
			Add(new JsonValue(value));
		}

		public override float GetSingle(int index)
		{
			return _collection[index].ToSingle();
		}

		public override float OptSingle(int index)
		{
			JsonNode node = null;
			if (index >= 0 && index < _collection.Count)
			{
				node = _collection[index];
			}
			if (node == null)
			{
				// For floats the parameterless form falls back to 0f.
				return default(float);
			}
			return node.ToSingle(default(float));
		}

		public override float OptSingle(int index, float defaultValue)
		{
			JsonNode node = null;
			if (index >= 0 && index < _collection.Count)
			{
				node = _collection[index];
			}
			if (node == null)
			{
				return defaultValue;
			}
			return node.ToSingle(defaultValue);
		}

		public override bool TryGetSingle(int index, out float value)
		{
			value = default(float);
			if (index < 0 || index >= _collection.Count)
			{
				return false;
			}
			try
			{
				value = _collection[index].ToSingle();
				return true;
			}
			catch
			{
				return false;
			}
		}

		public override void Set(int index, float value)
		{
			Set(index, new JsonValue(value));
		}

		public override void SetSingle(int index, float value)
		{
			Set(index, new JsonValue(value));
		}

		public override void Add(float value)
		{
			Add(new JsonValue(value));
		}

		public override void AddSingle(float value)
		{
			// AddSingle(1) forces the float constructor, whereas Add(1) would resolve to the int
			// overload.
			Add(new JsonValue(value));
		}

		public override double GetDouble(int index)
		{
			return _collection[index].ToDouble();
		}

		public override double OptDouble(int index)
		{
			JsonNode node = null;
			if (index >= 0 && index < _collection.Count)
			{
				node = _collection[index];
			}
			if (node == null)
			{
				return default(double);
			}
			return node.ToDouble(default(double));
		}

		public override double OptDouble(int index, double defaultValue)
		{
			JsonNode node = null;
			if (index >= 0 && index < _collection.Count)
			{
				node = _collection[index];
			}
			if (node == null)
			{
				return defaultValue;
			}
			return node.ToDouble(defaultValue);
		}

		public override bool TryGetDouble(int index, out double value)
		{
			value = default(double);
			if (index < 0 || index >= _collection.Count)
			{
				return false;
			}
			try
			{
				value = _collection[index].ToDouble();
				return true;
			}
			catch
			{
				return false;
			}
		}

		public override void Set(int index, double value)
		{
			Set(index, new JsonValue(value));
		}

		public override void SetDouble(int index, double value)
		{
			Set(index, new JsonValue(value));
		}

		public override void Add(double value)
		{
			Add(new JsonValue(value));
		}

		public override void AddDouble(double value)
		{
			Add(new JsonValue(value));
		}

		public override string GetString(int index)
		{
			// Uses the element's ToString(), so a null slot throws NullReferenceException here.
			return _collection[index].ToString();
		}

		public override string OptString(int index)
		{
			JsonNode node = null;
			if (index >= 0 && index < _collection.Count)
			{
				node = _collection[index];
			}
			if (node == null)
			{
				return null;
			}
			// The fallback here is null, matching the missing-index case.
			return node.ToString(default(string));
		}

		public override string OptString(int index, string defaultValue)
		{
			JsonNode node = null;
			if (index >= 0 && index < _collection.Count)
			{
				node = _collection[index];
			}
			if (node == null)
			{
				return defaultValue;
			}
			return node.ToString(defaultValue);
		}

		public override bool TryGetString(int index, out string value)
		{
			value = null;
			if (index < 0 || index >= _collection.Count)
			{
				return false;
			}
			try
			{
				// A null slot throws inside the try and is reported as false with value left null.
				value = _collection[index].ToString();
				return true;
			}
			catch
			{
				return false;
			}
		}

		public override void Set(int index, string value)
		{
			Set(index, new JsonValue(value));
		}

		public override void SetString(int index, string value)
		{
			Set(index, new JsonValue(value));
		}

		public override void Add(string value)
		{
			// A null literal passed to Add is ambiguous between this overload and Add(JsonNode);
			// AddString or AddNode states which one is meant.
			Add(new JsonValue(value));
		}

		public override void AddString(string value)
		{
			Add(new JsonValue(value));
		}
	}
}
