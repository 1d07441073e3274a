// Stands in for GameSlyce's Facebook login helper: only its "logged out" flag, set by the host.
namespace GameSlyce
{
    public class FBManager
    {
        public static bool myfbLogout;
    }
}
