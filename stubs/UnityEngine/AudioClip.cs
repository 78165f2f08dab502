// Stand-in for the Unity engine: AudioClip. Not Unity's code; a clip has only its name here.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }
}
