/*
 * Gives the current UTC time as whole milliseconds since the Unix epoch.
 */
using System;

public static class BuilderUtils {
	public static long GetTotalMillisecondsSinceEpoch() {
		return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
	}
}
