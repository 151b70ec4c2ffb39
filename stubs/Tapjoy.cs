// Stand-in for the Tapjoy SDK (not the SDK): only what the game's Tapjoy scripts call.
namespace TapjoyUnity
{
	public abstract class TapjoyRuntimeCallbacks
	{
		public virtual string GetFyberUserId() { return null; }
	}
}

namespace TapjoyUnity.Internal
{
	public static class ApiBindingAndroid
	{
		public static void Install() { UnityEngine.Debug.Log("Tapjoy API binding installed"); }
	}
}
