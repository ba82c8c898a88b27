namespace Lanvoza.Core
{
    /// <summary>
    /// One entry of a pick list: an int ID (or a text Key), its text and a value.
    /// </summary>
    public class ListItem
    {
        public ListItem()
        {
        }

        public ListItem(int id, string text, bool isSelected)
        {
            ID = id;
            Text = text;
            IsSelected = isSelected;
        }

        public int ID { get; set; }
        public string Key { get; set; }
        public string Text { get; set; }
        public int Value { get; set; }
        public bool IsSelected { get; set; }
    }
}
