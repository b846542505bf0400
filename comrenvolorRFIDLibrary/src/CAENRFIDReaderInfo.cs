/*
 * Holds a reader's model and serial number, set once through the internal constructor and read
 * back through two getters; both strings are stored exactly as given, null included.
 */
using System;

namespace com.renvolor.RFIDLibrary
{
    /// <summary>
    /// Parser for Info Response
    /// </summary>
    public class CAENRFIDReaderInfo
    {
        private String Model;
        private String SerialNumber;

        protected internal CAENRFIDReaderInfo(String model, String serial)
        {
            Model = model;
            SerialNumber = serial;
        }

        public String GetModel()
        {
            return Model;
        }

        public String GetSerialNumber()
        {
            return SerialNumber;
        }

    }
}
