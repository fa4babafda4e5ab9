// Stand-in for Unity's Cursor: whether the system cursor shows.
namespace UnityEngine
{
    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }
}
