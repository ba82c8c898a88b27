namespace Lanvoza.Core
{
    /// <summary>
    /// An Info or Help entry: a link, a document, or the header of a group.
    /// </summary>
    public class WebReference
    {
        public int ID { get; set; }
        public string Caption { get; set; }
        public InfoContent ContentType { get; set; }
        public string URL { get; set; }
        public bool IsGroupHeader { get; set; }
    }
}
