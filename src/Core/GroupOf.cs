using System.Collections.Generic;

namespace Lanvoza.Core
{
    /// <summary>
    /// A section of a grouped list: its header text and its items.
    /// </summary>
    public abstract class GroupOf<T>
    {
        protected GroupOf(string key)
        {
            Key = key;
            Items = new List<T>(10);
        }

        public string Key { get; private set; }
        public List<T> Items { get; private set; }
    }
}
