// Unity stand-in: asset loading. The game's sounds and art are missing, so each asset is a blank
// placeholder named after its path.
namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object, new()
        {
            return new T { name = path };
        }
    }
}
