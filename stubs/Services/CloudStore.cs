// Stand-in for the cloud key-value store behind PlayerPrefsManager: in memory, unavailable unless a test says so.
using System.Collections.Generic;

public static class CloudStore
{
    public static bool isAvailable;
    public static Dictionary<string, object> values = new Dictionary<string, object>();

    // An unavailable store takes nothing.
    public static void Set(string key, object value)
    {
        if (isAvailable)
            values[key] = value;
    }
}
