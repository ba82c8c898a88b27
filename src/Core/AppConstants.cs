using System;

namespace Lanvoza.Core
{
    public static class AppConstants
    {
        public static bool Testing = false;
        public static bool TraceUploads = false;

        // The student photo box is 120 x 160.
        public const int STUDENT_IMAGE_WIDTH = 120;
        public const int STUDENT_IMAGE_HEIGHT = 160;

        /// <summary>
        /// Marks a task that has no due date (DateTime.MinValue means none was chosen yet).
        /// </summary>
        public static DateTime NO_DUE_DATE()
        {
            return new DateTime(2099, 12, 31);
        }
    }
}
