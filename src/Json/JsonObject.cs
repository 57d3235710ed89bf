/*
 * Holds a JSON object as a string-keyed dictionary of child nodes and implements the JsonNode
 * accessors for it. Add inserts only new keys, Set inserts or replaces, and each typed Set/Add
 * wraps its value in a new JsonValue. Each type has three kinds of read: Get throws when the key
 * is missing, Opt returns a default for a missing key or a stored null, and TryGet reports failure
 * as false. The *FromPath methods pass the path to ParsePath, which walks nested objects and can
 * create missing ones, then make the matching single-key call on the last object reached.
 */
using System;
using System.Collections.Generic;

namespace Hive.Json
{
	/// <summary>
	/// Enumeration yields the dictionary's own key/value pairs in the dictionary's order. Keys
	/// compare with the default ordinal, case-sensitive string comparer.
	/// </summary>
	public class JsonObject : JsonNode, IEnumerable<KeyValuePair<string, JsonNode>>
	{
		/// <summary>
		/// Fixed to Object for every instance, whatever the contents.
		/// </summary>
		public override JsonNodeType NodeType
		{
			get
			{
				return JsonNodeType.Object;
			}
		}

		/// <summary>
		/// Returns the live dictionary rather than a copy, so changes made through it show up in
		/// this object at once. AddRange reads another object's entries through it.
		/// </summary>
		internal Dictionary<string, JsonNode> GetCollection()
		{
			return this._collection;
		}

		public override int Count
		{
			get
			{
				return this._collection.Count;
			}
		}

		/// <summary>
		/// Dictionary.Add throws ArgumentException when the key is already present and
		/// ArgumentNullException for a null key. So Add and every typed Add overload fail on
		/// duplicates instead of overwriting; use Set to replace.
		/// </summary>
		public override void Add(string key, JsonNode node)
		{
			this._collection.Add(key, node);
		}

		/// <summary>
		/// AddNode and SetNode forward to Add and Set, so they follow the same duplicate-key rules.
		/// </summary>
		public override void AddNode(string key, JsonNode node)
		{
			this.Add(key, node);
		}

		/// <summary>
		/// Inserts or overwrites. For example, Set("a", x) on {a: y} leaves one entry a -&gt; x,
		/// and Count stays the same. A null key still throws from the dictionary.
		/// </summary>
		public override void Set(string key, JsonNode node)
		{
			if (this._collection.ContainsKey(key))
			{
				this._collection[key] = node;
			}
			else
			{
				this._collection.Add(key, node);
			}
		}

		public override void SetNode(string key, JsonNode node)
		{
			this.Set(key, node);
		}

		/// <summary>
		/// Finds the first entry, in enumeration order, whose value is this exact instance
		/// (reference identity, not value equality), then removes it by key. The loop only records
		/// the key and breaks, so no removal happens while the dictionary is being enumerated. A
		/// null key can never be stored, so key != null means a match was found. Passing null
		/// removes an entry whose stored value is null.
		/// </summary>
		public override bool Remove(JsonNode node)
		{
			string key = null;
			foreach (KeyValuePair<string, JsonNode> keyValuePair in this._collection)
			{
				if (object.ReferenceEquals(keyValuePair.Value, node))
				{
					key = keyValuePair.Key;
					break;
				}
			}
			return key != null && this._collection.Remove(key);
		}

		public override bool Remove(string key)
		{
			return this._collection.Remove(key);
		}

		public override void Clear()
		{
			this._collection.Clear();
		}

		public bool ContainsKey(string key)
		{
			return this._collection.ContainsKey(key);
		}

		/// <summary>
		/// The getter throws KeyNotFoundException for a missing key, unlike OptNode. The setter
		/// goes through Set, so assigning never throws on an existing key.
		/// </summary>
		public override JsonNode this[string key]
		{
			get
			{
				return this._collection[key];
			}
			set
			{
				this.Set(key, value);
			}
		}

		/// <summary>
		/// Hands out the dictionary enumerator directly. Adding or removing entries while a foreach
		/// runs over this object makes the next MoveNext throw InvalidOperationException.
		/// </summary>
		public IEnumerator<KeyValuePair<string, JsonNode>> GetEnumerator()
		{
			return this._collection.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return this._collection.GetEnumerator();
		}

