/*
 * Converts between DateTime and whole seconds from the Unix epoch; the reverse casts to an
 * unsigned 32-bit count, so fractions of a second are dropped, e.g. 90.7 seconds gives 90.
 */
using System;

namespace DateTimeHelper
{
    class DateTimeHelperClass
    {
        public static DateTime FromUnixSec2DateTime(long timestamp)
        {
            DateTime date = new DateTime(1970, 1, 1, 0, 0, 0);
            return date.AddSeconds(timestamp);
        }
        public static Int64 FromDateTime2UnixSec(DateTime date)
        {
            DateTime date1 = new DateTime(1970, 1, 1, 0, 0, 0);
            return (UInt32)(date - date1).TotalSeconds;
        }
    }
}
