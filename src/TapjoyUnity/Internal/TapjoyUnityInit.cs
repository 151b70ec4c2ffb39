/*
 * Installs the TapjoyUnity Android API binding when this component first wakes.
 */
using UnityEngine;

namespace TapjoyUnity.Internal
{
    public sealed class TapjoyUnityInit : MonoBehaviour
    {
        private void Awake()
        {
            // Initialize TapjoyUnity
            ApiBindingAndroid.Install();
        }
    }
}