		/// <summary>
		/// Merges another object's entries with Set, so on a shared key the incoming value wins:
		/// {a:1,b:2} merged with {b:3} gives {a:1,b:3}. The same node instances end up referenced
		/// from both objects. What ToObject does with a node that is not an object is decided by
		/// that node's type.
		/// </summary>
		public override void AddRange(JsonNode node)
		{
			JsonObject jsonObject = node.ToObject();
			foreach (KeyValuePair<string, JsonNode> current in jsonObject.GetCollection())
			{
				this.Set(current.Key, current.Value);
			}
		}

		/// <summary>
		/// Splits the path on both '/' and '.', treating them alike. The last segment becomes the
		/// key, and the earlier segments are walked as nested objects through OptObject. When a
		/// step yields null, the method returns false with parentNode null, or, if create is set,
		/// stores a new empty JsonObject there with Set, replacing any entry under that name.
		/// Example: on {a:{}}, the path "a.b/c" with create false stops at b and returns false;
		/// with create true it adds b:{} under a and returns that object with key "c".
		/// </summary>
		private bool ParsePath(string path, bool create, out JsonNode parentNode, out string key)
		{
			string[] segments = path.Split(new char[]
			{
				'/',
				'.'
			});
			if (segments == null || segments.Length < 1)
			{
				throw new System.FormatException("Invalid path");
			}
			// Every parent reached is a JsonObject: this object, an OptObject result or a new
			// JsonObject. An empty segment, from a path like "a..b" or an empty path, is used as
			// the key "" rather than skipped.
			int keyIndex = segments.Length - 1;
			key = segments[keyIndex];
			parentNode = null;
			JsonNode parent = this;
			for (int i = 0; i < keyIndex; i++)
			{
				JsonNode child = parent.OptObject(segments[i]);
				if (child == null)
				{
					if (!create)
					{
						return false;
					}
					child = new JsonObject();
					parent.Set(segments[i], child);
				}
				parent = child;
			}
			parentNode = parent;
			return true;
		}

		public override JsonNode GetNode(string key)
		{
			return this._collection[key];
		}

		/// <summary>
		/// Gives null both for a missing key and for a key stored with a null value. TryGetNode is
		/// the way to tell the two apart.
		/// </summary>
		public override JsonNode OptNode(string key)
		{
			JsonNode result;
			if (!this._collection.TryGetValue(key, out result))
			{
				return null;
			}
			return result;
		}

		public override bool TryGetNode(string key, out JsonNode value)
		{
			return this._collection.TryGetValue(key, out value);
		}

		public override JsonArray GetArray(string key)
		{
			return this._collection[key].ToArray();
		}

		/// <summary>
		/// A stored null and a missing key both give null; otherwise the result is whatever AsArray
		/// gives for that node.
		/// </summary>
		public override JsonArray OptArray(string key)
		{
			JsonNode jsonNode;
			if (!this._collection.TryGetValue(key, out jsonNode) || jsonNode == null)
			{
				return null;
			}
			return jsonNode.AsArray;
		}

		/// <summary>
		/// Returns true only when the key exists and AsArray gives a non-null array. A key holding
		/// null, or a node that AsArray turns into null, returns false with value null.
		/// </summary>
		public override bool TryGetArray(string key, out JsonArray value)
		{
			value = null;
			JsonNode jsonNode = null;
			if (!this._collection.TryGetValue(key, out jsonNode))
			{
				return false;
			}
			value = jsonNode?.AsArray;
			return value != null;
		}

		public override JsonObject ToObject()
		{
			return this;
		}

		public override JsonObject AsObject
		{
			get
			{
				return this;
			}
		}

		public override JsonObject GetObject(string key)
		{
			return this._collection[key].ToObject();
		}

		public override JsonObject OptObject(string key)
		{
			JsonNode jsonNode;
			if (!this._collection.TryGetValue(key, out jsonNode) || jsonNode == null)
			{
				return null;
			}
			return jsonNode.AsObject;
		}

		public override bool TryGetObject(string key, out JsonObject value)
		{
			value = null;
			JsonNode jsonNode = null;
			if (!this._collection.TryGetValue(key, out jsonNode))
			{
				return false;
			}
			value = jsonNode?.AsObject;
			return value != null;
		}

		/// <summary>
		/// Throws KeyNotFoundException for a missing key. A key that holds null throws
		/// NullReferenceException when ToBoolean is called on it.
		/// </summary>
		public override bool GetBoolean(string key)
		{
			return this._collection[key].ToBoolean();
		}

