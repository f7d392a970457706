using System;

public enum Version { DEMO, FULL };
public enum AndroidVersion { GooglePlay, AmazonAppStore };

/// <summary>
/// Which build this is: the full game or the demo, and the Android store it is published on.
/// </summary>
public static class GamePlay
{
	public static Version version = Version.FULL;
	public static AndroidVersion androidversion = AndroidVersion.GooglePlay;
	public static double lastInterstitialTime;

	// Now, in seconds.
	public static double GetCurrentTime()
	{
		return (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
	}
}
