using System;

namespace com.renvolor.RFIDLibrary
{
    /// <summary>
    /// Exception
    /// </summary>
    public class CAENRFIDException : Exception
    {
        private string Error = "";

        #region CONSTRUCTOR
        /// <summary>
        /// Nothing are specified
        /// </summary>
        public CAENRFIDException()
        {
        }

        /// <summary>
        /// Cast
        /// </summary>
        /// <param name="error">Error String</param>
        public CAENRFIDException(String error)
        {
            // Only the text after the first '@' is kept; with no '@' IndexOf gives -1, so the
            // whole string is kept.
            int index = error.IndexOf("@");
            Error = error.Substring(index + 1);
        }


        #endregion

        #region METHODS
        /// <summary>
        /// Return the Exception message
        /// </summary>
        /// <returns>Exception message</returns>
        public override String ToString()
        {
            // ToString, Message and getError all return the same prefixed text, so wrapping one of
            // these exceptions in another adds the prefix again.
            return "RFID Error: " + Error;
        }

        public override string Message
        {
            get
            {
                return "RFID Error: " + Error;
            }
        }

        /// <summary>
        /// Return the Exception message
        /// </summary>
        /// <returns>Exception message</returns>
        public string getError()
        {
            return "RFID Error: " + Error;
        }
        #endregion
    }
}