		/// <summary>
		/// Every Opt overload below follows this pattern. A missing key or a stored null returns
		/// the default without calling the converter; otherwise the node's To method receives the
		/// same default to use itself.
		/// </summary>
		public override bool OptBoolean(string key)
		{
			JsonNode jsonNode;
			if (!this._collection.TryGetValue(key, out jsonNode) || jsonNode == null)
			{
				return false;
			}
			return jsonNode.ToBoolean(false);
		}

		public override bool OptBoolean(string key, bool defaultValue)
		{
			JsonNode jsonNode;
			if (!this._collection.TryGetValue(key, out jsonNode) || jsonNode == null)
			{
				return defaultValue;
			}
			return jsonNode.ToBoolean(defaultValue);
		}

		/// <summary>
		/// Every TryGet overload catches any exception from the conversion, including the
		/// NullReferenceException raised by a key stored as null. It then returns false, with value
		/// left at the type's default set at the top.
		/// </summary>
		public override bool TryGetBoolean(string key, out bool value)
		{
			value = false;
			JsonNode jsonNode = null;
			if (!this._collection.TryGetValue(key, out jsonNode))
			{
				return false;
			}
			try
			{
				value = jsonNode.ToBoolean();
				return true;
			}
			catch
			{
			}
			return false;
		}

		/// <summary>
		/// Set(key, bool) and SetBoolean make the same call. Like the other typed setters, both
		/// wrap the value in a fresh JsonValue and replace any existing entry.
		/// </summary>
		public override void Set(string key, bool value)
		{
			this.Set(key, new JsonValue(value));
		}

		public override void SetBoolean(string key, bool value)
		{
			this.Set(key, new JsonValue(value));
		}

		public override void Add(string key, bool value)
		{
			this.Add(key, new JsonValue(value));
		}

		public override void AddBoolean(string key, bool value)
		{
			this.Add(key, new JsonValue(value));
		}

		/// <summary>
		/// A missing intermediate object raises the generic Exception with the path in its message.
		/// A missing final key instead surfaces as the dictionary's KeyNotFoundException from
		/// GetBoolean on the parent.
		/// </summary>
		public bool GetBooleanFromPath(string path)
		{
			string key;
			JsonNode jsonNode;
			if (this.ParsePath(path, false, out jsonNode, out key))
			{
				return jsonNode.GetBoolean(key);
			}
			throw new System.Exception(string.Format("node '{0}' is not found", path));
		}

		public bool OptBooleanFromPath(string path)
		{
			string key;
			JsonNode jsonNode;
			// The && short-circuits, so a path with missing parents returns false without calling
			// OptBoolean.
			return this.ParsePath(path, false, out jsonNode, out key) && jsonNode.OptBoolean(key, false);
		}

		public bool OptBooleanFromPath(string path, bool defaultValue)
		{
			string key;
			JsonNode jsonNode;
			if (this.ParsePath(path, false, out jsonNode, out key))
			{
				return jsonNode.OptBoolean(key, defaultValue);
			}
			return defaultValue;
		}

		/// <summary>
		/// ParsePath is called with create set, so it always reaches the end and yields a parent,
		/// and its result can be ignored. Example: SetBooleanToPath("x/y", true) on an empty object
		/// leaves {x:{y:true}}.
		/// </summary>
		public void SetBooleanToPath(string path, bool value)
		{
			string key;
			JsonNode jsonNode;
			this.ParsePath(path, true, out jsonNode, out key);
			jsonNode.Set(key, value);
		}

		public override int GetInt32(string key)
		{
			return this._collection[key].ToInt32();
		}

		/// <summary>
		/// With "n" absent or null, the result is 0 without any conversion. Otherwise it is
		/// whatever ToInt32(0) gives for the stored node.
		/// </summary>
		public override int OptInt32(string key)
		{
			JsonNode jsonNode;
			if (!this._collection.TryGetValue(key, out jsonNode) || jsonNode == null)
			{
				return 0;
			}
			return jsonNode.ToInt32(0);
		}

		public override int OptInt32(string key, int defaultValue)
		{
			JsonNode jsonNode;
			if (!this._collection.TryGetValue(key, out jsonNode) || jsonNode == null)
			{
				return defaultValue;
			}
			return jsonNode.ToInt32(defaultValue);
		}

