/*
 * Appends one ListItem per row of a query run on MessageBoard.DataManager to a caller's list. Both
 * public methods go through Fill and differ only in reading column 0 as an int ID or as a text
 * Key.
 */
using System.Collections.Generic;

namespace Lanvoza.Core
{
    /// <summary>
    /// Fills pick lists from a query whose column 0 is the ID (or key) and column 1 the text.
    /// </summary>
    public class ListManager
    {
        public void FillIDList(List<ListItem> list, string sql)
        {
            Fill(list, sql, false);
        }

        public void FillKeyList(List<ListItem> list, string sql)
        {
            Fill(list, sql, true);
        }

        /// <summary>
        /// The list is never cleared, so new rows follow whatever it already holds.
        /// </summary>
        private void Fill(List<ListItem> list, string sql, bool byKey)
        {
            IDataStatement statement = MessageBoard.DataManager.CreateStatement(sql);
            if (statement != null)
            {
                statement.Open();
                while (statement.ReadRow())
                {
                    // The one of ID and Key that is not read keeps its default.
                    ListItem item = new ListItem();
                    if (byKey)
                        item.Key = statement.ColumnString(0);
                    else
                        item.ID = statement.ColumnInt(0);
                    item.Text = statement.ColumnString(1);
                    list.Add(item);
                }
                statement.Close();
            }
        }
    }
}
