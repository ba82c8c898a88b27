/*
 * Holds a position and a size as floats, all set once in the constructor and read-only after it,
 * so a frame never changes once made.
 */
namespace Lanvoza.Core
{
    /// <summary>
    /// A rectangle on a page.
    /// </summary>
    public class Frame
    {
        public Frame(float x, float y, float width, float height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public float X { get; private set; }
        public float Y { get; private set; }
        public float Width { get; private set; }
        public float Height { get; private set; }
    }
}