		/// <summary>
		/// Value stays 0 when the key is absent or the conversion throws, so callers must check the
		/// return value rather than test for 0.
		/// </summary>
		public override bool TryGetInt32(string key, out int value)
		{
			value = 0;
			JsonNode jsonNode = null;
			if (!this._collection.TryGetValue(key, out jsonNode))
			{
				return false;
			}
			try
			{
				value = jsonNode.ToInt32();
				return true;
			}
			catch
			{
			}
			return false;
		}

		public override void Set(string key, int value)
		{
			this.Set(key, new JsonValue(value));
		}

		public override void SetInt32(string key, int value)
		{
			this.Set(key, new JsonValue(value));
		}

		public override void Add(string key, int value)
		{
			this.Add(key, new JsonValue(value));
		}

		public override void AddInt32(string key, int value)
		{
			this.Add(key, new JsonValue(value));
		}

		/// <summary>
		/// Resolves the intermediate objects first, then reads the last key. For "a.n" on
		/// {a:{n:5}}, it walks to a and returns GetInt32("n") on that object.
		/// </summary>
		public int GetInt32FromPath(string path)
		{
			string key;
			JsonNode jsonNode;
			if (this.ParsePath(path, false, out jsonNode, out key))
			{
				return jsonNode.GetInt32(key);
			}
			throw new System.Exception(string.Format("node '{0}' is not found", path));
		}

		/// <summary>
		/// Returns 0 when a parent is missing and when the final key is absent or null, so 0 cannot
		/// tell these cases apart from a stored zero.
		/// </summary>
		public int OptInt32FromPath(string path)
		{
			string key;
			JsonNode jsonNode;
			if (this.ParsePath(path, false, out jsonNode, out key))
			{
				return jsonNode.OptInt32(key, 0);
			}
			return 0;
		}

		public int OptInt32FromPath(string path, int defaultValue)
		{
			string key;
			JsonNode jsonNode;
			if (this.ParsePath(path, false, out jsonNode, out key))
			{
				return jsonNode.OptInt32(key, defaultValue);
			}
			return defaultValue;
		}

		public void SetInt32ToPath(string path, int value)
		{
			string key;
			JsonNode jsonNode;
			this.ParsePath(path, true, out jsonNode, out key);
			// jsonNode is typed as JsonNode, so this virtual Set(string, int) dispatches to the
			// JsonObject override, which wraps the value in a JsonValue.
			jsonNode.Set(key, value);
		}

		public override long GetInt64(string key)
		{
			return this._collection[key].ToInt64();
		}

		public override long OptInt64(string key)
		{
			JsonNode jsonNode;
			if (!this._collection.TryGetValue(key, out jsonNode) || jsonNode == null)
			{
				return 0L;
			}
			return jsonNode.ToInt64(0L);
		}

		public override long OptInt64(string key, long defaultValue)
		{
			JsonNode jsonNode;
			if (!this._collection.TryGetValue(key, out jsonNode) || jsonNode == null)
			{
				return defaultValue;
			}
			return jsonNode.ToInt64(defaultValue);
		}

		public override bool TryGetInt64(string key, out long value)
		{
			value = 0L;
			JsonNode jsonNode = null;
			if (!this._collection.TryGetValue(key, out jsonNode))
			{
				return false;
			}
			try
			{
				value = jsonNode.ToInt64();
				return true;
			}
			catch
			{
			}
			return false;
		}

		/// <summary>
		/// The long overloads mirror the int ones. Overload resolution picks them only for a long
		/// argument; an int literal goes to Set(string, int).
		/// </summary>
		public override void Set(string key, long value)
		{
			this.Set(key, new JsonValue(value));
		}

		public override void SetInt64(string key, long value)
		{
			this.Set(key, new JsonValue(value));
		}

		public override void Add(string key, long value)
		{
			this.Add(key, new JsonValue(value));
		}

		public override void AddInt64(string key, long value)
		{
			this.Add(key, new JsonValue(value));
		}

		public long GetInt64FromPath(string path)
		{
			string key;
			JsonNode jsonNode;
			if (this.ParsePath(path, false, out jsonNode, out key))
			{
				return jsonNode.GetInt64(key);
			}
			throw new System.Exception(string.Format("node '{0}' is not found", path));
		}

