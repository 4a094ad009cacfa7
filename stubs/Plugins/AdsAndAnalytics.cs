// Plain stand-ins for the video ad SDK (AdColony) and the analytics SDK (Flurry): there is no ad
// network here, so no video is ever available, and analytics events are only recorded.
using System.Collections.Generic;

public static class AdColony
{
	public static void Configure(string appVersion, string appId, params string[] zoneIds) { }
	public static bool IsVideoAvailable(string zoneId) => false;
	public static bool ShowVideoAd(string zoneId) => false;
}

public static class FlurryAgent
{
	/// <summary>Host API of the stand-in: every event logged, in order.</summary>
	public static List<string> Events = new List<string>();
	public static bool SessionOpen;
	public static void StartSession(string apiKey) => SessionOpen = true;
	public static void EndSession() => SessionOpen = false;
	public static void LogEvent(string eventName) => Events.Add(eventName);
}
