// Stand-in for the Firebase Analytics SDK: each event is logged.
using System.Linq;
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name)
        {
            Debug.Log("[Firebase] " + name);
        }

        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
            LogEvent(name, new Parameter(parameterName, parameterValue));
        }

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            Debug.Log("[Firebase] " + name + " " + string.Join(" ", parameters.Select(p => p.ToString())));
        }
    }

    public class Parameter
    {
        private readonly string m_name;
        private readonly object m_value;

        public Parameter(string name, string value)
        {
            m_name = name;
            m_value = value;
        }

        /// <summary>
        /// Only string and long values; Firebase's Parameter also takes a double.
        /// </summary>
        public Parameter(string name, long value)
        {
            m_name = name;
            m_value = value;
        }

        public override string ToString()
        {
            return m_name + "=" + m_value;
        }
    }
}