		public long OptInt64FromPath(string path)
		{
			string key;
			JsonNode jsonNode;
			if (this.ParsePath(path, false, out jsonNode, out key))
			{
				return jsonNode.OptInt64(key, 0L);
			}
			return 0L;
		}

		public long OptInt64FromPath(string path, long defaultValue)
		{
			string key;
			JsonNode jsonNode;
			if (this.ParsePath(path, false, out jsonNode, out key))
			{
				return jsonNode.OptInt64(key, defaultValue);
			}
			return defaultValue;
		}

		public void SetInt64ToPath(string path, long value)
		{
			string key;
			JsonNode jsonNode;
			this.ParsePath(path, true, out jsonNode, out key);
			jsonNode.Set(key, value);
		}

		/// <summary>
		/// The uint overloads keep the same Get/Opt/TryGet/Set/Add/path layout, with 0u as their
		/// default.
		/// </summary>
		public override uint GetUInt32(string key)
		{
			return this._collection[key].ToUInt32();
		}

		public override uint OptUInt32(string key)
		{
			JsonNode jsonNode;
			if (!this._collection.TryGetValue(key, out jsonNode) || jsonNode == null)
			{
				return 0u;
			}
			return jsonNode.ToUInt32(0u);
		}

		public override uint OptUInt32(string key, uint defaultValue)
		{
			JsonNode jsonNode;
			if (!this._collection.TryGetValue(key, out jsonNode) || jsonNode == null)
			{
				return defaultValue;
			}
			return jsonNode.ToUInt32(defaultValue);
		}

		public override bool TryGetUInt32(string key, out uint value)
		{
			value = 0u;
			JsonNode jsonNode = null;
			if (!this._collection.TryGetValue(key, out jsonNode))
			{
				return false;
			}
			try
			{
				value = jsonNode.ToUInt32();
				return true;
			}
			catch
			{
			}
			return false;
		}

		/// <summary>
		/// An int argument matches Set(string, int) exactly, so this overload is chosen only for a
		/// uint argument.
		/// </summary>
		public override void Set(string key, uint value)
		{
			this.Set(key, new JsonValue(value));
		}

		public override void SetUInt32(string key, uint value)
		{
			this.Set(key, new JsonValue(value));
		}

		public override void Add(string key, uint value)
		{
			this.Add(key, new JsonValue(value));
		}

		public override void AddUInt32(string key, uint value)
		{
			this.Add(key, new JsonValue(value));
		}

		public uint GetUInt32FromPath(string path)
		{
			string key;
			JsonNode jsonNode;
			if (this.ParsePath(path, false, out jsonNode, out key))
			{
				return jsonNode.GetUInt32(key);
			}
			throw new System.Exception(string.Format("node '{0}' is not found", path));
		}

		public uint OptUInt32FromPath(string path)
		{
			string key;
			JsonNode jsonNode;
			if (this.ParsePath(path, false, out jsonNode, out key))
			{
				return jsonNode.OptUInt32(key, 0u);
			}
			return 0u;
		}

		public uint OptUInt32FromPath(string path, uint defaultValue)
		{
			string key;
			JsonNode jsonNode;
			if (this.ParsePath(path, false, out jsonNode, out key))
			{
				return jsonNode.OptUInt32(key, defaultValue);
			}
			return defaultValue;
		}

		public void SetUInt32ToPath(string path, uint value)
		{
			string key;
			JsonNode jsonNode;
			this.ParsePath(path, true, out jsonNode, out key);
			jsonNode.Set(key, value);
		}

		/// <summary>
		/// The ulong family repeats the uint pattern with 0uL defaults; a missing key in
		/// OptUInt64(key) returns 0 without converting.
		/// </summary>
		public override ulong GetUInt64(string key)
		{
			return this._collection[key].ToUInt64();
		}

		public override ulong OptUInt64(string key)
		{
			JsonNode jsonNode;
			if (!this._collection.TryGetValue(key, out jsonNode) || jsonNode == null)
			{
				return 0uL;
			}
			return jsonNode.ToUInt64(0uL);
		}

		public override ulong OptUInt64(string key, ulong defaultValue)
		{
			JsonNode jsonNode;
			if (!this._collection.TryGetValue(key, out jsonNode) || jsonNode == null)
			{
				return defaultValue;
			}
			return jsonNode.ToUInt64(defaultValue);
		}

