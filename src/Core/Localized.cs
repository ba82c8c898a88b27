namespace Lanvoza.Core
{
    /// <summary>
    /// The texts of MessageBoard.Localized, for code that has no Localized member of its own.
    /// </summary>
    public static class Localized
    {
        public static string Item(string key)
        {
            return MessageBoard.Localized.Item(key);
        }

        public static string ToCrLf(string text)
        {
            return MessageBoard.Localized.ToCrLf(text);
        }

        public static string ToLf(string text)
        {
            return MessageBoard.Localized.ToLf(text);
        }
    }
}
