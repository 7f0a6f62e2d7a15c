// Unity stand-in: editor drawing. There is no renderer here, so drawing does nothing.
namespace UnityEngine
{
    public static class Gizmos
    {
        public static Matrix4x4 matrix;
        public static Color color;

        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
        }
    }
}