		public override bool TryGetUInt64(string key, out ulong value)
		{
			value = 0uL;
			JsonNode jsonNode = null;
			if (!this._collection.TryGetValue(key, out jsonNode))
			{
				return false;
			}
			try
			{
				value = jsonNode.ToUInt64();
				return true;
			}
			catch
			{
			}
			return false;
		}

		public override void Set(string key, ulong value)
		{
			this.Set(key, new JsonValue(value));
		}

		public override void SetUInt64(string key, ulong value)
		{
			this.Set(key, new JsonValue(value));
		}

		public override void Add(string key, ulong value)
		{
			this.Add(key, new JsonValue(value));
		}

		public override void AddUInt64(string key, ulong value)
		{
			this.Add(key, new JsonValue(value));
		}

		public ulong GetUInt64FromPath(string path)
		{
			string key;
			JsonNode jsonNode;
			if (this.ParsePath(path, false, out jsonNode, out key))
			{
				return jsonNode.GetUInt64(key);
			}
			throw new System.Exception(string.Format("node '{0}' is not found", path));
		}

		public ulong OptUInt64FromPath(string path)
		{
			string key;
			JsonNode jsonNode;
			if (this.ParsePath(path, false, out jsonNode, out key))
			{
				return jsonNode.OptUInt64(key, 0uL);
			}
			return 0uL;
		}

		public ulong OptUInt64FromPath(string path, ulong defaultValue)
		{
			string key;
			JsonNode jsonNode;
			if (this.ParsePath(path, false, out jsonNode, out key))
			{
				return jsonNode.OptUInt64(key, defaultValue);
			}
			return defaultValue;
		}

		public void SetUInt64ToPath(string path, ulong value)
		{
			string key;
			JsonNode jsonNode;
			this.ParsePath(path, true, out jsonNode, out key);
			jsonNode.Set(key, value);
		}

		public override float GetSingle(string key)
		{
			return this._collection[key].ToSingle();
		}

		public override float OptSingle(string key)
		{
			JsonNode jsonNode;
			if (!this._collection.TryGetValue(key, out jsonNode) || jsonNode == null)
			{
				return 0f;
			}
			return jsonNode.ToSingle(0f);
		}

		public override float OptSingle(string key, float defaultValue)
		{
			JsonNode jsonNode;
			if (!this._collection.TryGetValue(key, out jsonNode) || jsonNode == null)
			{
				return defaultValue;
			}
			return jsonNode.ToSingle(defaultValue);
		}

		public override bool TryGetSingle(string key, out float value)
		{
			value = 0f;
			JsonNode jsonNode = null;
			if (!this._collection.TryGetValue(key, out jsonNode))
			{
				return false;
			}
			try
			{
				value = jsonNode.ToSingle();
				return true;
			}
			catch
			{
			}
			return false;
		}

		/// <summary>
		/// A float argument binds here. A literal such as 1.5 is a double and does not narrow
		/// implicitly, so Set(key, 1.5) chooses the double overload.
		/// </summary>
		public override void Set(string key, float value)
		{
			this.Set(key, new JsonValue(value));
		}

		public override void SetSingle(string key, float value)
		{
			this.Set(key, new JsonValue(value));
		}

		public override void Add(string key, float value)
		{
			this.Add(key, new JsonValue(value));
		}

		public override void AddSingle(string key, float value)
		{
			this.Add(key, new JsonValue(value));
		}

		public float GetSingleFromPath(string path)
		{
			string key;
			JsonNode jsonNode;
			if (this.ParsePath(path, false, out jsonNode, out key))
			{
				return jsonNode.GetSingle(key);
			}
			throw new System.Exception(string.Format("node '{0}' is not found", path));
		}

		public float OptSingleFromPath(string path)
		{
			string key;
			JsonNode jsonNode;
			if (this.ParsePath(path, false, out jsonNode, out key))
			{
				return jsonNode.OptSingle(key, 0f);
			}
			return 0f;
		}

		public float OptSingleFromPath(string path, float defaultValue)
		{
			string key;
			JsonNode jsonNode;
			if (this.ParsePath(path, false, out jsonNode, out key))
			{
				return jsonNode.OptSingle(key, defaultValue);
			}
			return defaultValue;
		}

		public void SetSingleToPath(string path, float value)
		{
			string key;
			JsonNode jsonNode;
			this.ParsePath(path, true, out jsonNode, out key);
			jsonNode.Set(key, value);
		}

