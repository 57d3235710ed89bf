/*
 * Converts between DateTime and whole seconds since the UTC Unix epoch, returning local time on
 * the way back.
 */
using System;

namespace Hive
{
	public static class DateTimeExtension
	{
		public static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		public static ulong ToUnixTimestamp(this DateTime date)
		{
			// The cast drops fractional seconds, so 90.9 seconds after the epoch becomes 90.
			return (ulong)(date.ToUniversalTime().Subtract(UnixEpoch).TotalSeconds);
		}

		public static DateTime FromUnixTimestamp(ulong unixTimestamp)
		{
			return UnixEpoch.AddSeconds(unixTimestamp).ToLocalTime();
		}
	}
}
