/*
 * Turns statistics calls into Unity log lines. Every public method builds a kind word and an info
 * string from its arguments and passes both to one private logger, so each event is written only
 * to Debug.Log.
 */
using UnityEngine;

/// <summary>
/// 统计事件, 记在日志里
/// </summary>
public static class StatisticsUtil
{
    /// <summary>
    /// The output has the form "[Statistics] kind: info". For example, addButtonEvent("hall",
    /// "shop") logs "[Statistics] button: hall/shop".
    /// </summary>
    private static void record(string kind, string info)
    {
        Debug.Log("[Statistics] " + kind + ": " + info);
    }

    public static void addEvent(string eventId) { record("event", eventId); }
    public static void onPageStart(string page) { record("page", page); }
    public static void onEventStart(string eventId) { record("start", eventId); }
    public static void onEventEnd(string eventId) { record("end", eventId); }
    public static void addButtonEvent(string page, string button) { record("button", page + "/" + button); }
    public static void addUIEvent(string page) { record("ui", page); }
    public static void addRoomEvent(string room) { record("room", room); }
    public static void addErrorEvent(string page, string error) { record("error", page + ": " + error); }
    public static void addErrorCodeEvent(string page, string code) { record("error code", page + ": " + code); }
    /// <summary>
    /// A scene change is logged as "from -&gt; to".
    /// </summary>
    public static void LoadAppScenes(string from, string to) { record("scene", from + " -> " + to); }
}