		public override double GetDouble(string key)
		{
			return this._collection[key].ToDouble();
		}

		public override double OptDouble(string key)
		{
			JsonNode jsonNode;
			if (!this._collection.TryGetValue(key, out jsonNode) || jsonNode == null)
			{
				return 0.0;
			}
			return jsonNode.ToDouble(0.0);
		}

		public override double OptDouble(string key, double defaultValue)
		{
			JsonNode jsonNode;
			if (!this._collection.TryGetValue(key, out jsonNode) || jsonNode == null)
			{
				return defaultValue;
			}
			return jsonNode.ToDouble(defaultValue);
		}

		public override bool TryGetDouble(string key, out double value)
		{
			value = 0.0;
			JsonNode jsonNode = null;
			if (!this._collection.TryGetValue(key, out jsonNode))
			{
				return false;
			}
			try
			{
				value = jsonNode.ToDouble();
				return true;
			}
			catch
			{
			}
			return false;
		}

		public override void Set(string key, double value)
		{
			this.Set(key, new JsonValue(value));
		}

		public override void SetDouble(string key, double value)
		{
			this.Set(key, new JsonValue(value));
		}

		public override void Add(string key, double value)
		{
			this.Add(key, new JsonValue(value));
		}

		public override void AddDouble(string key, double value)
		{
			this.Add(key, new JsonValue(value));
		}

		public double GetDoubleFromPath(string path)
		{
			string key;
			JsonNode jsonNode;
			if (this.ParsePath(path, false, out jsonNode, out key))
			{
				return jsonNode.GetDouble(key);
			}
			throw new System.Exception(string.Format("node '{0}' is not found", path));
		}

		public double OptDoubleFromPath(string path)
		{
			string key;
			JsonNode jsonNode;
			if (this.ParsePath(path, false, out jsonNode, out key))
			{
				return jsonNode.OptDouble(key, 0.0);
			}
			return 0.0;
		}

		public double OptDoubleFromPath(string path, double defaultValue)
		{
			string key;
			JsonNode jsonNode;
			if (this.ParsePath(path, false, out jsonNode, out key))
			{
				return jsonNode.OptDouble(key, defaultValue);
			}
			return defaultValue;
		}

		public void SetDoubleToPath(string path, double value)
		{
			string key;
			JsonNode jsonNode;
			this.ParsePath(path, true, out jsonNode, out key);
			jsonNode.Set(key, value);
		}

		/// <summary>
		/// Calls the node's virtual ToString() with no default, so the text is whatever that node's
		/// override returns. A missing key throws KeyNotFoundException.
		/// </summary>
		public override string GetString(string key)
		{
			return this._collection[key].ToString();
		}

		/// <summary>
		/// Returns null rather than an empty string for a missing or null entry, and passes null on
		/// to ToString(string) as the default.
		/// </summary>
		public override string OptString(string key)
		{
			JsonNode jsonNode;
			if (!this._collection.TryGetValue(key, out jsonNode) || jsonNode == null)
			{
				return null;
			}
			return jsonNode.ToString(null);
		}

		public override string OptString(string key, string defaultValue)
		{
			JsonNode jsonNode;
			if (!this._collection.TryGetValue(key, out jsonNode) || jsonNode == null)
			{
				return defaultValue;
			}
			return jsonNode.ToString(defaultValue);
		}

		/// <summary>
		/// Catches the NullReferenceException from a key stored as null, so that case returns false
		/// with value null.
		/// </summary>
		public override bool TryGetString(string key, out string value)
		{
			value = null;
			JsonNode jsonNode = null;
			if (!this._collection.TryGetValue(key, out jsonNode))
			{
				return false;
			}
			try
			{
				value = jsonNode.ToString();
				return true;
			}
			catch
			{
			}
			return false;
		}

		/// <summary>
		/// A null string goes straight to the JsonValue constructor; what that node then holds is
		/// decided by JsonValue.
		/// </summary>
		public override void Set(string key, string value)
		{
			this.Set(key, new JsonValue(value));
		}

		public override void SetString(string key, string value)
		{
			this.Set(key, new JsonValue(value));
		}

		public override void Add(string key, string value)
		{
			this.Add(key, new JsonValue(value));
		}

		public override void AddString(string key, string value)
		{
			this.Add(key, new JsonValue(value));
		}

