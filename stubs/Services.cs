// Stand-ins for the app store's billing, which answers unpaid unless a test sets Paid, and for the analytics service, which logs each event.
using UnityEngine;

public static class Billing
{
    public static bool Paid;

    public static bool Pay(string product)
    {
        Debug.Log("Billing: " + product + (Paid ? " paid" : " unpaid"));
        return Paid;
    }
}

public static class Analytics
{
    public static void LogEvent(string eventName, params string[] pairs) => Debug.Log("Analytics: " + eventName + " " + string.Join(" ", pairs));
}
