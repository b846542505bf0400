/*
 * Holds three byte buffers for an EM4325 tag: a UID sized by the constructor and replaced whole by
 * SetUID, and 4-byte sensor and UTC buffers that the setters copy into, so input longer than 4
 * bytes throws and shorter input leaves the remaining bytes as they were. The getters return the
 * stored arrays themselves.
 */
using System;
using System.Collections.Generic;

using com.renvolor.RFIDLibrary.Data;
namespace com.renvolor.RFIDLibrary
{
    //used only to save data of the tag of type EM4325
    class EM4325TagData
    {
        private byte[] UID;
        private byte[] SensorData;
        private byte[] UTC;
        public EM4325TagData(int UIDlength)
        {
            UID = new byte[UIDlength];
            SensorData = new byte[4];
            UTC = new byte[4];
        }
        public byte[] GetUID()
        {
            return UID;
        }
        public void SetUID(byte[] data, int length)
        {
            UID = new byte[length];
            data.CopyTo(UID, 0);
        }
        public byte[] GetSensorData()
        {
            return SensorData;
        }
        public void SetSensordata(byte[] data)
        {
            data.CopyTo(SensorData, 0);
        }
        public byte[] GetUTC()
        {
            return UTC;
        }
        public void SetUTC(byte[] data)
        {
            data.CopyTo(UTC, 0);
        }
    }
}
