namespace Lanvoza.Core
{
    /// <summary>
    /// A point on a page, read from "x,y".
    /// </summary>
    public class Position
    {
        public Position(string str)
        {
            string[] parts = str.Split(',');
            X = Utils.ToFloat(parts[0]);
            Y = Utils.ToFloat(parts[1]);
        }

        public float X { get; private set; }
        public float Y { get; private set; }
    }
}
