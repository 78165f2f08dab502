// Stand-in for the Unity engine: the namespace UnityEngine.UI, which the message window imports and
// does not use. One internal type makes it exist.
namespace UnityEngine.UI
{
    internal class UIStandIn
    {
    }
}
