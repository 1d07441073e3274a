using UnityEngine;

namespace TapjoyUnity
{
    /// <summary>
    /// Example of overriding methods in TapjoyRuntimeCallbacks to implement required methods.
    /// </summary>
    public class TapjoyCallbacksSample : TapjoyRuntimeCallbacks
    {
        /// <summary>
        /// Required if using Fyber Monetization.
        /// Retrieve the Fyber user ID during initialization.
        ///
        /// Mobile applications using Fyber must retrieve the Fyber user ID, or UID, and send it to Tapjoy. After you pass the UID, Tapjoy includes it in the SSV callback query string.
        /// For any given user, Tapjoy and Fyber each generate their own user identifier. When a user originates from the Tapjoy network, the Fyber UID must be passed to Tapjoy in order to receive monetization rewards.
        /// Failure to pass along this UID will result in Tapjoy not knowing which user to reward. For other user acquisition sources, the Fyber UID is not required.
        ///
        /// Return a string containing the Fyber user ID, which is generated within
        /// the Fyber SDK during initialization.
        /// </summary>
        public override string GetFyberUserId()
        {
            // An empty string is returned, so no Fyber user ID is passed to Tapjoy; only rewards
            // for users from other acquisition sources are unaffected.
            return string.Empty;
        }
    }
}
