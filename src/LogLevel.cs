namespace Hive
{
	/// <summary>
	/// Logging level of a foundation (FoundationBase.LogLevel). No level is named yet.
	/// </summary>
	public enum LogLevel
	{
	}
}
