using System;
using System.Globalization;

namespace FA.CommonUtil.Utility
{
    public static class DateTimeUtil
    {
        /// <summary>
        /// Parses a time stamp as the server sends it, in the invariant culture.
        /// </summary>
        public static DateTime ToDateTime(string timeStamp)
        {
            return DateTime.Parse(timeStamp, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
        }

        /// <summary>
        /// Writes a time stamp in the culture of the user interface.
        /// </summary>
        public static string ToUiCultureDateTimeString(DateTime dateTime)
        {
            return dateTime.ToString(CultureInfo.CurrentUICulture);
        }
    }
}
