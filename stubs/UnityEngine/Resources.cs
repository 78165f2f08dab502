// Stand-in for the Unity engine: Resources. Not Unity's code. There is no asset database: an asset
// asked for by path is an empty asset of that name.
namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object, new()
        {
            T asset = new T();
            asset.name = path;
            return asset;
        }

        public static void UnloadUnusedAssets()
        {
        }
    }
}
