// Stand-in for the GameSparks SDK's connection (up unless the host sets Available off) and GSData.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameSparks.Core;

public static class GS
{
    public static bool Available { get; set; } = true;  // host side: false for GameSparks unavailable

    // Connected at once: each handler hears true when added.
    public static event Action<bool> GameSparksAvailable
    {
        add => value?.Invoke(true);
        remove
        {
        }
    }

    public static void Reconnect()
    {
    }
}

public class GSData
{
    internal readonly Dictionary<string, object> Data = new();

    internal GSData Set(string name, object value)
    {
        Data[name] = value;
        return this;
    }

    public string GetString(string name) => Data.GetValueOrDefault(name) as string;
    public long? GetNumber(string name) => Data.GetValueOrDefault(name) as long?;
    public GSData GetGSData(string name) => Data.GetValueOrDefault(name) as GSData;

    public override string ToString() =>
        "{" + string.Join(",", Data.Select(p => $"\"{p.Key}\":" + (p.Value is string s ? $"\"{s}\"" : p.Value))) + "}";
}
