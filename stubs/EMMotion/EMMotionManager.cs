// Stands in for the UI animation package's EMMotionManager: keeps the set of open motions, which
// is what the screen shows.
using System.Collections.Generic;

public static class EMMotionManager
{
    static readonly HashSet<string> openMotions = new HashSet<string>();

    public static void Open(string name) { openMotions.Add(name); }
    public static void Close(string name) { openMotions.Remove(name); }
    public static bool IsOpen(string name) { return openMotions.Contains(name); }
    public static void Reset() { openMotions.Clear(); }
}
