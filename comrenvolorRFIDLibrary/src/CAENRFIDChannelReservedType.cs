/*
 * Closed set of channel types: the private constructor means only the two static instances exist,
 * so types compare by reference, and each carries an internal code string that GetType returns.
 */
using System;

namespace com.renvolor.RFIDLibrary
{
    /// <summary>
    /// Type of the Channel
    /// </summary>
    public sealed class CAENRFIDChannelReservedType
    {
        private String mType;

        private CAENRFIDChannelReservedType(String Type)
        {
            mType = Type;
        }

        internal String GetType()
        {
            return mType;
        }

        public static readonly CAENRFIDChannelReservedType RememberLastTag = new CAENRFIDChannelReservedType("T1");
        public static readonly CAENRFIDChannelReservedType StandardChannel = new CAENRFIDChannelReservedType("T0");

    }

}
