/*
 * Declares the abstract base of the JSON tree, in which every member except NodeType has a body
 * that throws, returns null or returns a fallback, so a subclass overrides only what its kind
 * supports. The members form three groups: Count and the indexers, the conversions to a kind or a
 * value, and the index- and key-based collection members. Each ToX(defaultValue) form reaches its
 * result by calling the virtual ToX() and catching, so an override of the plain form also decides
 * when the fallback is used. JsonValue overrides only the value conversions and ToString, so every
 * collection member on it throws.
 */
using System;

namespace Hive.Json
{
	/// <summary>
	/// Base of every JSON node. A member that the node's kind lacks throws NotSupportedException,
	/// and a conversion to a kind or a value that the node isn't throws InvalidCastException.
	/// </summary>
	public abstract class JsonNode
	{
		/// <summary>
		/// Node type.
		/// </summary>
		public abstract JsonNodeType NodeType { get; }

		/// <summary>
		/// JsonValue keeps this body, so Count on a value throws instead of giving 0; test NodeType
		/// or AsArray first.
		/// </summary>
		public virtual int Count
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		/// <summary>
		/// The int and string indexers are separate members: node[0] and node["0"] reach different
		/// overrides, and a subclass may support one without the other.
		/// </summary>
		public virtual JsonNode this[int index]
		{
			get
			{
				throw new NotSupportedException();
			}
			set
			{
				throw new NotSupportedException();
			}
		}

		/// <summary>
		/// A char index such as node['a'] converts implicitly to int and reaches the int indexer
		/// with 97, not this one.
		/// </summary>
		public virtual JsonNode this[string key]
		{
			get
			{
				throw new NotSupportedException();
			}
			set
			{
				throw new NotSupportedException();
			}
		}

		//
		// conversions
		//

		public virtual JsonArray ToArray()
		{
			// ToArray and ToObject throw on a mismatch, while AsArray and AsObject give null, so
			// use the As form to test a node's kind without catching.
			throw new InvalidCastException();
		}

		/// <summary>
		/// Null unless the node is an array.
		/// </summary>
		public virtual JsonArray AsArray
		{
			get
			{
				// A JSON null is held as a null reference, not a node, so calling AsArray on it
				// throws NullReferenceException; check the reference for null before calling any
				// member.
				return null;
			}
		}

		public virtual JsonObject ToObject()
		{
			throw new InvalidCastException();
		}

		/// <summary>
		/// Null unless the node is an object.
		/// </summary>
		public virtual JsonObject AsObject
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// The value conversions throw on a node that holds no value. Each fallback form returns
		/// its fallback wherever the plain form throws.
		/// </summary>
		public virtual bool ToBoolean()
		{
			throw new InvalidCastException();
		}

		/// <summary>
		/// The bare catch turns any exception into the fallback, not only InvalidCastException.
		/// With JsonValue made from the string "abc", Convert throws FormatException, so
		/// ToBoolean(true) gives true.
		/// </summary>
		public virtual bool ToBoolean(bool defaultValue)
		{
			try
			{
				return ToBoolean();
			}
			catch
			{
				return defaultValue;
			}
		}

		public virtual int ToInt32()
		{
			throw new InvalidCastException();
		}

		/// <summary>
		/// Overflow falls back too: JsonValue(3000000000L).ToInt32(-1) makes Convert.ToInt32 throw
		/// OverflowException, so -1 comes back. A fractional Double rounds to even instead of
		/// failing: 2.5 gives 2 and 3.5 gives 4.
		/// </summary>
		public virtual int ToInt32(int defaultValue)
		{
			try
			{
				return ToInt32();
			}
			catch
			{
				return defaultValue;
			}
		}

		public virtual long ToInt64()
		{
			throw new InvalidCastException();
		}

		/// <summary>
		/// A UInt64 above long.MaxValue, such as ulong.MaxValue, overflows Convert.ToInt64 and
		/// gives the fallback.
		/// </summary>
		public virtual long ToInt64(long defaultValue)
		{
			try
			{
				return ToInt64();
			}
			catch
			{
				return defaultValue;
			}
		}

		public virtual uint ToUInt32()
		{
			throw new InvalidCastException();
		}

		/// <summary>
		/// Negative values don't fit: JsonValue(-1).ToUInt32(7) overflows in Convert and returns 7.
		/// </summary>
		public virtual uint ToUInt32(uint defaultValue)
		{
			try
			{
				return ToUInt32();
			}
			catch
			{
				return defaultValue;
			}
		}

		public virtual ulong ToUInt64()
		{
			throw new InvalidCastException();
		}

