using UnityEngine;
using TapjoyUnity;

namespace TapjoyUnity
{
    // User defined callbacks
    public class TapjoyCallbacksSample : TapjoyRuntimeCallbacks
    {
        /// <summary>
        /// Called by the Tapjoy runtime. This sample returns an empty id.
        /// </summary>
        public override string GetFyberUserId()
        {
            // Replace with your user id
            return string.Empty;
        }
    }
}
