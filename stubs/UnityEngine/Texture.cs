// Unity stand-in: an image asset.
namespace UnityEngine
{
    public class Texture : Object
    {
    }
}
