// Stand-in settings shared by the ad SDK stand-ins: ad services are not rebuilt here.
using System;
using UnityEngine.StandIn;

/// <summary>Whether a video is ready, whether the player watches it to the end, and how long a "video" takes before the SDK answers.</summary>
public static class AdStandIn
{
    public static bool videoReady = true;
    public static bool watchedToEnd = true;
    public static float videoSeconds = 3f;

    /// <summary>Plays a stand-in video: recorded, then the SDK's answer comes when it ends.</summary>
    internal static void Play(string sdk, string placement, Action finished)
    {
        Engine.Record("ad", sdk + " video " + placement);
        Engine.Later(videoSeconds, finished);
    }
}

/// <summary>Stand-in for the analytics SDK: events are recorded.</summary>
public class Tracking
{
    public static readonly Tracking Instance = new Tracking();

    public void setEvent(string eventName)
    {
        Engine.Record("tracking", eventName);
    }
}
