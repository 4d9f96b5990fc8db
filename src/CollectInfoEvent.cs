/// <summary>
/// Sends an analytics event named after the enum value, with the extra strings passed through as
/// given.
/// </summary>
public static class CollectInfoEvent
{
    public enum EventType
    {
        Gift_Jewel,
        Gift_Coin,
        Gift_Light,
    }

    public static void SendEvent(EventType type, params string[] pairs)
    {
        Analytics.LogEvent(type.ToString(), pairs);
    }
}
