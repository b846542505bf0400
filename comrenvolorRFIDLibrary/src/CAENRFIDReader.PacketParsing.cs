/*
 * Exchanges binary packets with the reader and walks the replies. An IOBuffer sends its output
 * buffer through m_data_provider, then polls the provider until a reply with the expected packet
 * id arrives in IBuffer. A reply opens with a header that CheckHeader verifies, followed by a run
 * of AVP records: a two-byte field these readers skip, a two-byte length that includes
 * AVP_HEADERSIZE, a two-byte type, then the value. The typed getters each consume one record from
 * IBuffer's current position and either return its value or throw CAENRFIDException. The list
 * builders chain those getters in state machines until a record stops matching, then read a status
 * record and return their list only if that status is "Status_OK".
 */
using System;
using System.Collections;
using System.Threading;
using System.Net.Sockets;
using System.Text;

using com.renvolor.RFIDLibrary.Data;

namespace com.renvolor.RFIDLibrary
{
    /// <summary>
    /// Represent a RENVOLOR RFID Reader
    /// </summary>
    public partial class CAENRFIDReader : IDisposable
    {
        #region Private SubClasses

        private partial class IOBuffer
        {
            #region Private Utility Methods

            /// <summary>
            /// Reads the length field of the outgoing packet without moving the buffer's cursor.
            /// Offset 8 is where CheckHeader expects the length, after two shorts and an int, so
            /// both methods assume the same header layout.
            /// </summary>
            protected internal short GetPacketLength()
            {
                // The current position is saved because later writes or sends depend on it.
                // Reading the field at an absolute offset would otherwise leave the cursor just
                // past byte 9.
                int index = this.OBuffer.position();

                this.OBuffer.position(8);

                short length = this.OBuffer.getShort();

                // This restores the caller's cursor. For example, if the caller had written up to
                // position 20, the cursor is back at 20 after the call.
                this.OBuffer.position(index);

                return length;
            }
            /// <summary>
            /// Hands the whole OBuffer to the data provider and returns its success flag unchanged.
            /// This class does no framing or retry of its own when sending.
            /// </summary>
            protected internal bool SendPacket()
            {             

                return m_data_provider.SendPacket(this.OBuffer);
            }
            /// <summary>
            /// Polls the provider for a reply matching m_pid. For example, a CommunicationTimeout
            /// of 1000 gives 100 polls, each followed by a sleep of 10 milliseconds.
            /// </summary>
            protected internal bool GetPacket()
            {                
                int tries;
                bool retval = false;

                // The poll count comes from integer division, so a CommunicationTimeout below 10
                // gives zero tries. In that case the loop body never runs and the method falls
                // through to the timeout path, returning false without asking the provider at all.
                tries = (int)(CommunicationTimeout / 10);

                while(tries > 0)
                {
                    try
                    {
                        // The reply is looked up by m_pid, the packet id this IOBuffer expects. A
                        // null result means nothing matching has arrived yet, not that an error
                        // occurred.
                        this.IBuffer = m_data_provider.GetPacket(m_pid);

                        if (this.IBuffer != null)
                        {
                            // The reply buffer is rewound so that CheckHeader and the getters
                            // start reading from the first byte of the packet.
                            this.IBuffer.rewind();
                            retval = true;
                            break;
                        }
                        else
                        {
                            Thread.Sleep(10);
                            tries--;
                        }
                    }
                    catch
                    {
                        // Any exception from the provider ends polling at once. The provider's
                        // buffer is cleared so that partial or stale data is not matched by a
                        // later call.
                        m_data_provider.clearGBuffer();
                        retval = false;
                        break;
                    }
                }

                // Both the success break and the exception break happen while tries is still above
                // zero. So tries reaches zero only after every poll has returned null, and only
                // that case counts as a timeout here.
                if (tries <= 0)
                {
                    m_data_provider.clearGBuffer();
                    return false;
                }
               
                return retval;
            }

            /// <summary>
            /// Polls the provider the same way as the overload above, but for a pid the caller
            /// supplies instead of m_pid. Neither its exception path nor its timeout path clears
            /// the provider's buffer.
            /// </summary>
            protected internal bool GetPacket(short pid)
            {                
                int tries;
                bool retval = false;
                

                // As above, a CommunicationTimeout under 10 yields no polls, so the call returns
                // false immediately.
                tries = (int)(CommunicationTimeout / 10);

                while (tries > 0)
                {
                    try
                    {
                        // On success the reply replaces IBuffer, so whatever was left in the
                        // previous reply is no longer reachable through this object.
                        IBuffer = m_data_provider.GetPacket(pid);

                        if (IBuffer != null)
                        {
                            IBuffer.rewind();
                            retval = true;
                            break;
                        }
                        else
                        {
                            Thread.Sleep(10);
                            tries--;
                        }
                    }
                    catch
                    {
                       
                        // An exception from the provider is turned into a false result. Callers
                        // cannot tell this apart from a timeout.
                        retval = false;
                        break;
                    }
                }
                // This is reached with tries at zero only when every poll returned null. A
                // successful read breaks out with tries still positive.
                if (tries <= 0)
                {
                   
                    return false;
                }

                return retval;
            }          

            /// <summary>
            /// Checks that a header for packet id Id starts at IBuffer's current position. The
            /// first short must be 1, the second must equal Id, and the following int must equal
            /// 21336. On success the cursor is left just past the header's length field, ready for
            /// the first AVP record. A false return from the value checks puts the cursor back at
            /// begin.
            /// </summary>
            protected internal bool CheckHeader(short Id)
            {
                short len = 0;
                short init, reserv;
                int begin;


                begin = IBuffer.position();


                // If fewer than HEADER_SIZE bytes remain, the method returns false before reading
                // anything, so the cursor does not move.
                if (IBuffer.capacity() - (begin) < HEADER_SIZE)
                    return false;

                try
                {
                    //controllo sul primo short
                    init = IBuffer.getShort();

                    reserv = IBuffer.getShort();
                }
                catch
                {
                    return false;
                }

                // The int is read outside a try block. A read failure here therefore propagates to
                // the caller instead of turning into false.
                int magicCookie = IBuffer.getInt();


                // All three conditions must hold together. For example, a reply for a different
                // packet id fails the reserv check even when the first short and the cookie match.
                if (init != 1 || reserv != Id || magicCookie != 21336)
                {
                    // Rewinding to begin lets the caller try other interpretations of the same
                    // bytes.
                    IBuffer.position(begin);
                    return false;
                }

                try{

                    // The length value itself is discarded. Reading it only advances the cursor
                    // past the header so that AVP parsing can start.
                    len = IBuffer.getShort();
                }
                catch
                {
                    IBuffer.position(begin);
                    return false;
                }

                // A true result means the cursor now sits at the first byte of the AVP area.
                return true;
            }

