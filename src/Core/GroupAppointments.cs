/*
 * A list section that holds appointments under one header text.
 */
namespace Lanvoza.Core
{
    public class GroupAppointments : GroupOf<Appointment>
    {
        public GroupAppointments(string key) : base(key)
        {
        }
    }
}
