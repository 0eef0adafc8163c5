// Stand-in for Unity Analytics (UnityEngine.Analytics): nothing is sent anywhere;
// each custom event is printed as `analytics: <event> {key=value, ...}`.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Engine.Print("analytics: " + customEventName + " {"
                + string.Join(", ", eventData.Select(pair => pair.Key + "=" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture))) + "}");
        }
    }
}