            /// <summary>
            /// Consumes one AVP record and reports whether it is a command AVP carrying exactly
            /// Command as its two-byte value. A false return does not restore the position: the
            /// cursor stays wherever reading stopped, so a caller that wants to retry must reset
            /// it.
            /// </summary>
            protected internal bool CheckCommand(short Command)
            {
                short len = 0, type, cmd;
                int begin;               

                begin = IBuffer.position();

                try
                {
                    // The first two bytes of each record are skipped by every reader in this file.
                    // Only the length and type are checked.
                    IBuffer.position(begin + 2);
                }
                catch
                {
                    return false;
                }


                //controllo sul secondo short
                try
                {
                    len = IBuffer.getShort();
                }
                catch
                {
                    return false;
                }

                // The stored length counts the AVP header, so removing AVP_HEADERSIZE leaves the
                // size of the value alone. A command AVP must therefore store AVP_HEADERSIZE + 2.
                len = (short)(len - AVP_HEADERSIZE);

                if (len != 2)
                {
                    return false;
                }

                try
                {
                    type = IBuffer.getShort();
                }
                catch
                {
                    return false;
                }


                // Only after the length matches is the type checked. A two-byte AVP of some other
                // type is rejected here, with its value still unread.
                if (type != (short)AVPCommands.AVP_COMMAND)
                {
                    return false;
                }

                try
                {
                    cmd = IBuffer.getShort();
                }
                catch
                {
                    return false;
                }

                // The command value is compared as a signed short, so Command must be given in the
                // same signed form the wire holds.
                if (cmd == Command)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// Consumes one AVP whose value is exactly two bytes and whose type is AVPType, and
            /// returns that value. Every failure, from a bad length or type to a short buffer,
            /// throws CAENRFIDException with the message "@ AVP_ERROR". None of these failures
            /// moves the cursor back to begin.
            /// </summary>
            protected internal short getShortAVP(short AVPType)
            {
                short avplen = 0,avpstatus;
                int begin;               

                begin = IBuffer.position();

                try
                {
                    IBuffer.position(begin + 2);
                }
                catch
                {
                    throw new CAENRFIDException("@ AVP_ERROR");
                }

                try
                {
                    avplen = IBuffer.getShort();
                }
                catch
                {
                    throw new CAENRFIDException("@ AVP_ERROR");
                }

                // Value size is the stored length minus AVP_HEADERSIZE. For a short value this
                // must come out to 2.
                avplen = (short)(avplen - AVP_HEADERSIZE);

                // A length other than 2 means the record is not a short AVP. This is checked
                // before the type is read.
                if (avplen != 2)
                {
                    throw new CAENRFIDException("@ AVP_ERROR");
                }

                try
                {
                    avpstatus = IBuffer.getShort();
                }
                catch
                {
                    throw new CAENRFIDException("@ AVP_ERROR");
                }

                // The type is compared only after the length passes. So a two-byte AVP of another
                // type, such as a status record, also ends in "@ AVP_ERROR" here.
                if (avpstatus != AVPType)
                {
                    throw new CAENRFIDException("@ AVP_ERROR");
                }

                try
                {
                    // Returning from inside the try block means the cursor ends just after the
                    // value, at the start of the next record.
                    return IBuffer.getShort();
                }
                catch
                {
                    throw new CAENRFIDException("@ AVP_ERROR");
                } 

            }
            /// <summary>
            /// Consumes one AVP with a four-byte value of type AVPType and returns it as a float. A
            /// wrong length or type, or a failed value read, puts the cursor back at begin and
            /// throws with the text from getAVPStatus. That lets a status record that arrives in
            /// place of the value become the exception message.
            /// </summary>
            protected internal float getFloatAVP(short AVPType)
            {
                short avplen = 0, avpstatus;
                int begin;              

                begin = IBuffer.position();

                try
                {
                    IBuffer.position(begin + 2);
                }
                catch
                {
                    throw new CAENRFIDException("@ AVP_ERROR");
                }

                try
                {
                    avplen = IBuffer.getShort();
                }
                catch
                {
                    throw new CAENRFIDException("@ AVP_ERROR");
                }

                avplen = (short)(avplen - AVP_HEADERSIZE);

                // Resetting to begin before calling getAVPStatus lets that method read the record
                // from its own first byte, as if it were a status AVP.
                if (avplen != 4)
                {
                    IBuffer.position(begin);

                    throw new CAENRFIDException(getAVPStatus());
                }

                try
                {
                    avpstatus = IBuffer.getShort();
                }
                catch
                {
                    // A failure to read the type itself is reported as the generic "@ AVP_ERROR".
                    // The buffer is not rewound first here.
                    throw new CAENRFIDException("@ AVP_ERROR");
                }

                if (avpstatus != AVPType)
                {
                    IBuffer.position(begin);

                    throw new CAENRFIDException(getAVPStatus());
                }

                try
                {
                    // On success the cursor moves past the four-byte value to the next record.
                    return IBuffer.getFloat();
                }
                catch
                {
                    IBuffer.position(begin);

                    throw new CAENRFIDException(getAVPStatus());
                }

            }
            /// <summary>
            /// Uses the same checks and error handling as getFloatAVP, but reads the four-byte
            /// value as an int. A mismatched length or type rewinds to begin and throws with
            /// getAVPStatus's text.
            /// </summary>
            protected internal int getIntAVP(short AVPType)
            {
                short avplen = 0, avpstatus;
                int avpint = 0, begin;

                begin = IBuffer.position();

                try
                {
                    IBuffer.position(begin + 2);
                }
                catch
                {
                    throw new CAENRFIDException("@ AVP_ERROR");
                }

                try
                {
                    avplen = IBuffer.getShort();
                }
                catch
                {
                    throw new CAENRFIDException("@ AVP_ERROR");
                }

                avplen = (short)(avplen - AVP_HEADERSIZE);

                // Four is the expected value size, meaning a stored length of AVP_HEADERSIZE + 4.
                if (avplen != 4)
                {
                    IBuffer.position(begin);

                    throw new CAENRFIDException(getAVPStatus());
                }

                try
                {
                    avpstatus = IBuffer.getShort();
                }
                catch
                {
                    throw new CAENRFIDException("@ AVP_ERROR");
                }

                if (avpstatus != AVPType)
                {
                    IBuffer.position(begin);

                    throw new CAENRFIDException(getAVPStatus());
                }

                try
                {
                    // The int read is the last step. On success the cursor sits at the next
                    // record.
                    avpint = IBuffer.getInt();
                }
                catch
                {
                    IBuffer.position(begin);

                    throw new CAENRFIDException(getAVPStatus());
                }

                return avpint;

            }
            /// <summary>
            /// Accepts the same four-byte AVP as getFloatAVP. The value is read with getFloat and
            /// widened to double, so the result carries only float precision.
            /// </summary>
            protected internal double getDoubleAVP(short AVPType)
            {
                short avplen = 0, avpstatus;
                double avpdouble = 0;
                int begin;              

                begin = IBuffer.position();

                try
                {
                    IBuffer.position(begin + 2);
                }
                catch
                {
                    throw new CAENRFIDException("@ AVP_ERROR");
                }

                try
                {
                    avplen = IBuffer.getShort();
                }
                catch
                {
                    throw new CAENRFIDException("@ AVP_ERROR");
                }

                avplen = (short)(avplen - AVP_HEADERSIZE);

                // A four-byte value is required here, not eight, which matches the getFloat read
                // below.
                if (avplen != 4)
                {
                    IBuffer.position(begin);

                    throw new CAENRFIDException(getAVPStatus());
                }

                try
                {
                    avpstatus = IBuffer.getShort();
                }
                catch
                {
                    throw new CAENRFIDException("@ AVP_ERROR");
                }

                if (avpstatus != AVPType)
                {
                    IBuffer.position(begin);

                    throw new CAENRFIDException(getAVPStatus());
                }

                try
                {
                    // The implicit float-to-double conversion is exact, but no digits are gained
                    // beyond the float that was stored.
                    avpdouble = IBuffer.getFloat();
                }
                catch
                {
                    IBuffer.position(begin);

                    throw new CAENRFIDException(getAVPStatus());
                }

                return avpdouble;
            }

            /// <summary>
            /// Consumes an AVP with an eight-byte value of type AVPType as two consecutive ints,
            /// returned as uints in read order. The list builders treat element 0 as Unix seconds
            /// and element 1 as a value they divide by 1000 to get milliseconds.
            /// </summary>
            private uint[] getDateAVP(short AVPType)
            {
                short avplen = 0, avpstatus;
                int begin;
                uint[] date = new uint[2];

                begin = IBuffer.position();

                try
                {
                    IBuffer.position(begin + 2);
                }
                catch
                {
                    throw new CAENRFIDException("@ AVP_ERROR");
                }

                try
                {
                    avplen = IBuffer.getShort();
                }
                catch
                {
                    throw new CAENRFIDException("@ AVP_ERROR");
                }

                avplen = (short)(avplen - AVP_HEADERSIZE);

                // An eight-byte value is needed to hold both ints. Any other size rewinds and
                // throws with getAVPStatus's text.
                if (avplen != 8)
                {
                    IBuffer.position(begin);

                    throw new CAENRFIDException(getAVPStatus());
                }

                try
                {
                    avpstatus = IBuffer.getShort();
                }
                catch
                {
                    throw new CAENRFIDException("@ AVP_ERROR");
                }

                if (avpstatus != AVPType)
                {
                    IBuffer.position(begin);

                    throw new CAENRFIDException(getAVPStatus());
                }

                try
                {
                    // The casts to uint keep the bit patterns. A negative int on the wire becomes
                    // a large unsigned value rather than an error.
                    date[0] = (uint)IBuffer.getInt();
                    date[1] = (uint)IBuffer.getInt();
                }
                catch
                {
                    IBuffer.position(begin);

                    throw new CAENRFIDException(getAVPStatus());
                }

                return date;
            }

            /// <summary>
            /// Consumes an AVP with an eight-byte value of type AVPType and returns it as a long.
            /// It uses the same length, type and rewind-on-failure rules as the other fixed-size
            /// getters.
            /// </summary>
            private long getLongAVP(short AVPType)
            {
                short avplen = 0, avpstatus;
                int begin;

                begin = IBuffer.position();

                try
                {
                    IBuffer.position(begin + 2);
                }
                catch
                {
                    throw new CAENRFIDException("@ AVP_ERROR");
                }

                try
                {
                    avplen = IBuffer.getShort();
                }
                catch
                {
                    throw new CAENRFIDException("@ AVP_ERROR");
                }

                avplen = (short)(avplen - AVP_HEADERSIZE);

                if (avplen != 8)
                {
                    IBuffer.position(begin);

                    throw new CAENRFIDException(getAVPStatus());
                }
                try
                {
                    avpstatus = IBuffer.getShort();
                }
                catch
                {
                    throw new CAENRFIDException("@ AVP_ERROR");
                }

                if (avpstatus != AVPType)
                {
                    IBuffer.position(begin);

                    throw new CAENRFIDException(getAVPStatus());
                }

                try
                {
                    // The long is read straight from the buffer. On success the cursor is at the
                    // next record.
                    return IBuffer.getLong();
                }
                catch
                {
                    IBuffer.position(begin);

                    throw new CAENRFIDException(getAVPStatus());
                }
            }

            /// <summary>
            /// Consumes a variable-length string AVP of type AVPType whose value size may not
            /// exceed AVPSize. It decodes all but the last byte of the value as ASCII. The final
            /// byte is then read and dropped, so the cursor ends at the next record.
            /// </summary>
            protected internal String getstringAVP(short AVPType, int AVPSize)
            {
                String String_retval = "";
                int begin;
                short avplen = 0, avpstatus;

                begin = IBuffer.position();

                try
                {
                    IBuffer.position(begin + 2);
                }
                catch
                {
                    throw new CAENRFIDException("@ AVP_ERROR");
                }
                

                try
                {
                    avplen = IBuffer.getShort();
                }
                catch
                {
                    throw new CAENRFIDException("@ AVP_ERROR");
                }
                

                // No fixed size is required for strings. The only limit on the value size is the
                // AVPSize check below.
                avplen = (short)(avplen - AVP_HEADERSIZE);

                try
                {
                    avpstatus = IBuffer.getShort();
                }
                catch
                {
                    throw new CAENRFIDException("@ AVP_ERROR");
                }


                // The type is checked before the size, so a status record here is reported through
                // getAVPStatus instead of being read as a string.
                if (avpstatus != AVPType)
                {
                    IBuffer.position(begin);

                    throw new CAENRFIDException(getAVPStatus());
                }

                // The value size is compared with AVPSize, not with AVPSize + 1. For example, with
                // AVPSize 5 a value of 5 bytes passes and gives a 4-character string, while a
                // 6-byte value is rejected.
                if (avplen > AVPSize)
                {
                    IBuffer.position(begin);

                    throw new CAENRFIDException(getAVPStatus());
                }

                byte[] string_buffer;
                try
                {
                    // A value size of 0 asks for an array of length -1. That throws, so the catch
                    // below rewinds and reports the status text instead.
                    string_buffer = new byte[avplen - 1];
                    IBuffer.get(string_buffer, 0, avplen - 1);                   
                }
                catch
                {
                    IBuffer.position(begin);

                    throw new CAENRFIDException(getAVPStatus());
                }

                // ASCII decoding turns any byte above 0x7F into '?'. Non-ASCII names therefore do
                // not survive the round trip.
                String_retval = Encoding.ASCII.GetString(string_buffer, 0, string_buffer.Length);

                try
                {
                    // This consumes the final value byte into string_buffer[0]. The returned
                    // string was already built, so overwriting the array does not change it.
                    IBuffer.get(string_buffer, 0, 1);                  
                }
                catch
                {
                    throw new CAENRFIDException("@ AVP_ERROR");
                }

                return String_retval;

            }
            /// <summary>
            /// Consumes an AVP of type AVPType and returns its raw value bytes. The value size is
            /// capped at AVPSize for every type except AVP_TAGID, whose IDs are read at whatever
            /// length the record declares.
            /// </summary>
            protected internal byte[] getDataAVP(short AVPType, int AVPSize)
            {
                int begin;
                short avplen = 0, avpstatus;
                byte[] data_buffer = null;

                begin = IBuffer.position();

                try
                {
                    IBuffer.position(begin + 2);
                }
                catch
                {
                    throw new CAENRFIDException("@ AVP_ERROR");
                }

                try
                {
                    avplen = IBuffer.getShort();
                }
                catch
                {
                    throw new CAENRFIDException("@ AVP_ERROR");
                }


                // The value size comes only from the record. Callers learn how many bytes were
                // read from the returned array's Length, not from AVPSize.
                avplen = (short)(avplen - AVP_HEADERSIZE);

                try
                {
                    avpstatus = IBuffer.getShort();
                }
                catch
                {
                    throw new CAENRFIDException("@ AVP_ERROR");
                }

                if (avpstatus != AVPType)
                {
                    IBuffer.position(begin);

                    throw new CAENRFIDException(getAVPStatus());
                }


                // Exempting AVP_TAGID lets a tag ID longer than the length announced in the
                // preceding AVP_TAGIDLENGTH record still be read. For example, with len 12 a
                // 16-byte ID still returns 16 bytes.
                if (AVPType != (short)AVPCommands.AVP_TAGID)
                {
                    if (avplen > AVPSize)
                    {
                        IBuffer.position(begin);

                        throw new CAENRFIDException(getAVPStatus());
                    }
                }

                try
                {
                    // The array is sized exactly to the value. After the get, the cursor is at the
                    // first byte of the following record.
                    data_buffer = new byte[avplen];
                    IBuffer.get(data_buffer, 0, avplen);
                }
                catch
                {
                    IBuffer.position(begin);

                    throw new CAENRFIDException(getAVPStatus());
                }

                return data_buffer;
            }

            /// <summary>
            /// Works like getDataAVP but has no size parameter at all. Any declared value length is
            /// accepted, which suits the compact replies where no AVP_TAGIDLENGTH record precedes
            /// the ID.
            /// </summary>
            protected internal byte[] getDataAVPCompact(short AVPType)
            {
                int begin;
                short avplen = 0, avpstatus;
                byte[] data_buffer = null;

                begin = IBuffer.position();

                try
                {
                    IBuffer.position(begin + 2);
                }
                catch
                {
                    throw new CAENRFIDException("@ AVP_ERROR");
                }

                try
                {
                    avplen = IBuffer.getShort();
                }
                catch
                {
                    throw new CAENRFIDException("@ AVP_ERROR");
                }


                avplen = (short)(avplen - AVP_HEADERSIZE);

                try
                {
                    avpstatus = IBuffer.getShort();
                }
                catch
                {
                    throw new CAENRFIDException("@ AVP_ERROR");
                }

                if (avpstatus != AVPType)
                {
                    IBuffer.position(begin);

                    throw new CAENRFIDException(getAVPStatus());
                }

              

                try
                {
                    // A negative value size from a malformed length makes the allocation throw.
                    // That is caught below and reported through getAVPStatus.
                    data_buffer = new byte[avplen];
                    IBuffer.get(data_buffer, 0, avplen);
                }
                catch
                {
                    IBuffer.position(begin);

                    throw new CAENRFIDException(getAVPStatus());
                }

                return data_buffer;
            }

            /// <summary>
            /// Walks a reply made of groups that share one source name, read point, timestamp and
            /// ID length, and collects a tag for each ID in the group. State 4 repeats for as long
            /// as tag ID records keep arriving. A failed ID read returns to state 0, and a failed
            /// or mismatched source name goes to state 5, which reads the closing status record.
            /// </summary>
            protected internal ArrayList getTagsAVP(CAENRFIDLogicalSource LSource)
            {
                int begin = 0;
                String avp_status = "@ Communication Error";
                String s_name;
                String ant = "";
                DateTime timestamp;
                short len = 12;

                byte[] string_buffer;
                int state = 0;
                CAENRFIDTag tag;

                ArrayList tagArray = new ArrayList();


                // The loop runs until the cursor reaches the buffer's capacity. State 5 forces
                // that after reading the status, and running out of data does the same.
                while (IBuffer.position() < IBuffer.capacity())
                {
                    switch (state)
                    {
                        case 0: // INIT_STATE
                            try
                            {
                                // begin marks the record start so that a record which is not a
                                // source name can be re-read as the status record.
                                begin = IBuffer.position();
                                //verifico che nel buffer ci siano parametri letti non validi
                                s_name = getstringAVP((short)AVPCommands.AVP_SOURCE_NAME, MAX_CHAR_DESCRIPTION);


                                // A source name that differs from LSource counts the same as a
                                // missing one. Both end the tag list and move to status reading.
                                if (!s_name.Equals(LSource.GetName()))
                                {
                                    throw new CAENRFIDException("@ Communication Error");
                                }

                               state = 1;


                            }
                            catch
                            {
                                // Rewinding ensures that getAVPStatus in state 5 reads the record
                                // that failed here from its first byte.
                                IBuffer.position(begin);
                               state = 5;
                            }
                            break;
                        case 1: // ANT_STATE
                            try
                            {

                                // The read point name is limited to 5 bytes of value, giving at
                                // most 4 characters after the last byte is dropped.
                                ant = getstringAVP((short)AVPCommands.AVP_READPOINT_NAME, 5);

                               state = 2;
                            }
                            catch
                            {
                                throw new CAENRFIDException("@ Communication Error");
                            }
                            break;
                        case 2: // TIME_STATE
                            try
                            {
                        
                                // A failure in states 1 to 3 means the group header is broken, so
                                // it throws at once instead of falling back to status reading.
                                uint[] timestamp_sec = getDateAVP((short)AVPCommands.AVP_TIMESTAMP);


                                timestamp = DateTimeHelper.DateTimeHelperClass.FromUnixSec2DateTime(timestamp_sec[0]);

                                // Element 1 is divided by 1000 before being added as milliseconds.
                                // For example, 250000 adds 250 ms, and the uint division drops
                                // anything below 1000.
                                timestamp = timestamp.AddMilliseconds(timestamp_sec[1]/1000);

                               state = 3;

                            }
                            catch
                            {
                                throw new CAENRFIDException("@ Communication Error");
                            }
                            break;
                        case 3: // LENGTH_STATE
                            try
                            {
                                // len becomes the expected ID size for state 4. getDataAVP does
                                // not enforce it for tag IDs.
                                len = (short)getShortAVP((short)AVPCommands.AVP_TAGIDLENGTH);

                                state = 4;
                            }
                            catch
                            {
                                throw new CAENRFIDException("@ Communication Error");
                            }
                            break;

                        case 4: // TAG_STATE
                            try
                            {
                                // Each ID read gets its own begin, so a failure rewinds only to
                                // the start of that record.
                                begin = IBuffer.position();

                                // The state stays at 4 after a successful read. The next loop pass
                                // therefore tries another tag ID of the same group.
                                string_buffer = getDataAVP((short)AVPCommands.AVP_TAGID, len);
                                tag = new CAENRFIDTag(string_buffer, (short)string_buffer.Length, LSource, ant);


                                tagArray.Add(tag);

                            }
                            catch
                            {
                                // A record that is not a tag ID ends the group. Returning to state
                                // 0 re-reads it as either a new source name or the status record.
                                IBuffer.position(begin);
                                state = 0;
                            }
                            break;

                        case 5: // ERROR_STATE
                            // The status is read once. The cursor then jumps to capacity so that
                            // the loop exits on its next check.
                            avp_status = getAVPStatus();

                            IBuffer.position(IBuffer.capacity());

                            break;

                    }

                }


                // The list is returned only for "Status_OK". If the data ran out before state 5
                // ran, avp_status still holds its "@ Communication Error" default and that message
                // is thrown.
                if (avp_status.Equals("Status_OK"))
                {
                    return tagArray;
                }

                else
                {
                    throw new CAENRFIDException(avp_status);
                }

            }

            /// <summary>
            /// Parses one record per tag in the order source name, read point, timestamp, tag type,
            /// ID length and ID, then loops back for the next record. The case labels are not in
            /// numeric order, but the transitions run 0, 1, 2, 3, 4, 5 and back to 0. Unlike
            /// getTagsAVP, a failed ID read throws instead of ending the list.
            /// </summary>
            protected internal ArrayList getIDsAVP(CAENRFIDLogicalSource LSource)
            {
                int begin = 0;
                String avp_status = "@ Communication Error";
                String s_name;
                String ant = "";
                DateTime timestamp = DateTime.Now;
                short len = 12;
                // Protocol survives from record to record. A tag type with no mapping below leaves
                // it at the multiprotocol default or at the previous record's value.
                CAENRFIDProtocol Protocol = CAENRFIDProtocol.CAENRFID_MULTYPROTOCOL;
                Proto protocol;
                byte[] string_buffer;
                int state = 0;
                CAENRFIDTag tag;

                ArrayList tagArray = new ArrayList();


                while (IBuffer.position() < IBuffer.capacity())
                {
                    switch (state)
                    {
                        case 0: // INIT_STATE
                            try
                            {
                                begin = IBuffer.position();
                                //verifico che nel buffer ci siano parametri letti non validi
                                s_name = getstringAVP((short)AVPCommands.AVP_SOURCE_NAME, MAX_CHAR_DESCRIPTION);


                                // A name mismatch is the normal way the tag list ends. It drops to
                                // state 6 so that the trailing status record can be read.
                                if (!s_name.Equals(LSource.GetName()))
                                {
                                    throw new CAENRFIDException("@ Communication Error");
                                }
                                state = 1;


                            }
                            catch
                            {
                                // Rewinding lets getAVPStatus read the failed record from its
                                // first byte.
                                IBuffer.position(begin);
                                state = 6;
                            }
                            break;
                        case 1: // ANT_STATE
                            try
                            {

                                ant = getstringAVP((short)AVPCommands.AVP_READPOINT_NAME, 5);

                                state = 2;
                            }
                            catch
                            {
                                throw new CAENRFIDException("@ Communication Error");
                            }
                            break;
                        case 2: // TIME_STATE
                            try
                            {
                                uint[] timestamp_sec = getDateAVP((short)AVPCommands.AVP_TIMESTAMP);

                                timestamp = DateTimeHelper.DateTimeHelperClass.FromUnixSec2DateTime(timestamp_sec[0]);

                                // As in getTagsAVP, element 1 contributes whole milliseconds after
                                // integer division by 1000.
                                timestamp = timestamp.AddMilliseconds(timestamp_sec[1]/1000);

                                state = 3;

                            }
                            catch
                            {
                                throw new CAENRFIDException("@ Communication Error");
                            }
                            break;
                        case 4: // LENGTH_STATE
                            try
                            {
                                // This record follows the tag type (state 3) and precedes the ID
                                // (state 5), even though its case is written first.
                                len = (short)getShortAVP((short)AVPCommands.AVP_TAGIDLENGTH);

                                state = 5;
                            }
                            catch
                            {
                                throw new CAENRFIDException("@ Communication Error");
                            }
                            break;

                        case 3: // PROTOCOL_STATE
                            try
                            {
                                protocol = (Proto)getShortAVP((short)AVPCommands.AVP_TAGTYPE);
                                // The wire code is mapped onto the public protocol enum. Codes
                                // outside these six cases fall through with Protocol unchanged.
                                switch (protocol)
                                {
                                    case Proto.PROTO_ISO180006B:
                                        Protocol = CAENRFIDProtocol.CAENRFID_ISO18000_6b;
                                        break;
                                    case Proto.PROTO_EPCC1G1:
                                        Protocol = CAENRFIDProtocol.CAENRFID_EPC_C1G1;
                                        break;
                                    case Proto.PROTO_ISO180006A:
                                        Protocol = CAENRFIDProtocol.CAENRFID_ISO18000_6a;
                                        break;
                                    case Proto.PROTO_EPCC1G2:
                                        Protocol = CAENRFIDProtocol.CAENRFID_EPC_C1G2;
                                        break;
                                    case Proto.PROTO_MULTI:
                                        Protocol = CAENRFIDProtocol.CAENRFID_MULTYPROTOCOL;
                                        break;
                                    case Proto.PROTO_EPC119:
                                        Protocol = CAENRFIDProtocol.CAENRFID_EPC119;
                                        break;
                                }

                                state = 4;
                            }
                            catch
                            {
                                throw new CAENRFIDException("@ Communication Error");
                            }
                            break;

                        case 5: // TAG_STATE
                            try
                            {
                                begin = IBuffer.position();

                                // len is only a nominal size here. getDataAVP reads a tag ID at
                                // whatever length its own record declares.
                                string_buffer = getDataAVP((short)AVPCommands.AVP_TAGID, len);

                                // The tag gets the rssi value 0 and the timestamp parsed in state
                                // 2 of this same record.
                                tag = new CAENRFIDTag(string_buffer, Protocol, (short)string_buffer.Length, LSource, ant, 0, timestamp);

                                tagArray.Add(tag);

                                // Each record holds one ID, so parsing returns to state 0 for the
                                // next record's source name.
                                state = 0;

                            }
                            catch
                            {
                                 // Once a record's header has been read, a missing ID is treated
                                 // as a broken reply, not as the end of the list.
                                 throw new CAENRFIDException("@ Communication Error");
                            }
                            break;

                        // This is reached only from state 0. The status is read and the loop ends.
                        case 6: // ERROR_STATE
                            avp_status = getAVPStatus();

                            IBuffer.position(IBuffer.capacity());
                            break;

                    }
                }

                if (avp_status.Equals("Status_OK"))
                {
                    return tagArray;
                }
                else
                {
                    throw new CAENRFIDException(avp_status);
                }

            }

            /// <summary>
            /// Parses tag records whose optional fields are chosen by flags. The order is RSSI
            /// (state 8), TID length and TID (states 9 and 10), XPC (state 11) and PC (state 12),
            /// and each field appears only if its flag is set. The last field present builds the
            /// tag and returns to the record start: state 0 for full records, or state 7 for
            /// compact ones, which hold just the ID and the optional fields. A failed record start,
            /// in state 0 or 7, rewinds and goes to state 6 for the status.
            /// </summary>
            protected internal ArrayList getIDsAVPNew(CAENRFIDLogicalSource LSource, bool compact, bool rssi, bool TID, bool XPC, bool PC)
            {
                

                int begin = 0;

                String avp_status = "@ Communication Error";
                String s_name="";
                String ant = "";
                DateTime timestamp = DateTime.Now;
                short len = 12, temp_rssi = 0, TIDlen = 0;
                CAENRFIDProtocol Protocol = CAENRFIDProtocol.CAENRFID_MULTYPROTOCOL;
                Proto protocol;
                byte[] string_buffer = new byte[2];
                // These buffers keep their values across records. Each is replaced only when its
                // own state runs, so a field that is switched off passes the initial array to the
                // constructor.
                byte[] id = new byte[2], XPCbuf = new byte[4], PCbuf = new byte[2];
                CAENRFIDTag tag;

                // cmd is the state number. It starts at 0 for full records unless the compact flag
                // moves it to 7.
                int cmd=0;

                ArrayList tagArray = new ArrayList();

                // if we have a single command with a compact response
                if (compact) cmd =  7;

                // The loop ends when state 6 sets the cursor to capacity or the buffer is used up.
                while (IBuffer.position() < IBuffer.capacity())
                {
                   
                    switch (cmd)
                    {
                        case 0: // CAENRFIDTag.OperationState.INIT_STATE:
                            try
                            {
                                 begin = IBuffer.position();
                                //verifico che nel buffer ci siano parametri letti non validi
                                s_name = getstringAVP((short)AVPCommands.AVP_SOURCE_NAME, MAX_CHAR_DESCRIPTION);


                                // A source name that does not match LSource ends the list in the
                                // same way a non-name record does.
                                if (!s_name.Equals(LSource.GetName()))
                                {
                                    throw new CAENRFIDException("@ Communication Error");
                                }
                                cmd = 1;


                            }
                            catch
                            {
                                IBuffer.position(begin);
                                // This is how a non-compact reply ends: the failed record is
                                // rewound and re-read as the status.
                                cmd = 6;
                            }
                            break;
                        case 1: // CAENRFIDTag.OperationState.ANT_STATE:
                            try
                            {

                                ant = getstringAVP((short)AVPCommands.AVP_READPOINT_NAME, 5);

                                cmd = 2;
                            }
                            catch
                            {
                                throw new CAENRFIDException("@ Communication Error");
                            }
                            break;
                        case 2: // CAENRFIDTag.OperationState.TIME_STATE:
                            try
                            {
                                uint[] timestamp_sec = getDateAVP((short)AVPCommands.AVP_TIMESTAMP);

                                timestamp = DateTimeHelper.DateTimeHelperClass.FromUnixSec2DateTime((timestamp_sec[0]));

                                // Element 1 divided by 1000 gives whole milliseconds. For example,
                                // 999 adds nothing.
                                timestamp = timestamp.AddMilliseconds((timestamp_sec[1]/1000));

                                cmd =  3;

                            }
                            catch
                            {
                                throw new CAENRFIDException("@ Communication Error");
                            }
                            break;

                        case 4: // LENGTH_STATE:
                            try
                            {
                                // Read after the tag type, as in getIDsAVP. len is handed to
                                // getDataAVP, which does not cap tag IDs with it.
                                len = (short)getShortAVP((short)AVPCommands.AVP_TAGIDLENGTH);

                                cmd = 5;
                            }
                            catch
                            {
                                throw new CAENRFIDException("@ Communication Error");
                            }
                            break;

                        case 3: // CAENRFIDTag.OperationState.PROTOCOL_STATE:
                            try
                            {
                               
                                // An unmapped tag type leaves Protocol at its previous value, the
                                // same as in getIDsAVP.
                                protocol = (Proto)getShortAVP((short)AVPCommands.AVP_TAGTYPE);
                                switch (protocol)
                                {
                                    case Proto.PROTO_ISO180006B:
                                        Protocol = CAENRFIDProtocol.CAENRFID_ISO18000_6b;
                                        break;
                                    case Proto.PROTO_EPCC1G1:
                                        Protocol = CAENRFIDProtocol.CAENRFID_EPC_C1G1;
                                        break;
                                    case Proto.PROTO_ISO180006A:
                                        Protocol = CAENRFIDProtocol.CAENRFID_ISO18000_6a;
                                        break;
                                    case Proto.PROTO_EPCC1G2:
                                        Protocol = CAENRFIDProtocol.CAENRFID_EPC_C1G2;
                                        break;
                                    case Proto.PROTO_MULTI:
                                        Protocol = CAENRFIDProtocol.CAENRFID_MULTYPROTOCOL;
                                        break;
                                    case Proto.PROTO_EPC119:
                                        Protocol = CAENRFIDProtocol.CAENRFID_EPC119;
                                        break;
                                }

                                cmd = 4;
                            }
                            catch
                            {
                                throw new CAENRFIDException("@ Communication Error");
                            }
                            break;

                        case 5: // CAENRFIDTag.OperationState.TAG_STATE:
                            try
                            {
                                begin = IBuffer.position();

                                // The ID is held in string_buffer until the last enabled optional
                                // field is read. That state then builds the tag.
                                string_buffer = getDataAVP((short)AVPCommands.AVP_TAGID, len);

                                // The checks follow field order on the wire. The first enabled
                                // flag picks the next state; with none set, the tag is built right
                                // away.
                                if (rssi)
                                {
                                    cmd = 8;
                                }
                                else if (TID)
                                {
                                    cmd = 9;
                                }
                                else if (XPC)
                                {
                                    cmd = 11;
                                }
                                else if (PC)
                                {
                                    cmd = 12;
                                }
                                else
                                {

                                    // Without optional fields the tag gets rssi 0 and the record's
                                    // timestamp.
                                    tag = new CAENRFIDTag(string_buffer, Protocol, (short)string_buffer.Length, LSource, ant, 0, timestamp);
                                    tagArray.Add(tag);
                                    cmd = 0;
                                }

                            }
                            catch
                            {
                                throw new CAENRFIDException("@ Communication Error");
                            }
                            break;

                        // The status record is read, then the cursor jumps to capacity so the loop
                        // stops.
                        case 6: // CAENRFIDTag.OperationState.ERROR_STATE:
                            avp_status = getAVPStatus();

                            IBuffer.position(IBuffer.capacity());
                            break;



                        // compact

                        case 7:
                            try
                            {

                                // A compact record carries no protocol or read point. EPC C1G2 and
                                // "Ant0" are set on every pass of this state.
                                Protocol = CAENRFIDProtocol.CAENRFID_EPC_C1G2;
                                ant = "Ant0";
                                
                                // begin is saved so that a non-ID record, normally the closing
                                // status, can be re-read from its first byte in state 6.
                                begin = IBuffer.position();

                                // No length record precedes a compact ID, so the uncapped reader
                                // is used.
                                string_buffer = getDataAVPCompact((short)AVPCommands.AVP_TAGID);

                                
                                if (rssi)
                                {
                                    cmd = 8;
                                }
                                else if (TID)
                                {
                                    cmd = 9;
                                }
                                else if (XPC)
                                {
                                    cmd = 11;
                                }
                                else if (PC)
                                {
                                    cmd = 12;
                                }
                                else
                                {
                                    // With no optional fields the tag is built without rssi or
                                    // timestamp, and the loop stays in state 7 for the next
                                    // compact record.
                                    tag = new CAENRFIDTag(string_buffer, Protocol, (short)string_buffer.Length, LSource, ant);
                                    tagArray.Add(tag);
                                    cmd = 7;
                                }
                            }
                            catch
                            {
                                // This is how a compact reply ends: the record that is not a tag
                                // ID is rewound and read as the status.
                                IBuffer.position(begin);
                                cmd = 6;
                            }
                            break;

                        case 8:
                            try
                            {
                                // The RSSI is a two-byte AVP and is kept in temp_rssi until the
                                // tag is built.
                                temp_rssi = (short)getShortAVP((short)AVPCommands.AVP_RSSI);

                                if (TID)
                                {

                                    cmd = 9;
                                }
                                else if (XPC)
                                {
                                    cmd = 11;
                                }
                                else if (PC)
                                {
                                    cmd = 12;
                                }
                                else
                                {
                                    // In the compact path state 2 never runs, so timestamp still
                                    // holds the DateTime.Now captured when the method started.
                                    tag = new CAENRFIDTag(string_buffer, Protocol, (short)string_buffer.Length, LSource, ant, temp_rssi, timestamp);
                                    tagArray.Add(tag);
                                    if (compact)
                                    {
                                        cmd = 7;
                                    }
                                    else
                                    {
                                        cmd = 0;
                                    }
                                }
                            }
                            catch
                            {
                                throw new CAENRFIDException("@ Communication Error");
                            }
                            break;

                        case 9:
                            try
                            {
                                // The TID size arrives as its own AVP_LENGTH record ahead of the
                                // TID value.
                                TIDlen = (short)getShortAVP((short)AVPCommands.AVP_LENGTH);

                                // A TID length of zero means no TID field follows, so state 10 is
                                // skipped and the next optional field or tag creation follows
                                // directly, with an empty TID rather than an earlier record's.
                                if (TIDlen == 0)
                                {
                                    id = new byte[0];

                                    if (XPC)
                                    {
                                        cmd = 11;
                                    }
                                    else if (PC)
                                    {
                                        cmd = 12;
                                    }
                                    else
                                    {

                                        tag = new CAENRFIDTag(string_buffer, Protocol, (short)string_buffer.Length, LSource, ant, temp_rssi, timestamp);
                                        tagArray.Add(tag);
                                        if (compact)
                                        {
                                            cmd = 7;
                                        }
                                        else
                                        {
                                            cmd = 0;
                                        }
                                    }

                                    // This break leaves the switch, not the while loop. Parsing
                                    // continues in the state set just above.
                                    break;
                                }
                                else
                                    cmd = 10;

                            }
                            catch
                            {
                                throw new CAENRFIDException("@ Communication Error");
                            }
                            break;

                        case 10:
                            try
                            {


                                // The TID is read into id; a record whose TID length is zero
                                // empties it in state 9.
                                id = getDataAVP((short)AVPCommands.AVP_TAG_VALUE, TIDlen);

                                // The same flag order as in state 5 decides what comes after the
                                // TID.
                                if (XPC)
                                {
                                    cmd = 11;
                                }
                                else if (PC)
                                {
                                    cmd = 12;
                                }
                                else
                                {
                                    // This constructor adds the TID to the ID, rssi and timestamp.
                                    tag = new CAENRFIDTag(string_buffer,Protocol,(short)string_buffer.Length, LSource, ant, temp_rssi, id, timestamp);
                                    tagArray.Add(tag);

                                    if (compact)
                                    {
                                        cmd = 7;
                                    }
                                    else
                                    {
                                        cmd = 0;
                                    }
                                }

                            }
                            catch
                            {
                                throw new CAENRFIDException("@ Communication Error");
                            }
                            break;

                        case 11:
                            try
                            {


                                // The XPC value is capped at 4 bytes. A longer value makes
                                // getDataAVP throw, which surfaces here as "@ Communication
                                // Error".
                                XPCbuf = getDataAVP((short)AVPCommands.AVP_XPC, 4);
                                
                                if (PC)
                                {
                                    cmd = 12;
                                }
                                else
                                {

                                    tag = new CAENRFIDTag(string_buffer, Protocol, (short)string_buffer.Length, LSource, ant, temp_rssi, id, timestamp, XPCbuf);
                                    tagArray.Add(tag);

                                    if (compact)
                                    {
                                        cmd = 7;
                                    }
                                    else
                                    {
                                        cmd = 0;
                                    }
                                }

                            }
                            catch (CAENRFIDException)
                            {
                                // Only CAENRFIDException is caught. Other exception types, such as
                                // one from the tag constructor, pass through unchanged.
                                throw new CAENRFIDException("@ Communication Error");
                            }
                            break;
                        case 12:
                            try
                            {


                                // PC is the last optional field and is capped at 2 bytes. This
                                // state therefore always builds a tag.
                                PCbuf = getDataAVP((short)AVPCommands.AVP_PC, 2);
                                

                                // This constructor receives every collected field. id and XPCbuf
                                // hold whatever their states last stored, or their initial arrays
                                // if those fields are off.
                                tag = new CAENRFIDTag(string_buffer, Protocol, (short)string_buffer.Length, LSource, ant, temp_rssi, id, timestamp, XPCbuf, PCbuf);
                                tagArray.Add(tag);

                                if (compact)
                                {
                                    cmd = 7;
                                }
                                else
                                {
                                    cmd = 0;
                                }
                                

                            }
                            catch (CAENRFIDException)
                            {
                                throw new CAENRFIDException("@ Communication Error");
                            }
                            break;


                    }

                }

                // As in the other builders, running out of data before the status record leaves
                // the default message, and that message is thrown.
                if (avp_status.Equals("Status_OK"))
                {
                    return tagArray;
                }
                else
                {
                    throw new CAENRFIDException(avp_status);
                }

            }

            /// <summary>
            /// Parses a report buffer into CAENRFIDNotify entries, one per record. Each record is
            /// read in the order ID length, tag type, ID, event type, source name and timestamp. A
            /// record that does not start with an ID length rewinds and goes to state 6 for the
            /// closing status. Any failure later in a record throws "@ Communication Error".
            /// </summary>
            protected internal ArrayList getReportBufferAVP()
            {
                int begin = 0;
                int temp_rssi = 0;
                String avp_status = "@ Communication Error";
                String ant = "";
                DateTime timestamp = DateTime.Now;
                int cmd = 0;
                short len = 12;
                Proto protocol = Proto.PROTO_ISO180006B;
                byte[] string_buffer=null;
                CAENRFIDNotify notify;

                ArrayList NotifyArray = new ArrayList();

                while (IBuffer.position() < IBuffer.capacity())
                {
                    switch (cmd)
                    {
                        case 0:
                            try
                            {
                                // begin marks the record start so that a status record found here
                                // can be re-read from its first byte.
                                begin = IBuffer.position();
                                //lunghezza del messaggio
                                len = (short)getShortAVP((short)AVPCommands.AVP_TAGIDLENGTH);
                                cmd = 1;


                            }
                            catch
                            {
                                // Failing to read an ID length ends the report list. The record is
                                // rewound and passed to status reading.
                                IBuffer.position(begin);
                                cmd = 6;
                            }
                            break;
                        case 1:
                            try
                            {
                                // The wire code is kept as a raw Proto value and passed to the
                                // notify as a short. No mapping to the public protocol enum
                                // happens here.
                                protocol = (Proto)getShortAVP((short)AVPCommands.AVP_TAGTYPE);
                                switch (protocol)
                                {
                                    case Proto.PROTO_ISO180006B:
                                        break;
                                    case Proto.PROTO_EPCC1G1:
                                        break;
                                    case Proto.PROTO_ISO180006A:
                                        break;
                                    case Proto.PROTO_EPCC1G2:
                                        break;
                                    case Proto.PROTO_MULTI:
                                        break;
                                    case Proto.PROTO_EPC119:
                                        break;
                                }


                                cmd = 2;
                            }
                            catch
                            {
                                throw new CAENRFIDException("@ Communication Error");
                            }
                            break;

                        case 2:
                            try
                            {
                                begin = IBuffer.position();

                                // len is not enforced for tag IDs, so the ID keeps its declared
                                // length.
                                string_buffer = getDataAVP((short)AVPCommands.AVP_TAGID, len);

                                cmd = 3;
                            }
                            catch
                            {
                                throw new CAENRFIDException("@ Communication Error");
                            }
                            break;
                        case 3:
                            try
                            {
                                // The event type is read as a four-byte int into temp_rssi. That
                                // variable is the int argument passed to the notify constructor.
                                temp_rssi = getIntAVP((short)AVPCommands.AVP_EVENTTYPE);

                                cmd = 4;
                            }
                            catch
                            {
                                throw new CAENRFIDException("@ Communication Error");
                            }
                            break;

                        case 4:
                            try
                            {
                                // The source name is stored in ant and passed as the notify's
                                // second argument.
                                ant = getstringAVP((short)AVPCommands.AVP_SOURCE_NAME, MAX_CHAR_DESCRIPTION);

                                cmd = 5;
                            }
                            catch
                            {
                                throw new CAENRFIDException("@ Communication Error");
                            }
                            break;

                        case 5:
                            try
                            {
                                uint[] timestamp_sec = getDateAVP((short)AVPCommands.AVP_TIMESTAMP);

                                timestamp = DateTimeHelper.DateTimeHelperClass.FromUnixSec2DateTime(timestamp_sec[0]);

                                // Element 1 divided by 1000 adds whole milliseconds. For example,
                                // 1500000 adds 1500 ms.
                                timestamp = timestamp.AddMilliseconds(timestamp_sec[1]/1000);


                                if (string_buffer != null)
                                {
                                    // The notify is built only after the timestamp, the last field
                                    // of the record. The ID length comes from the array that was
                                    // actually read.
                                    notify = new CAENRFIDNotify(string_buffer, ant, (short)string_buffer.Length, (short)protocol, temp_rssi, timestamp);



                                    NotifyArray.Add(notify);
                                }

                                // Returning to state 0 expects the next record's ID length or the
                                // closing status.
                                cmd = 0;

                            }
                            catch
                            {
                                throw new CAENRFIDException("@ Communication Error");
                            }
                            break;

                        case 6:
                            // The status is read, then the cursor is moved to capacity to end the
                            // loop.
                            avp_status = getAVPStatus();

                            IBuffer.position(IBuffer.capacity());
                            break;
                    }
                }


                // The list is returned only for "Status_OK". Any other status text, or the default
                // when no status was read, is thrown as the message.
                if (avp_status.Equals("Status_OK"))
                {
                    return NotifyArray;
                }

                else
                {
                    throw new CAENRFIDException(avp_status);
                }

            }

            #endregion
        }

        #endregion

    }
}
