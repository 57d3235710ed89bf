using System;
using System.Globalization;

namespace Hive.Json
{
	/// <summary>
	/// JSON value: a boolean, a number or a string.
	/// </summary>
	public class JsonValue : JsonNode
	{
		private readonly object _value;
		private readonly TypeCode _typeCode;

		public JsonValue(bool value)
		{
			_value = value;
			_typeCode = TypeCode.Boolean;
		}

		public JsonValue(int value)
		{
			_value = value;
			_typeCode = TypeCode.Int32;
		}

		public JsonValue(long value)
		{
			_value = value;
			_typeCode = TypeCode.Int64;
		}

		public JsonValue(uint value)
		{
			_value = value;
			_typeCode = TypeCode.UInt32;
		}

		public JsonValue(ulong value)
		{
			_value = value;
			_typeCode = TypeCode.UInt64;
		}

		public JsonValue(float value)
		{
			_value = value;
			_typeCode = TypeCode.Single;
		}

		public JsonValue(double value)
		{
			_value = value;
			_typeCode = TypeCode.Double;
		}

		public JsonValue(string value)
		{
			_value = value;
			_typeCode = TypeCode.String;
		}

		/// <summary>
		/// Node type, from the type the value was made from.
		/// </summary>
		public override JsonNodeType NodeType
		{
			get
			{
				switch (_typeCode)
				{
					case TypeCode.Boolean:
						return JsonNodeType.Boolean;

					case TypeCode.String:
						return JsonNodeType.String;

					default:
						return JsonNodeType.Numeric;
				}
			}
		}

		/// <summary>
		/// TypeCode of the type the value was made from.
		/// </summary>
		public TypeCode ValueTypeCode
		{
			get
			{
				return _typeCode;
			}
		}

		//
		// The conversions go through System.Convert in the invariant culture, so the string "12"
		// reads as 12 and "abc" read as a number throws.
		//

		public override bool ToBoolean()
		{
			return Convert.ToBoolean(_value, CultureInfo.InvariantCulture);
		}

		public override int ToInt32()
		{
			return Convert.ToInt32(_value, CultureInfo.InvariantCulture);
		}

		public override long ToInt64()
		{
			return Convert.ToInt64(_value, CultureInfo.InvariantCulture);
		}

		public override uint ToUInt32()
		{
			return Convert.ToUInt32(_value, CultureInfo.InvariantCulture);
		}

		public override ulong ToUInt64()
		{
			return Convert.ToUInt64(_value, CultureInfo.InvariantCulture);
		}

		public override float ToSingle()
		{
			return Convert.ToSingle(_value, CultureInfo.InvariantCulture);
		}

		public override double ToDouble()
		{
			return Convert.ToDouble(_value, CultureInfo.InvariantCulture);
		}

		public override string ToString()
		{
			return Convert.ToString(_value, CultureInfo.InvariantCulture);
		}

		public override string ToString(string defaultValue)
		{
			return ToString();
		}
	}
}
