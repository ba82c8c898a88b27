/*
 * Declares an empty class with only a parameterless constructor, holding no data.
 */
namespace Lanvoza.Core
{
    public class WeekOfAppointments
    {
        public WeekOfAppointments()
        {
        }
    }
}
