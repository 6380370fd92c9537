// Stand-in for the AppsFlyer SDK: each tracked event is logged.
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

public static class AppsFlyer
{
    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        Debug.Log("[AppsFlyer] " + eventName + " " + JsonSerializer.Serialize(eventValues));
    }
}
