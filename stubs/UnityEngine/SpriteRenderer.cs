// Stand-in for the Unity engine: SpriteRenderer. Not Unity's code; only what this project calls.
namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }
}
