namespace Hive.Json
{
	/// <summary>
	/// Source of the characters of JSON text.
	/// </summary>
	internal interface IJsonStringFormatterReader
	{
		int Position { get; set; }

		void MovePositionBy(int delta);

		/// <summary>
		/// Gives false at the end of the text.
		/// </summary>
		bool ReadChar(out char c);

		char PeekChar();

		void Close();
	}

	/// <summary>
	/// Target of the characters of JSON text.
	/// </summary>
	internal interface IJsonStringFormatterWriter
	{
		void Write(char c);

		void Close();
	}
}