		public virtual ulong ToUInt64(ulong defaultValue)
		{
			try
			{
				return ToUInt64();
			}
			catch
			{
				return defaultValue;
			}
		}

		public virtual float ToSingle()
		{
			throw new InvalidCastException();
		}

		/// <summary>
		/// A string value is parsed in the invariant culture: JsonValue("0.25").ToSingle(-1f) gives
		/// 0.25, while "x" gives -1.
		/// </summary>
		public virtual float ToSingle(float defaultValue)
		{
			try
			{
				return ToSingle();
			}
			catch
			{
				return defaultValue;
			}
		}

		public virtual double ToDouble()
		{
			throw new InvalidCastException();
		}

		public virtual double ToDouble(double defaultValue)
		{
			try
			{
				return ToDouble();
			}
			catch
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// Only a value node has text, so any other node gives the fallback.
		/// </summary>
		public virtual string ToString(string defaultValue)
		{
			// Unlike the other fallback forms, this one doesn't try a plain conversion first.
			// JsonValue replaces it with a version that ignores the fallback and returns its own
			// text.
			return defaultValue;
		}

		//
		// collection members
		//

		public virtual void Add(JsonNode node)
		{
			// The text reader adds every array element here, including a null for a JSON null.
			// Add(null) with a bare literal doesn't compile, because null fits both Add(JsonNode)
			// and Add(string); cast it to the wanted type.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Add and AddNode are separate virtuals, so overriding one leaves the other throwing. The
		/// same holds for each Set/SetX and Add/AddX pair below.
		/// </summary>
		public virtual void AddNode(JsonNode node)
		{
			throw new NotSupportedException();
		}

		public virtual void Set(int index, JsonNode node)
		{
			throw new NotSupportedException();
		}

		public virtual void SetNode(int index, JsonNode node)
		{
			throw new NotSupportedException();
		}

		public virtual void Remove(int index)
		{
			throw new NotSupportedException();
		}

		public virtual bool Remove(JsonNode node)
		{
			// Remove(null) is ambiguous between this overload and Remove(string); a cast to
			// JsonNode picks this one.
			throw new NotSupportedException();
		}

		public virtual void Clear()
		{
			throw new NotSupportedException();
		}

		public virtual void AddRange(JsonNode node)
		{
			throw new NotSupportedException();
		}

		public virtual JsonNode GetNode(int index)
		{
			// Get, Opt and TryGet come per value type and per index or key, each a separate
			// virtual. No form here calls another, so a subclass must override each one it
			// supports.
			throw new NotSupportedException();
		}

		public virtual JsonNode OptNode(int index)
		{
			throw new NotSupportedException();
		}

		public virtual bool TryGetNode(int index, out JsonNode value)
		{
			// On a node that keeps these bodies, the TryGet forms throw rather than returning
			// false.
			throw new NotSupportedException();
		}

		public virtual JsonArray GetArray(int index)
		{
			throw new NotSupportedException();
		}

		public virtual JsonArray OptArray(int index)
		{
			throw new NotSupportedException();
		}

		public virtual bool TryGetArray(int index, out JsonArray value)
		{
			throw new NotSupportedException();
		}

		public virtual JsonObject GetObject(int index)
		{
			throw new NotSupportedException();
		}

		public virtual JsonObject OptObject(int index)
		{
			throw new NotSupportedException();
		}

		public virtual bool TryGetObject(int index, out JsonObject value)
		{
			throw new NotSupportedException();
		}

		public virtual bool GetBoolean(int index)
		{
			throw new NotSupportedException();
		}

		public virtual bool OptBoolean(int index)
		{
			throw new NotSupportedException();
		}

		public virtual bool OptBoolean(int index, bool defaultValue)
		{
			// The fallback is no guard at this level: JsonValue keeps this body, so OptBoolean(0,
			// false) on it throws NotSupportedException, unlike ToBoolean(false).
			throw new NotSupportedException();
		}

		public virtual bool TryGetBoolean(int index, out bool value)
		{
			throw new NotSupportedException();
		}

		public virtual void Set(int index, bool value)
		{
			throw new NotSupportedException();
		}

		public virtual void SetBoolean(int index, bool value)
		{
			throw new NotSupportedException();
		}

		public virtual void Add(bool value)
		{
			throw new NotSupportedException();
		}

		public virtual void AddBoolean(bool value)
		{
			throw new NotSupportedException();
		}

		public virtual int GetInt32(int index)
		{
			throw new NotSupportedException();
		}

		public virtual int OptInt32(int index)
		{
			throw new NotSupportedException();
		}

		public virtual int OptInt32(int index, int defaultValue)
		{
			throw new NotSupportedException();
		}

		public virtual bool TryGetInt32(int index, out int value)
		{
			throw new NotSupportedException();
		}

		public virtual void Set(int index, int value)
		{
			// Overloads are chosen by the argument's static type. Set(0, 5) reaches this int form,
			// Set(0, 5L) the long form and Set(0, 5u) the uint form, and a short argument also
			// lands here.
			throw new NotSupportedException();
		}

		public virtual void SetInt32(int index, int value)
		{
			throw new NotSupportedException();
		}

		public virtual void Add(int value)
		{
			throw new NotSupportedException();
		}

		public virtual void AddInt32(int value)
		{
			throw new NotSupportedException();
		}

		public virtual long GetInt64(int index)
		{
			throw new NotSupportedException();
		}

		public virtual long OptInt64(int index)
		{
			throw new NotSupportedException();
		}

		public virtual long OptInt64(int index, long defaultValue)
		{
			throw new NotSupportedException();
		}

		public virtual bool TryGetInt64(int index, out long value)
		{
			throw new NotSupportedException();
		}

		public virtual void Set(int index, long value)
		{
			throw new NotSupportedException();
		}

		public virtual void SetInt64(int index, long value)
		{
			throw new NotSupportedException();
		}

		public virtual void Add(long value)
		{
			throw new NotSupportedException();
		}

		public virtual void AddInt64(long value)
		{
			throw new NotSupportedException();
		}

		public virtual uint GetUInt32(int index)
		{
			throw new NotSupportedException();
		}

		public virtual uint OptUInt32(int index)
		{
			throw new NotSupportedException();
		}

		public virtual uint OptUInt32(int index, uint defaultValue)
		{
			throw new NotSupportedException();
		}

		public virtual bool TryGetUInt32(int index, out uint value)
		{
			throw new NotSupportedException();
		}

		public virtual void Set(int index, uint value)
		{
			throw new NotSupportedException();
		}

		public virtual void SetUInt32(int index, uint value)
		{
			throw new NotSupportedException();
		}

		public virtual void Add(uint value)
		{
			throw new NotSupportedException();
		}

		public virtual void AddUInt32(uint value)
		{
			throw new NotSupportedException();
		}

		public virtual ulong GetUInt64(int index)
		{
			throw new NotSupportedException();
		}

		public virtual ulong OptUInt64(int index)
		{
			throw new NotSupportedException();
		}

		public virtual ulong OptUInt64(int index, ulong defaultValue)
		{
			throw new NotSupportedException();
		}

		public virtual bool TryGetUInt64(int index, out ulong value)
		{
			throw new NotSupportedException();
		}

		public virtual void Set(int index, ulong value)
		{
			// A ulong argument picks this overload over the float and double forms that it also
			// converts to implicitly.
			throw new NotSupportedException();
		}

		public virtual void SetUInt64(int index, ulong value)
		{
			throw new NotSupportedException();
		}

		public virtual void Add(ulong value)
		{
			throw new NotSupportedException();
		}

		public virtual void AddUInt64(ulong value)
		{
			throw new NotSupportedException();
		}

		public virtual float GetSingle(int index)
		{
			throw new NotSupportedException();
		}

		public virtual float OptSingle(int index)
		{
			throw new NotSupportedException();
		}

		public virtual float OptSingle(int index, float defaultValue)
		{
			throw new NotSupportedException();
		}

		public virtual bool TryGetSingle(int index, out float value)
		{
			throw new NotSupportedException();
		}

		public virtual void Set(int index, float value)
		{
			// A literal 1.5 picks the double overload; only 1.5f or a float variable reaches this
			// one.
			throw new NotSupportedException();
		}

		public virtual void SetSingle(int index, float value)
		{
			throw new NotSupportedException();
		}

		public virtual void Add(float value)
		{
			throw new NotSupportedException();
		}

		public virtual void AddSingle(float value)
		{
			throw new NotSupportedException();
		}

		public virtual double GetDouble(int index)
		{
			throw new NotSupportedException();
		}

		public virtual double OptDouble(int index)
		{
			throw new NotSupportedException();
		}

		public virtual double OptDouble(int index, double defaultValue)
		{
			throw new NotSupportedException();
		}

		public virtual bool TryGetDouble(int index, out double value)
		{
			throw new NotSupportedException();
		}

		public virtual void Set(int index, double value)
		{
			throw new NotSupportedException();
		}

		public virtual void SetDouble(int index, double value)
		{
			throw new NotSupportedException();
		}

		public virtual void Add(double value)
		{
			throw new NotSupportedException();
		}

		public virtual void AddDouble(double value)
		{
			throw new NotSupportedException();
		}

		public virtual string GetString(int index)
		{
			throw new NotSupportedException();
		}

		public virtual string OptString(int index)
		{
			throw new NotSupportedException();
		}

		public virtual string OptString(int index, string defaultValue)
		{
			throw new NotSupportedException();
		}

		public virtual bool TryGetString(int index, out string value)
		{
			throw new NotSupportedException();
		}

		public virtual void Set(int index, string value)
		{
			// Set(0, null) with a bare literal is ambiguous between this and Set(int, JsonNode).
			throw new NotSupportedException();
		}

		public virtual void SetString(int index, string value)
		{
			throw new NotSupportedException();
		}

		public virtual void Add(string value)
		{
			throw new NotSupportedException();
		}

		public virtual void AddString(string value)
		{
			throw new NotSupportedException();
		}

		public virtual void Add(string key, JsonNode node)
		{
			// The key-based members mirror the index-based ones. Add("k", null) is likewise
			// ambiguous between this overload and Add(string, string).
			throw new NotSupportedException();
		}

		public virtual void AddNode(string key, JsonNode node)
		{
			throw new NotSupportedException();
		}

		public virtual void Set(string key, JsonNode node)
		{
			// The text reader stores every object member through this member, null values
			// included. A key repeated in the text therefore calls it once for each occurrence, in
			// text order.
			throw new NotSupportedException();
		}

		public virtual void SetNode(string key, JsonNode node)
		{
			throw new NotSupportedException();
		}

		public virtual bool Remove(string key)
		{
			throw new NotSupportedException();
		}

		public virtual JsonNode GetNode(string key)
		{
			// GetNode('a') converts the char to int and calls GetNode(int) with 97, because no
			// implicit conversion from char to string exists.
			throw new NotSupportedException();
		}

		public virtual JsonNode OptNode(string key)
		{
			throw new NotSupportedException();
		}

		public virtual bool TryGetNode(string key, out JsonNode value)
		{
			throw new NotSupportedException();
		}

		public virtual JsonArray GetArray(string key)
		{
			throw new NotSupportedException();
		}

		public virtual JsonArray OptArray(string key)
		{
			throw new NotSupportedException();
		}

		public virtual bool TryGetArray(string key, out JsonArray value)
		{
			throw new NotSupportedException();
		}

		public virtual JsonObject GetObject(string key)
		{
			throw new NotSupportedException();
		}

		public virtual JsonObject OptObject(string key)
		{
			throw new NotSupportedException();
		}

		public virtual bool TryGetObject(string key, out JsonObject value)
		{
			throw new NotSupportedException();
		}

		public virtual bool GetBoolean(string key)
		{
			throw new NotSupportedException();
		}

		public virtual bool OptBoolean(string key)
		{
			throw new NotSupportedException();
		}

		public virtual bool OptBoolean(string key, bool defaultValue)
		{
			throw new NotSupportedException();
		}

		public virtual bool TryGetBoolean(string key, out bool value)
		{
			throw new NotSupportedException();
		}

		public virtual void Set(string key, bool value)
		{
			throw new NotSupportedException();
		}

		public virtual void SetBoolean(string key, bool value)
		{
			throw new NotSupportedException();
		}

		public virtual void Add(string key, bool value)
		{
			throw new NotSupportedException();
		}

		public virtual void AddBoolean(string key, bool value)
		{
			throw new NotSupportedException();
		}

		public virtual int GetInt32(string key)
		{
			throw new NotSupportedException();
		}

		public virtual int OptInt32(string key)
		{
			throw new NotSupportedException();
		}

		public virtual int OptInt32(string key, int defaultValue)
		{
			throw new NotSupportedException();
		}

		public virtual bool TryGetInt32(string key, out int value)
		{
			throw new NotSupportedException();
		}

		public virtual void Set(string key, int value)
		{
			// As with the index forms, Set("k", 7) reaches this int overload, while Set("k", 7L)
			// reaches the long one.
			throw new NotSupportedException();
		}

		public virtual void SetInt32(string key, int value)
		{
			throw new NotSupportedException();
		}

		public virtual void Add(string key, int value)
		{
			throw new NotSupportedException();
		}

		public virtual void AddInt32(string key, int value)
		{
			throw new NotSupportedException();
		}

		public virtual long GetInt64(string key)
		{
			throw new NotSupportedException();
		}

		public virtual long OptInt64(string key)
		{
			throw new NotSupportedException();
		}

		public virtual long OptInt64(string key, long defaultValue)
		{
			throw new NotSupportedException();
		}

		public virtual bool TryGetInt64(string key, out long value)
		{
			throw new NotSupportedException();
		}

		public virtual void Set(string key, long value)
		{
			throw new NotSupportedException();
		}

		public virtual void SetInt64(string key, long value)
		{
			throw new NotSupportedException();
		}

		public virtual void Add(string key, long value)
		{
			throw new NotSupportedException();
		}

		public virtual void AddInt64(string key, long value)
		{
			throw new NotSupportedException();
		}

		public virtual uint GetUInt32(string key)
		{
			throw new NotSupportedException();
		}

		public virtual uint OptUInt32(string key)
		{
			throw new NotSupportedException();
		}

		public virtual uint OptUInt32(string key, uint defaultValue)
		{
			throw new NotSupportedException();
		}

		public virtual bool TryGetUInt32(string key, out uint value)
		{
			throw new NotSupportedException();
		}

		public virtual void Set(string key, uint value)
		{
			throw new NotSupportedException();
		}

		public virtual void SetUInt32(string key, uint value)
		{
			throw new NotSupportedException();
		}

		public virtual void Add(string key, uint value)
		{
			throw new NotSupportedException();
		}

		public virtual void AddUInt32(string key, uint value)
		{
			throw new NotSupportedException();
		}

		public virtual ulong GetUInt64(string key)
		{
			throw new NotSupportedException();
		}

		public virtual ulong OptUInt64(string key)
		{
			throw new NotSupportedException();
		}

		public virtual ulong OptUInt64(string key, ulong defaultValue)
		{
			throw new NotSupportedException();
		}

		public virtual bool TryGetUInt64(string key, out ulong value)
		{
			throw new NotSupportedException();
		}

		public virtual void Set(string key, ulong value)
		{
			throw new NotSupportedException();
		}

		public virtual void SetUInt64(string key, ulong value)
		{
			throw new NotSupportedException();
		}

		public virtual void Add(string key, ulong value)
		{
			throw new NotSupportedException();
		}

		public virtual void AddUInt64(string key, ulong value)
		{
			throw new NotSupportedException();
		}

		public virtual float GetSingle(string key)
		{
			throw new NotSupportedException();
		}

		public virtual float OptSingle(string key)
		{
			throw new NotSupportedException();
		}

		public virtual float OptSingle(string key, float defaultValue)
		{
			throw new NotSupportedException();
		}

		public virtual bool TryGetSingle(string key, out float value)
		{
			throw new NotSupportedException();
		}

		public virtual void Set(string key, float value)
		{
			throw new NotSupportedException();
		}

		public virtual void SetSingle(string key, float value)
		{
			throw new NotSupportedException();
		}

		public virtual void Add(string key, float value)
		{
			throw new NotSupportedException();
		}

		public virtual void AddSingle(string key, float value)
		{
			throw new NotSupportedException();
		}

		public virtual double GetDouble(string key)
		{
			throw new NotSupportedException();
		}

		public virtual double OptDouble(string key)
		{
			throw new NotSupportedException();
		}

		public virtual double OptDouble(string key, double defaultValue)
		{
			throw new NotSupportedException();
		}

		public virtual bool TryGetDouble(string key, out double value)
		{
			throw new NotSupportedException();
		}

		public virtual void Set(string key, double value)
		{
			throw new NotSupportedException();
		}

		public virtual void SetDouble(string key, double value)
		{
			throw new NotSupportedException();
		}

		public virtual void Add(string key, double value)
		{
			throw new NotSupportedException();
		}

		public virtual void AddDouble(string key, double value)
		{
			throw new NotSupportedException();
		}

		public virtual string GetString(string key)
		{
			throw new NotSupportedException();
		}

		public virtual string OptString(string key)
		{
			throw new NotSupportedException();
		}

		public virtual string OptString(string key, string defaultValue)
		{
			throw new NotSupportedException();
		}

		public virtual bool TryGetString(string key, out string value)
		{
			// TryGetString(key, out value) on a JsonValue throws. For a node of unknown kind, go
			// through AsObject and a null check before using key members.
			throw new NotSupportedException();
		}

		public virtual void Set(string key, string value)
		{
			throw new NotSupportedException();
		}

		public virtual void SetString(string key, string value)
		{
			throw new NotSupportedException();
		}

		public virtual void Add(string key, string value)
		{
			throw new NotSupportedException();
		}

		public virtual void AddString(string key, string value)
		{
			throw new NotSupportedException();
		}
	}
}
