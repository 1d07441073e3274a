// Stands in for the UI animation package's EMMotionManager: keeps the set of open motions, which
// is what the screen shows.
using System.Collections.Generic;

public static class EMMotionManager
{
    public static readonly HashSet<string> OpenMotions = new HashSet<string>();

    public static void Open(string name) { OpenMotions.Add(name); }
    public static void Close(string name) { OpenMotions.Remove(name); }
    public static bool IsOpen(string name) { return OpenMotions.Contains(name); }
    public static void Reset() { OpenMotions.Clear(); }
}