		public string GetStringFromPath(string path)
		{
			string key;
			JsonNode jsonNode;
			if (this.ParsePath(path, false, out jsonNode, out key))
			{
				return jsonNode.GetString(key);
			}
			throw new System.Exception(string.Format("node '{0}' is not found", path));
		}

		public string OptStringFromPath(string path)
		{
			string key;
			JsonNode jsonNode;
			if (this.ParsePath(path, false, out jsonNode, out key))
			{
				return jsonNode.OptString(key, null);
			}
			return null;
		}

		public string OptStringFromPath(string path, string defaultValue)
		{
			string key;
			JsonNode jsonNode;
			if (this.ParsePath(path, false, out jsonNode, out key))
			{
				return jsonNode.OptString(key, defaultValue);
			}
			return defaultValue;
		}

		public void SetStringToPath(string path, string value)
		{
			string key;
			JsonNode jsonNode;
			this.ParsePath(path, true, out jsonNode, out key);
			jsonNode.Set(key, value);
		}

		/// <summary>
		/// Returns the node stored under the last segment as is, without conversion. A missing
		/// final key throws KeyNotFoundException from GetNode.
		/// </summary>
		public JsonNode GetNodeFromPath(string path)
		{
			string key;
			JsonNode jsonNode;
			if (this.ParsePath(path, false, out jsonNode, out key))
			{
				return jsonNode.GetNode(key);
			}
			throw new System.Exception(string.Format("node '{0}' is not found", path));
		}

		/// <summary>
		/// Null covers a missing parent, a missing final key and a stored null alike.
		/// </summary>
		public JsonNode OptNodeFromPath(string path)
		{
			string key;
			JsonNode jsonNode;
			if (this.ParsePath(path, false, out jsonNode, out key))
			{
				return jsonNode.OptNode(key);
			}
			return null;
		}

		/// <summary>
		/// Stores the given node instance itself, so later changes to value show up in this tree. A
		/// null value is stored as a null entry.
		/// </summary>
		public void SetNodeToPath(string path, JsonNode value)
		{
			string key;
			JsonNode jsonNode;
			this.ParsePath(path, true, out jsonNode, out key);
			jsonNode.Set(key, value);
		}

		public JsonArray GetArrayFromPath(string path)
		{
			string key;
			JsonNode jsonNode;
			if (this.ParsePath(path, false, out jsonNode, out key))
			{
				return jsonNode.GetArray(key);
			}
			throw new System.Exception(string.Format("node '{0}' is not found", path));
		}

		public JsonArray OptArrayFromPath(string path)
		{
			string key;
			JsonNode jsonNode;
			if (this.ParsePath(path, false, out jsonNode, out key))
			{
				return jsonNode.OptArray(key);
			}
			return null;
		}

		/// <summary>
		/// Creates every missing parent object on the way. A parent entry for which OptObject
		/// yields null is replaced with an empty object.
		/// </summary>
		public void SetArrayToPath(string path, JsonArray value)
		{
			string key;
			JsonNode jsonNode;
			this.ParsePath(path, true, out jsonNode, out key);
			jsonNode.Set(key, value);
		}

		/// <summary>
		/// GetObject calls ToObject on the stored node, so for a non-object node the result depends
		/// on that node's ToObject.
		/// </summary>
		public JsonObject GetObjectFromPath(string path)
		{
			string key;
			JsonNode jsonNode;
			if (this.ParsePath(path, false, out jsonNode, out key))
			{
				return jsonNode.GetObject(key);
			}
			throw new System.Exception(string.Format("node '{0}' is not found", path));
		}

		public JsonObject OptObjectFromPath(string path)
		{
			string key;
			JsonNode jsonNode;
			if (this.ParsePath(path, false, out jsonNode, out key))
			{
				return jsonNode.OptObject(key);
			}
			return null;
		}

		public void SetObjectToPath(string path, JsonObject value)
		{
			string key;
			JsonNode jsonNode;
			this.ParsePath(path, true, out jsonNode, out key);
			jsonNode.Set(key, value);
		}

		/// <summary>
		/// The only state of the object: created empty with each instance and never reassigned, so
		/// GetCollection and the enumerators always refer to the same dictionary.
		/// </summary>
		private Dictionary<string, JsonNode> _collection = new Dictionary<string, JsonNode>();
	}
}
