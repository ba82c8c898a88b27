using System;
using System.Collections.Generic;
using System.IO;

namespace Lanvoza.Core
{
    /// <summary>
    /// The program's texts in one language, read from Localized.&lt;language&gt;.txt beside the
    /// program: one "key=value" a line, "\n" in a value for a new line. A key with no text comes
    /// back as itself.
    /// </summary>
    public class Localize : ILocalize
    {
        private readonly Dictionary<string, string> _texts = new Dictionary<string, string>(200);

        public Localize(string language)
        {
            string fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, string.Format("Localized.{0}.txt", language));
            if (!File.Exists(fileName))
                return;
            foreach (string line in File.ReadAllLines(fileName))
            {
                int equals = line.IndexOf('=');
                if (equals > 0)
                    _texts[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Replace("\\n", "\n");
            }
        }

        // Named Text, since Item is the method's name.
        [System.Runtime.CompilerServices.IndexerName("Text")]
        public string this[string key]
        {
            get { return Item(key); }
        }

        public string Item(string key)
        {
            string text;
            return _texts.TryGetValue(key, out text) ? text : key;
        }

        // Line ends as a Windows text box shows them.
        public string ToCrLf(string text)
        {
            return text == null ? null : ToLf(text).Replace("\n", "\r\n");
        }

        // Line ends as they are stored.
        public string ToLf(string text)
        {
            return text == null ? null : text.Replace("\r\n", "\n");
        }
    }
}
