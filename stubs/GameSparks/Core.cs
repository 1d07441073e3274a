// Stand-in for the GameSparks SDK: the connection (always up, in-process) and the GSData container.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameSparks.Core;
public static class GS
{
    public static bool Available => true;

    // The stand-in is connected at once, so each handler hears so as it is added.
    public static event Action<bool> GameSparksAvailable
    {
        add => value?.Invoke(true);
        remove
        {
        }
    }

    // Never disconnected: nothing to do.
    public static void Reconnect()
    {
    }
}

public class GSData
{
    readonly Dictionary<string, object> data;

    internal GSData(IDictionary<string, object> from = null)
    {
        data = from == null ? new Dictionary<string, object>() : new Dictionary<string, object>(from);
    }

    internal IDictionary<string, object> Values => data;

    internal GSData Set(string name, object value)
    {
        data[name] = value;
        return this;
    }

    public string GetString(string name) => data.TryGetValue(name, out var v) ? v as string : null;

    public long? GetNumber(string name) => data.TryGetValue(name, out var v) && v is long n ? n : (long?)null;

    public GSData GetGSData(string name) => data.TryGetValue(name, out var v) ? v as GSData : null;

    public override string ToString() =>
        "{" + string.Join(",", data.Select(p => "\"" + p.Key + "\":" + (p.Value is string s ? "\"" + s + "\"" : p.Value))) + "}";
}
