/*
 * Holds one tag read: its ID, length, logical source, protocol and, depending on the constructor,
 * read point, RSSI, timestamp and TID, XPC and PC bytes. Each constructor rejects an ID longer
 * than CAENRFIDReader.MAX_ID_LENGTH with CAENRFIDException and stores copies of the arrays it is
 * given, while the getters return the stored arrays directly. Fields a constructor does not take
 * keep their defaults: null arrays, RSSI 0, DateTime.MinValue and an empty read point.
 */
using System;


namespace com.renvolor.RFIDLibrary
{
	public class CAENRFIDTag
	{
		#region public enum

		public enum MemBanks
		{ 
			RESERVED = 0,
			EPC = 1,
			TID = 2,
			USER = 3
		}

		#endregion
		
		#region develop
		private CAENRFIDLogicalSource LogicalSource;
		private short TagLength;
		private byte[] TagID;
        private string TReadPoint = "";
        private byte[] TID;
        private byte[] XPC;
        private byte[] PC;
        private CAENRFIDProtocol proto;

        private Int16 m_rssi;
        private DateTime m_ts;

		#endregion
		
		/// <summary>
		/// The protocol defaults to CAENRFID_MULTYPROTOCOL and no read point is set, so
		/// GetReadPoint throws for such a tag.
		/// </summary>
		public CAENRFIDTag(byte[] Id, short Length, CAENRFIDLogicalSource Source)
		{
			if (Id.Length > CAENRFIDReader.MAX_ID_LENGTH)
			{
				throw new CAENRFIDException("@ Invalid Tag");
			}
			LogicalSource = Source;
			TagLength = Length;
			// Cloned so later changes to the caller's array don't reach the tag.
			TagID = (byte[])Id.Clone();
            TID = null;
			proto = CAENRFIDProtocol.CAENRFID_MULTYPROTOCOL;
		}
        public CAENRFIDTag(byte[] Id, short Length, CAENRFIDLogicalSource Source, string ReadPoint)
		{
			if (Id.Length > CAENRFIDReader.MAX_ID_LENGTH)
			{
				throw new CAENRFIDException("@ Invalid Tag");
			}
			LogicalSource = Source;
			TagLength = Length;
			TReadPoint = ReadPoint;
            TID = null;
			TagID = (byte[])Id.Clone();
            proto = CAENRFIDProtocol.CAENRFID_MULTYPROTOCOL;
		}
        /// <summary>
        /// The overloads from here on are protected internal, so outside the assembly only derived
        /// classes can call them; each adds fields to the one before.
        /// </summary>
        protected internal CAENRFIDTag(byte[] Id, CAENRFIDProtocol type, short length, CAENRFIDLogicalSource Source, string ReadPoint)
		{
			if (Id.Length > CAENRFIDReader.MAX_ID_LENGTH)
			{
				throw new CAENRFIDException("@ Invalid Tag");
			}
			LogicalSource = Source;
			TagLength = length;
			TReadPoint = ReadPoint;
			TagID = (byte[])Id.Clone();
            TID = null;
			proto = type;
		}

        protected internal CAENRFIDTag(byte[] Id, CAENRFIDProtocol type, short length, CAENRFIDLogicalSource Source, string ReadPoint, Int16 rssi, DateTime ts)
        {
            if (Id.Length > CAENRFIDReader.MAX_ID_LENGTH)
            {
                throw new CAENRFIDException("@ Invalid Tag");
            }
            LogicalSource = Source;
            TagLength = length;
            TReadPoint = ReadPoint;
            TagID = (byte[])Id.Clone();
            TID = null;
            proto = type;
            m_rssi = rssi;
            m_ts = ts;
        }
        protected internal CAENRFIDTag(byte[] Id, CAENRFIDProtocol type, short length, CAENRFIDLogicalSource Source, string ReadPoint, Int16 rssi, byte[] tTID, DateTime ts)
        {
            if (Id.Length > CAENRFIDReader.MAX_ID_LENGTH)
            {
                throw new CAENRFIDException("@ Invalid Tag");
            }
            LogicalSource = Source;
            TagLength = length;
            TReadPoint = ReadPoint;
            TagID = (byte[])Id.Clone();
            // tTID, and below tXPC and tPC, are cloned without a null check, so passing null
            // throws NullReferenceException.
            TID = (byte[])tTID.Clone();
            proto = type;
            m_rssi = rssi;
            m_ts = ts;
        }

        protected internal CAENRFIDTag(byte[] Id, CAENRFIDProtocol type, short length, CAENRFIDLogicalSource Source, string ReadPoint, Int16 rssi, byte[] tTID, DateTime ts, byte[] tXPC)
        {
            if (Id.Length > CAENRFIDReader.MAX_ID_LENGTH)
            {
                throw new CAENRFIDException("@ Invalid Tag");
            }
            LogicalSource = Source;
            TagLength = length;
            TReadPoint = ReadPoint;
            TagID = (byte[])Id.Clone();
            TID = (byte[])tTID.Clone();
            XPC = (byte[])tXPC.Clone();
            proto = type;
            m_rssi = rssi;
            m_ts = ts;
        }
        protected internal CAENRFIDTag(byte[] Id, CAENRFIDProtocol type, short length, CAENRFIDLogicalSource Source, string ReadPoint, Int16 rssi, byte[] tTID, DateTime ts, byte[] tXPC, byte[] tPC)
        {
            if (Id.Length > CAENRFIDReader.MAX_ID_LENGTH)
            {
                throw new CAENRFIDException("@ Invalid Tag");
            }
            LogicalSource = Source;
            TagLength = length;
            TReadPoint = ReadPoint;
            TagID = (byte[])Id.Clone();
            TID = (byte[])tTID.Clone();
            XPC = (byte[])tXPC.Clone();
            PC = (byte[])tPC.Clone();
            proto = type;
            m_rssi = rssi;
            m_ts = ts;
        }
		/// <summary>
		/// Returns the stored array, not a copy, so changes made by a caller alter the tag's ID.
		/// </summary>
		public byte[] GetId()
		{
			return TagID;
		}
		public short GetLength()
		{
			return TagLength;
		}
		public CAENRFIDLogicalSource GetSource()
		{
			return LogicalSource;
		}
		/// <summary>
		/// Declared without override, this hides Object.GetType: it returns the protocol only when
		/// called through a CAENRFIDTag reference, and the runtime type otherwise.
		/// </summary>
		public CAENRFIDProtocol GetType()
		{
			return proto;
		}
        /// <summary>
        /// Throws when the read point is the empty string, as for tags from the first constructor
        /// or built with ""; a null read point is returned as null.
        /// </summary>
        public string GetReadPoint()
        {
            if (TReadPoint == "")
                throw new CAENRFIDException("@ ReadPoint not available");
            return TReadPoint;
        }
        public Int16 GetRSSI()
        {
            return m_rssi;
        }
        public byte[] GetTID()
        {
            return TID;
        }
        public DateTime GetTimeStamp()
        {
            return m_ts;
        }
        public byte[] GetXPC()
        {
            return XPC;
        }
        public byte[] GetPC()
        {
            return PC;
        }
    }
}
