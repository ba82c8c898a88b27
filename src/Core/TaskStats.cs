/*
 * Holds one student's name parts and three progress flags, set once by the constructor and
 * read-only afterwards. StudentName builds the displayed name from them through
 * Utils.FullAndPreferredName.
 */
namespace Lanvoza.Core
{
    /// <summary>
    /// One student's progress on a homework or an assignment.
    /// </summary>
    public class TaskStats
    {
        /// <summary>
        /// signedOff may be left out, which gives false.
        /// </summary>
        public TaskStats(string firstName, string lastName, string preferredName, bool started, bool completed, bool signedOff = false)
        {
            FirstName = firstName;
            LastName = lastName;
            PreferredName = preferredName;
            Started = started;
            Completed = completed;
            SignedOff = signedOff;
        }

        public string FirstName { get; private set; }
        public string LastName { get; private set; }
        public string PreferredName { get; private set; }
        public bool Started { get; private set; }
        public bool Completed { get; private set; }
        public bool SignedOff { get; private set; }

        /// <summary>
        /// The name is built on each read, not stored.
        /// </summary>
        public string StudentName
        {
            get { return Utils.FullAndPreferredName(FirstName, PreferredName, LastName); }
        }
    }
}
