// Unity stand-in: a transform matrix, only handed to Gizmos, which draws nothing here.
namespace UnityEngine
{
    public struct Matrix4x4
    {
    }
}
