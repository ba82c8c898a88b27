/*
 * A list section that holds students under one header text.
 */
namespace Lanvoza.Core
{
    public class GroupStudents : GroupOf<Student>
    {
        public GroupStudents(string key) : base(key)
        {
        }
    }
}
