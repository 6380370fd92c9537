// Stand-in for the AppMetrica SDK: each reported event is logged.
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

public class AppMetrica
{
    private static readonly AppMetrica s_instance = new AppMetrica();

    public static AppMetrica Instance
    {
        get { return s_instance; }
    }

    /// <summary>
    /// This stub only logs; the real SDK reports the event.
    /// </summary>
    public void ReportEvent(string message)
    {
        Debug.Log("[AppMetrica] " + message);
    }

    public void ReportEvent(string message, IDictionary<string, object> parameters)
    {
        Debug.Log("[AppMetrica] " + message + " " + JsonSerializer.Serialize(parameters));
    }
}
