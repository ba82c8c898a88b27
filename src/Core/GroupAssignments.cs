using System;

namespace Lanvoza.Core
{
    public class GroupAssignments : GroupOf<Assignment>
    {
        public GroupAssignments(string key) : base(key)
        {
        }

        // A group of one due date, headed by that date.
        public GroupAssignments(DateTime due) : base(due.formatDateDue())
        {
        }
    }
}
