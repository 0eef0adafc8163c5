// Stand-in for Unity Analytics (UnityEngine.Analytics): nothing is sent anywhere;
// each custom event is printed as `analytics: <event> {key=value, ...}`.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            StringBuilder line = new StringBuilder();
            line.Append("analytics: ").Append(customEventName).Append(" {");

            if (eventData != null)
            {
                bool first = true;
                foreach (KeyValuePair<string, object> pair in eventData)
                {
                    if (!first)
                    {
                        line.Append(", ");
                    }
                    first = false;
                    line.Append(pair.Key).Append('=').Append(Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
                }
            }

            line.Append('}');
            Engine.Print(line.ToString());
        }
    }
}
