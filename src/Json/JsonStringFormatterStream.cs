/*
 * Adapts a byte Stream to the formatter's reader and writer interfaces, decoding and encoding
 * characters as UTF-8 through BinaryReader and BinaryWriter. Positions are byte offsets, not
 * character counts.
 */
using System.IO;

namespace Hive.Json
{
	internal class JsonStringFormatterStreamReader : IJsonStringFormatterReader
	{
		public JsonStringFormatterStreamReader(Stream stream)
		{
			this._reader = new BinaryReader(stream, System.Text.Encoding.UTF8);
		}

		public int Position
		{
			get
			{
				return (int)this._reader.BaseStream.Position;
			}
			set
			{
				this._reader.BaseStream.Position = value;
			}
		}

		public void MovePositionBy(int delta)
		{
			this._reader.BaseStream.Seek(delta, SeekOrigin.Current);
		}

		/// <summary>
		/// The end is judged from the stream's byte Length; one non-ASCII character may consume
		/// several bytes.
		/// </summary>
		public bool ReadChar(out char c)
		{
			if (this._reader.BaseStream.Position >= this._reader.BaseStream.Length)
			{
				c = '\0';
				return false;
			}
			c = this._reader.ReadChar();
			return true;
		}

		public char PeekChar()
		{
			return (char)this._reader.PeekChar();
		}

		/// <summary>
		/// Disposing also closes the wrapped stream, and clearing the field makes a second Close do
		/// nothing.
		/// </summary>
		public void Close()
		{
			if (this._reader == null)
			{
				return;
			}
			this._reader.Dispose();
			this._reader = null;
		}

		private BinaryReader _reader;
	}
	internal class JsonStringFormatterStreamWriter : IJsonStringFormatterWriter
	{
		public JsonStringFormatterStreamWriter(Stream stream)
		{
			this._writer = new BinaryWriter(stream, System.Text.Encoding.UTF8);
		}

		public void Write(char c)
		{
			this._writer.Write(c);
		}

		public void Close()
		{
			if (this._writer == null)
			{
				return;
			}
			this._writer.Dispose();
			this._writer = null;
		}

		private BinaryWriter _writer;
	}
}
