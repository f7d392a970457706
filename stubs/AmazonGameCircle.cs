// Stand-in for Amazon GameCircle (AGS* types, global namespace), a sign-in and achievements
// service: plain. Init starts the service; reported progress is recorded and can be read back.
using System.Collections.Generic;

public static class AGSClient
{
	static bool ready;

	internal static void Reset() { ready = false; AGSAchievementsClient.progress.Clear(); }

	public static void Init(bool supportsLeaderboards, bool supportsAchievements, bool supportsWhispersync) { ready = true; }
	public static bool IsServiceReady() { return ready; }
	public static int overlayShown { get; private set; }
	public static void ShowGameCircleOverlay() { overlayShown++; }
}

public static class AGSAchievementsClient
{
	/// <summary>Progress per achievement id, as the service keeps it.</summary>
	public static readonly Dictionary<string, float> progress = new Dictionary<string, float>();

	public static void UpdateAchievementProgress(string achievementId, float progressValue) { progress[achievementId] = progressValue; }
}
