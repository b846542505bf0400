using System.Globalization;
using com.renvolor.RFIDLibrary;

namespace BaseUtils
{
    /// <summary>
    /// Data shared by the program's forms: the connected reader, or null.
    /// </summary>
    public class GData
    {
        private static GData _instance = new GData();

        /// <summary>
        /// The current culture's decimal separator, which numbers typed with '.' or ',' are turned into.
        /// </summary>
        public static string DECIMAL_SEPARATOR = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

        public CAENRFIDReader reader;

        public static GData instance()
        {
            return _instance;
        }
    }
}
