using System;

namespace Lanvoza.Core
{
    public class GroupHomework : GroupOf<Homework>
    {
        public GroupHomework(string key) : base(key)
        {
        }

        // A group of one due date, headed by that date.
        public GroupHomework(DateTime due) : base(due.formatDateDue())
        {
        }
    }
}
