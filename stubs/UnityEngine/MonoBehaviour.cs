// Stand-in for the Unity engine: MonoBehaviour. Not Unity's code. The player calls Awake, Start,
// Update and OnGUI by name, as Unity does.
namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
    }
}
