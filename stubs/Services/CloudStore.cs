// Stand-in for the cloud key-value store behind PlayerPrefsManager: in memory, unavailable unless a test says so.
using System.Collections.Generic;

public static class CloudStore
{
    public static bool isAvailable;
    public static Dictionary<string, object> values = new Dictionary<string, object>();

    // PlayerPrefsManager asks isAvailable before it calls Set.
    public static void Set(string key, object value)
    {
        values[key] = value;
    }
}
