/*
 * Holds one tag event reported by a reader: tag ID, source name, length, type, status code,
 * timestamp, RSSI, TID, XPC, PC and read point. The constructors form a ladder in which each one
 * sets a few more fields, and fields a shorter constructor skips keep their defaults. Each value
 * is exposed twice, through a get method and a property that calls it. The tag ID is copied on the
 * way in and on the way out, while the TID, XPC and PC arrays are kept and handed back as the same
 * references. getStatus turns the raw status number into a CAENRFIDTagEventType.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;

namespace com.renvolor.RFIDLibrary
{
    /// <summary>
    /// Notify Class
    /// </summary>
    public class CAENRFIDNotify
    {
        /// <summary>
        /// Private copy of the tag ID bytes, so later changes to the caller's array do not show up
        /// here.
        /// </summary>
        private byte[] m_tagID;
        private String m_Source;
        /// <summary>
        /// Stored exactly as given and never checked against m_tagID.Length, so the two can differ.
        /// </summary>
        private short m_TagLength;
        /// <summary>
        /// Raw numeric status; it is only turned into an event type when getStatus is called.
        /// </summary>
        private int m_Status;
        private short m_Type;
        private DateTime TimeStamp;
        private short m_rssi;
        private byte[] m_TID;
        private byte[] m_XPC;
        private byte[] m_PC;
        /// <summary>
        /// Starts as an empty string, so events built by the shorter constructors report "" rather
        /// than null as their read point.
        /// </summary>
        private String m_readPoint="";

        #region CONSTRUCTOR
        /// <summary>
        /// A null id throws NullReferenceException at id.Length. This constructor leaves m_Type 0,
        /// TimeStamp at default(DateTime), RSSI 0 and the TID, XPC and PC arrays null.
        /// </summary>
        protected internal CAENRFIDNotify(byte[] id, String LS, short len,  int St)
        {
            m_tagID = new byte[id.Length];
            id.CopyTo(m_tagID, 0);

            m_Source = LS;
            m_TagLength = len;
            m_Status = St;
        }

        protected internal CAENRFIDNotify(byte[] id, String LS, short len, short type, int St)
        {
            m_tagID = new byte[id.Length];
            id.CopyTo(m_tagID,0);

            m_Source = LS;
            m_TagLength = len;
            m_Status = St;
            m_Type = type;
        }

        /// <summary>
        /// Adds the timestamp, but RSSI stays 0, TID, XPC and PC stay null, and the read point
        /// stays "".
        /// </summary>
        protected internal CAENRFIDNotify(byte[] id, String LS, short len, short type, int St, DateTime ts)
        {
            m_tagID = new byte[id.Length];
            id.CopyTo(m_tagID,0);

            m_Source = LS;
            m_TagLength = len;
            m_Status = St;
            m_Type = type;
            TimeStamp = ts;
        }

        /// <summary>
        /// tTID is stored by reference rather than copied, so the caller and this object share that
        /// array.
        /// </summary>
        protected internal CAENRFIDNotify(byte[] id, String LS, short len, short type, int St, DateTime ts, short rssi, byte[] tTID, String ReadPoint)
        {
            m_tagID = new byte[id.Length];
            id.CopyTo(m_tagID,0);

            m_Source = LS;
            m_TagLength = len;
            m_Status = St;
            m_Type = type;
            TimeStamp = ts;
            m_rssi = rssi;
            m_TID = tTID;
            m_readPoint = ReadPoint;
        }
        /// <summary>
        /// Like the previous constructor, but it also keeps the XPC array by reference; PC stays
        /// null.
        /// </summary>
        protected internal CAENRFIDNotify(byte[] id, String LS, short len, short type, int St, DateTime ts, short rssi, byte[] tTID, String ReadPoint, byte[] tXPC)
        {
            m_tagID = new byte[id.Length];
            id.CopyTo(m_tagID,0);

            m_Source = LS;
            m_TagLength = len;
            m_Status = St;
            m_Type = type;
            TimeStamp = ts;
            m_rssi = rssi;
            m_TID = tTID;
            m_XPC = tXPC;
            m_readPoint = ReadPoint;
        }
        /// <summary>
        /// Fullest form: sets every field, and the TID, XPC and PC arrays are all held by
        /// reference.
        /// </summary>
        protected internal CAENRFIDNotify(byte[] id, String LS, short len, short type, int St, DateTime ts, short rssi, byte[] tTID, String ReadPoint, byte[] tXPC, byte[] tPC)
        {
            m_tagID = new byte[id.Length];
            id.CopyTo(m_tagID,0);

            m_Source = LS;
            m_TagLength = len;
            m_Status = St;
            m_Type = type;
            TimeStamp = ts;
            m_rssi = rssi;
            m_TID = tTID;
            m_XPC = tXPC;
            m_PC = tPC;
            m_readPoint = ReadPoint;
        }

        #endregion

        #region GET METHODS
        /// <summary>
        /// Get TagID
        /// </summary>
        /// <returns>TagID</returns>
        public byte[] getTagID()
        {
            // Returns a fresh copy on each call, so callers can change the result without
            // affecting this event.
            return ((byte[])(m_tagID.Clone()));
        }

        public byte[] TagID
        {
            get
            {
                return getTagID();
            }
        }

        /// <summary>
        /// Get TagSource
        /// </summary>
        /// <returns>TagSource</returns>
        public String getTagSource()
        {
            return m_Source;
        }

        public String TagSource
        {
            get
            {
                return getTagSource();
            }
        }
        /// <summary>
        /// Get TagLength
        /// </summary>
        /// <returns>TagLength</returns>
        public short getTagLength()
        {
            return m_TagLength;
        }

        public short TagLength
        {
            get
            {
                return getTagLength();
            }
        }

        /// <summary>
        /// Return the Notify Type
        /// </summary>
        /// <returns>Notify Type</returns>
        public short getTagType()
        {
            return m_Type;
        }

        public short TagType
        {
            get
            {
                return getTagType();
            }
        }

        /// <summary>
        /// Get Status
        /// </summary>
        /// <returns>Status</returns>
        public CAENRFIDTagEventType getStatus()
        {
            // Maps the status codes: 1 gives TAG_GLIMPSED, 3 gives TAG_OBSERVED, 4 gives TAG_LOST,
            // and any other value (for example 0 or 2) gives TAG_UNKNOWN.
            switch (m_Status)
            {
                case 1:
                    return CAENRFIDTagEventType.TAG_GLIMPSED;
                case 3:
                    return CAENRFIDTagEventType.TAG_OBSERVED;
                case 4:
                    return CAENRFIDTagEventType.TAG_LOST;
                default:
                    return CAENRFIDTagEventType.TAG_UNKNOWN;
            }
        }

        public CAENRFIDTagEventType Status
        {
            get
            {
                return getStatus();
            }
        }

        /// <summary>
        /// Get Date
        /// </summary>
        /// <returns>Get Date</returns>
        public DateTime getDate()
        {
            return TimeStamp;
        }

        public DateTime Date
        {
            get
            {
                return getDate();
            }
        }

        /// <summary>
        /// Return the tag rssi
        /// </summary>
        /// <returns>tag rssi</returns>
        public short getRSSI()
        {
            return m_rssi;
        }

        public short RSSI
        {
            get
            {
                return getRSSI();
            }
        }

        /// <summary>
        /// Return the tag TID
        /// </summary>
        /// <returns>Tag TID</returns>
        public byte[] getTID()
        {
            // Returns the stored array itself, not a copy, so writes to it change what this event
            // reports. It is null unless one of the TID constructors was used.
            return m_TID;
        }

        public byte[] TID
        {
            get
            {
                return getTID();
            }
        }

        /// <summary>
        /// Get the ReadPoint
        /// </summary>
        /// <returns>The Read Point</returns>
        public string getReadPoint()
        {
            return m_readPoint;
        }

        public string ReadPoint
        {
            get
            {
                return getReadPoint();
            }
        }

        public byte[] XPC
        {
            get
            {
                return getXPC();
            }
        }

        /// <summary>
        /// Returns the stored reference, which is null unless one of the two constructors taking
        /// tXPC was used.
        /// </summary>
        public byte[] getXPC()
        {
            return m_XPC;
        }

        public byte[] PC
        {
            get
            {
                return getPC();
            }
        }

        /// <summary>
        /// Returns the stored reference, which is null unless the constructor taking tPC was used.
        /// </summary>
        public byte[] getPC()
        {
            return m_PC;
        }
        #endregion
   }
}
