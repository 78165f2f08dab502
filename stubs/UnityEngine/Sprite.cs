// Stand-in for the Unity engine: Sprite. Not Unity's code; only what this project calls.
namespace UnityEngine
{
    public class Sprite : Object
    {
        public Texture2D texture;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            Sprite sprite = new Sprite();
            sprite.texture = texture;
            sprite.name = texture.name;
            return sprite;
        }
    }
}
