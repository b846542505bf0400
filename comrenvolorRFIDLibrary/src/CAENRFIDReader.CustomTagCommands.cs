/*
 * Builds tag-specific custom commands, sends each one to the reader and returns the reply. Every
 * wrapper packs its arguments into a byte payload, picks a one-byte sub-command and a requested
 * reply length, and calls one of two CustomCMD_EPC_C1G2 overloads. Those overloads assemble a
 * G2CUSTOMCMD packet in an IOBuffer over m_data_provider, send it, read the response and check its
 * header and command code before extracting data and status. Wrappers taking a secure password go
 * through the seven-argument form, which always sends source and tag and appends the password
 * last; the others use the six-argument form, where a null source or tag is left out. Multi-byte
 * fields are written high byte first, except in NXP_ChangeConfig, and every wrapper rethrows a
 * caught CAENRFIDException as a new one built from its text.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;

namespace com.renvolor.RFIDLibrary
{
    public partial class CAENRFIDReader : IDisposable
    {
#region Custom Commands
        /// <summary>
        /// Sends one custom command and returns the reply's tag-value bytes, or an empty array when
        /// the reply only reports an OK status. A null Source or Tag leaves out that attribute.
        /// Data and Length are sent only when Length is non-zero, so a caller with no payload
        /// passes 0 and may pass null Data. Length is sent as given rather than taken from Data, so
        /// callers keep it equal to Data's size. TRLength is both sent to the reader and used to
        /// read the reply.
        /// </summary>
        protected internal byte[] CustomCMD_EPC_C1G2(String Source, CAENRFIDTag Tag, byte SubCmd, short Length, byte[] Data, short TRLength)
        {
            bool rc;
            // len starts at the header size and each Add call returns the bytes it appended, so
            // the running sum is the whole packet length by the time it is set.
            short len = HEADER_SIZE;
            string status;

            short index;
            byte[] _data = new byte[0];
            byte[] _sub = new byte[1];
            _sub[0] = SubCmd;
            IOBuffer iobuffer = new IOBuffer(m_data_provider);

            // The header index is kept so that CheckHeader can match the response to this request.
            index = iobuffer.AddHeader();
            len += iobuffer.AddCommand((short)Commands.G2CUSTOMCMD_COMMAND);
            // Left out when null, which lets ISO180006C_BroadcastSync send a command that names no
            // source and no tag.
            if (Source != null)
                len += iobuffer.AddStringAVP((short)AVPCommands.AVP_SOURCE_NAME, Source);
            if (Tag != null)
            {
                len += iobuffer.AddShortAVP((short)AVPCommands.AVP_TAGIDLENGTH, Tag.GetLength());
                len += iobuffer.AddDataAVP((short)AVPCommands.AVP_TAGID, Tag.GetId());
            }
            // The sub-command byte is wrapped in a one-element array because it travels as a data
            // attribute.
            len += iobuffer.AddDataAVP((short)AVPCommands.AVP_SUBCMD, _sub);
            // With zero Length neither attribute is added and Data is never read, so null Data is
            // accepted here.
            if (Length != 0)
            {
                len += iobuffer.AddShortAVP((short)AVPCommands.AVP_LENGTH, Length);
                len += iobuffer.AddDataAVP((short)AVPCommands.AVP_TAG_VALUE, Data);
            }
            // The requested reply length is always added last and reuses AVP_LENGTH, so the two
            // length attributes are told apart only by their order: payload length first, reply
            // length second.
            len += iobuffer.AddShortAVP((short)AVPCommands.AVP_LENGTH, TRLength);

            // Set only after every attribute is added, since len is complete only at this point.
            iobuffer.SetPacketLength(len);

            // Sending, receiving, header match and command match all fail with the same generic
            // communication error, so the message does not say which step failed.
            rc = iobuffer.SendPacket();
            if (rc == false)
                throw new CAENRFIDException("@ Communication Error");

            rc = iobuffer.GetPacket();
            if (rc == false)
                throw new CAENRFIDException("@ Communication Error");

            rc = iobuffer.CheckHeader(index);
            if (rc == false)
                throw new CAENRFIDException("@ Communication Error");

            // Rejects a response whose command code is not the custom command just sent.
            rc = iobuffer.CheckCommand((short)Commands.G2CUSTOMCMD_COMMAND);
            if (rc == false)
                throw new CAENRFIDException("@ Communication Error");
            try
            {
                // Reads the tag-value attribute with TRLength, then the status attribute; either
                // read may throw.
                _data = iobuffer.getDataAVP((short)AVPCommands.AVP_TAG_VALUE, TRLength);
                status = iobuffer.getAVPStatus();
            }
            catch (CAENRFIDException e)
            {
                // An exception whose text contains Status_OK becomes success with an empty result;
                // any other exception is rethrown as a new one built from its text.
                if (e.ToString().IndexOf("Status_OK", StringComparison.Ordinal) >= 0)
                {
                    _data = new byte[0];
                    status = "Status_OK";
                }
                else
                    throw new CAENRFIDException(e.ToString());
            }
            // Any status other than Status_OK becomes the exception message, so callers see the
            // reader's status string.
            if (status.Equals("Status_OK"))
                return _data;

            throw new CAENRFIDException(status);
        }

        /// <summary>
        /// Same exchange as the six-argument overload, plus the password sent as an int attribute
        /// after the reply length. Source and Tag are always added here, so Tag must not be null
        /// because GetLength and GetId are called on it.
        /// </summary>
        protected internal byte[] CustomCMD_EPC_C1G2(String Source, CAENRFIDTag Tag, byte SubCmd, short Length, byte[] Data, short TRLength, int SecurePassword)
        {
            bool rc;
            short len = HEADER_SIZE;
            string status;
            short index;
            byte[] _data = new byte[0];
            byte[] _sub = new byte[1];
            IOBuffer iobuffer = new IOBuffer(m_data_provider);

            index = iobuffer.AddHeader();
            _sub[0] = SubCmd;

            len += iobuffer.AddCommand((short)Commands.G2CUSTOMCMD_COMMAND);
            len += iobuffer.AddStringAVP((short)AVPCommands.AVP_SOURCE_NAME, Source);
            len += iobuffer.AddShortAVP((short)AVPCommands.AVP_TAGIDLENGTH, Tag.GetLength());
            len += iobuffer.AddDataAVP((short)AVPCommands.AVP_TAGID, Tag.GetId());
            len += iobuffer.AddDataAVP((short)AVPCommands.AVP_SUBCMD, _sub);
            if (Length != 0)
            {
                len += iobuffer.AddShortAVP((short)AVPCommands.AVP_LENGTH, Length);
                len += iobuffer.AddDataAVP((short)AVPCommands.AVP_TAG_VALUE, Data);
            }
            len += iobuffer.AddShortAVP((short)AVPCommands.AVP_LENGTH, TRLength);
            // The password goes after the reply length, as the final attribute of the packet.
            len += iobuffer.AddIntAVP((short)AVPCommands.AVP_G2PWD, SecurePassword);

            iobuffer.SetPacketLength(len);

            rc = iobuffer.SendPacket();
            if (rc == false)
                throw new CAENRFIDException("@ Communication Error");

            rc = iobuffer.GetPacket();
            if (rc == false)
                throw new CAENRFIDException("@ Communication Error");

            // CheckHeader compares the response with the header index saved from AddHeader.
            rc = iobuffer.CheckHeader(index);
            if (rc == false)
                throw new CAENRFIDException("@ Communication Error");

            rc = iobuffer.CheckCommand((short)Commands.G2CUSTOMCMD_COMMAND);
            if (rc == false)
                throw new CAENRFIDException("@ Communication Error");
            // Reply handling matches the other overload: an exception mentioning Status_OK becomes
            // an empty result and anything else is rethrown from its text.
            try
            {
                _data = iobuffer.getDataAVP((short)AVPCommands.AVP_TAG_VALUE, TRLength);
                status = iobuffer.getAVPStatus();
            }
            catch (CAENRFIDException e)
            {
                if (e.ToString().IndexOf("Status_OK", StringComparison.Ordinal) >= 0)
                {
                    _data = new byte[0];
                    status = "Status_OK";
                }
                else
                    throw new CAENRFIDException(e.ToString());
            }

            if (status.Equals("Status_OK"))
                return _data;

            throw new CAENRFIDException(status);
        }

#region NXPi.Code
        /// <summary>
        /// Sends sub-command 0x0D with no payload and requests no reply bytes, so success is known
        /// only from the absence of an exception.
        /// </summary>
        protected internal void NXP_ReadProtect(String Source, CAENRFIDTag Tag)
        {
            byte[] _data = null;

            const byte SUB_CMD = 0x0D;

            short _length = 0;
            short _trlength = 0;
            try
            {
                CustomCMD_EPC_C1G2(Source, Tag, SUB_CMD, _length, _data, _trlength);
            }
            catch (CAENRFIDException e1)
            {
                // Rethrows as a new CAENRFIDException whose message is the caught exception's
                // ToString text; every wrapper below follows the same pattern.
                throw new CAENRFIDException(e1.ToString());
            }

        }


        /// <summary>
        /// Password form of the previous method: same sub-command and empty payload, sent through
        /// the seven-argument overload.
        /// </summary>
        protected internal void NXP_ReadProtect(String Source, CAENRFIDTag Tag, Int32 SecurePassword)
        {
            byte[] _data = null;

            const byte SUB_CMD = 0x0D;

            short _length = 0;
            short _trlength = 0;
            try
            {
                CustomCMD_EPC_C1G2(Source, Tag, SUB_CMD, _length, _data, _trlength, SecurePassword);
            }
            catch (CAENRFIDException e1)
            {
                throw new CAENRFIDException(e1.ToString());
            }
        }

        /// <summary>
        /// Only a password form exists. The payload is four zero bytes, and Length 4 is what makes
        /// CustomCMD_EPC_C1G2 send them, since a zero Length would drop the payload.
        /// </summary>
        protected internal void NXP_ResetReadProtect(String Source, CAENRFIDTag Tag, Int32 SecurePassword)
        {
            byte[] _data = new byte[4];

            const byte SUB_CMD = 0x0E;

            short _length = 4;
            short _trlength = 0;
            try
            {
                CustomCMD_EPC_C1G2(Source, Tag, SUB_CMD, _length, _data, _trlength, SecurePassword);
            }
            catch (CAENRFIDException e1)
            {
                throw new CAENRFIDException(e1.ToString());
            }
        }


        /// <summary>
        /// The payload is a zero byte followed by 1 when EAS is true and 0 otherwise, so EAS true
        /// gives {0x00, 0x01}.
        /// </summary>
        protected internal void NXP_ChangeEAS(String Source, CAENRFIDTag Tag, bool EAS, Int32 SecurePassword)
        {
            byte[] _data = new byte[2];

            const byte SUB_CMD = 0x0F;

            short _length = 2;
            short _trlength = 0;
            if (EAS)
                _data[1] = 1;
            else
                _data[1] = 0;

            _data[0] = 0;

            try
            {
                CustomCMD_EPC_C1G2(Source, Tag, SUB_CMD, _length, _data, _trlength, SecurePassword);
            }
            catch (CAENRFIDException e1)
            {
                throw new CAENRFIDException(e1.ToString());
            }
        }

        /// <summary>
        /// Sends no payload, asks for 8 reply bytes and returns the reply unchanged, or an empty
        /// array if CustomCMD_EPC_C1G2 took its Status_OK path.
        /// </summary>
        protected internal byte[] NXP_EAS_Alarm(String Source, CAENRFIDTag Tag)
        {
            byte[] _trdata;

            const byte SUB_CMD = 0x10;

            byte[] data = null;
            short _length = 0;
            short _trlength = 8;
            try
            {
                _trdata = CustomCMD_EPC_C1G2(Source, Tag, SUB_CMD, _length, data, _trlength);
                return _trdata;
            }
            catch (CAENRFIDException e1)
            {
                throw new CAENRFIDException(e1.ToString());
            }
        }

        /// <summary>
        /// Requests 34 reply bytes but discards whatever comes back, so the caller only learns
        /// whether the command succeeded.
        /// </summary>
        protected internal void NXP_Calibrate(String Source, CAENRFIDTag Tag)
        {
            byte[] _data = null;

            const byte SUB_CMD = 0x11;

            short _length = 0;
            short _trlength = 34; ;
            try
            {
                CustomCMD_EPC_C1G2(Source, Tag, SUB_CMD, _length, _data, _trlength);
            }
            catch (CAENRFIDException e1)
            {
                throw new CAENRFIDException(e1.ToString());
            }
        }


        /// <summary>
        /// Password form of the previous method, with the same 34-byte reply request and the reply
        /// discarded.
        /// </summary>
        protected internal void NXP_Calibrate(String Source, CAENRFIDTag Tag, Int32 SecurePassword)
        {
            byte[] _data = null;

            const byte SUB_CMD = 0x11;

            short _length = 0;
            short _trlength = 34;
            try
            {
                CustomCMD_EPC_C1G2(Source, Tag, SUB_CMD, _length, _data, _trlength, SecurePassword);
            }
            catch (CAENRFIDException e1)
            {
                throw new CAENRFIDException(e1.ToString());
            }
        }

        /// <summary>
        /// Sends ConfigWord as two bytes low byte first, the reverse of the order used elsewhere in
        /// this class: 0x1234 becomes {0x34, 0x12}.
        /// </summary>
        protected internal void NXP_ChangeConfig(String Source, CAENRFIDTag Tag, UInt16 ConfigWord)
        {
            byte[] _data = new byte[2];

            const byte SUB_CMD = 0x12;

            short _length = 2;
            short _trlength = 0;
            _data[1] = (byte)(ConfigWord >> 8); //MSB
            _data[0] = (byte)(ConfigWord); //LSB
            try
            {
                CustomCMD_EPC_C1G2(Source, Tag, SUB_CMD, _length, _data, _trlength); ;
            }
            catch (CAENRFIDException e1)
            {
                throw new CAENRFIDException(e1.ToString());
            }
        }
        /// <summary>
        /// Password form with the same low-byte-first layout, so 0x1234 is still sent as {0x34,
        /// 0x12}.
        /// </summary>
        protected internal void NXP_ChangeConfig(String Source, CAENRFIDTag Tag, UInt16 ConfigWord, Int32 SecurePassword)
        {
            byte[] _data = new byte[2];

            const byte SUB_CMD = 0x12;

            short _length = 2;
            short _trlength = 0;
            _data[1] = (byte)(ConfigWord >> 8); //MSB
            _data[0] = (byte)(ConfigWord); //LSB
            try
            {
                CustomCMD_EPC_C1G2(Source, Tag, SUB_CMD, _length, _data, _trlength, SecurePassword);
            }
            catch (CAENRFIDException e1)
            {
                throw new CAENRFIDException(e1.ToString());
            }
        }
#endregion

#region Hitachi.Code
        /// <summary>
        /// Packs Payload high byte first: 0x1234 gives {0x12, 0x34}. Masking after promotion to int
        /// keeps a negative Int16 correct, e.g. -2 (0xFFFE) gives {0xFF, 0xFE}.
        /// </summary>
        protected internal void Hitachi_ReadLock(String Source, CAENRFIDTag Tag, Int16 Payload)
        {
            byte[] _data = new byte[2];

            const byte SUB_CMD = 0x00;

            short _length = 2;
            short _trlength = 0;

            _data[0] = (byte)((Payload & 0xFF00) >> 8);
            _data[1] = (byte)(Payload & 0x00FF);
            try
            {
                CustomCMD_EPC_C1G2(Source, Tag, SUB_CMD, _length, _data, _trlength);
            }
            catch (CAENRFIDException e1)
            {
                throw new CAENRFIDException(e1.ToString());
            }
        }

        /// <summary>
        /// Password form of Hitachi_ReadLock with the same two-byte, high-first payload.
        /// </summary>
        protected internal void Hitachi_ReadLock(String Source, CAENRFIDTag Tag, Int16 Payload, Int32 SecurePassword)
        {
            byte[] _data = new byte[2];

            const byte SUB_CMD = 0x00;

            short _length = 2;
            short _trlength = 0;

            _data[0] = (byte)((Payload & 0xFF00) >> 8);
            _data[1] = (byte)(Payload & 0x00FF);
            try
            {
                CustomCMD_EPC_C1G2(Source, Tag, SUB_CMD, _length, _data, _trlength, SecurePassword);
            }
            catch (CAENRFIDException e1)
            {
                throw new CAENRFIDException(e1.ToString());
            }
        }

        /// <summary>
        /// The payload is membank, address high then low, a count byte, then nbyte bytes from
        /// twrite, so Length is 4 + nbyte. Membank 3, address 0x0010 and twrite {0xAA, 0xBB} give
        /// {0x03, 0x00, 0x10, 0x02, 0xAA, 0xBB}. twrite must hold at least nbyte bytes, or the loop
        /// throws IndexOutOfRangeException, which the CAENRFIDException handler does not catch.
        /// </summary>
        protected internal void Hitachi_WriteMultipleWords(String Source, CAENRFIDTag Tag, Int16 membank, Int16 address, Int16 nbyte, byte[] twrite)
        {
            const byte SUB_CMD = 0x01;

            byte[] _data;
            short _length = (short)(4 + nbyte);
            short _trlength = 0;
            _data = new byte[_length];
            _data[0] = (byte)membank;
            _data[1] = (byte)((address & 0xFF00) >> 8);
            _data[2] = (byte)(address & 0x00FF);
            // Only the low 8 bits of nbyte fit in the count byte, while Length still uses the full
            // value.
            _data[3] = (byte)nbyte;
            for (int i = 0; i < nbyte; i++)
                _data[4 + i] = twrite[i];

            try
            {
                CustomCMD_EPC_C1G2(Source, Tag, SUB_CMD, _length, _data, _trlength);
            }
            catch (CAENRFIDException e1)
            {
                throw new CAENRFIDException(e1.ToString());
            }
        }

        /// <summary>
        /// Password form with the same 4 + nbyte layout and the same need for twrite to hold nbyte
        /// bytes.
        /// </summary>
        protected internal void Hitachi_WriteMultipleWords(String Source, CAENRFIDTag Tag, Int16 membank, Int16 address, Int16 nbyte, byte[] twrite, Int32 SecurePassword)
        {
            const byte SUB_CMD = 0x01;

            byte[] _data;
            short _length = (short)(4 + nbyte);
            short _trlength = 0;
            _data = new byte[_length];
            _data[0] = (byte)membank;
            _data[1] = (byte)((address & 0xFF00) >> 8);
            _data[2] = (byte)(address & 0x00FF);
            _data[3] = (byte)nbyte;
            for (int i = 0; i < nbyte; i++)
                _data[4 + i] = twrite[i];
            try
            {
                CustomCMD_EPC_C1G2(Source, Tag, SUB_CMD, _length, _data, _trlength, SecurePassword);
            }
            catch (CAENRFIDException e1)
            {
                throw new CAENRFIDException(e1.ToString());
            }
        }

        /// <summary>
        /// The six-byte payload is BlockNum, UserPassword as four bytes high first, then PayLoad;
        /// UserPassword 0x11223344 fills bytes 1 to 4 with {0x11, 0x22, 0x33, 0x44}.
        /// </summary>
        protected internal void Hitachi_BlockLock(String Source, CAENRFIDTag Tag, byte BlockNum, Int32 UserPassword, byte PayLoad)
        {
            const byte SUB_CMD = 0x02;

            byte[] _data;
            short _length = 6;
            short _trlength = 0;
            _data = new byte[_length];
            _data[0] = BlockNum;
            // The mask is a uint literal, so both operands widen to long; a negative password
            // still yields its top byte, e.g. -1 gives 0xFF.
            _data[1] = (byte)((UserPassword & 0xFF000000) >> 24);
            _data[2] = (byte)((UserPassword & 0x00FF0000) >> 16);
            _data[3] = (byte)((UserPassword & 0x0000FF00) >> 8);
            _data[4] = (byte)((UserPassword & 0x000000FF) >> 0);
            _data[5] = PayLoad;

            try
            {
                CustomCMD_EPC_C1G2(Source, Tag, SUB_CMD, _length, _data, _trlength);
            }
            catch (CAENRFIDException e1)
            {
                throw new CAENRFIDException(e1.ToString());
            }
        }

        /// <summary>
        /// Password form of Hitachi_BlockLock with the same six-byte layout.
        /// </summary>
        protected internal void Hitachi_BlockLock(String Source, CAENRFIDTag Tag, byte BlockNum, Int32 UserPassword, byte PayLoad, Int32 SecurePassword)
        {
            const byte SUB_CMD = 0x02;

            byte[] _data;
            short _length = 6;
            short _trlength = 0;
            _data = new byte[_length];
            _data[0] = BlockNum;
            _data[1] = (byte)((UserPassword & 0xFF000000) >> 24);
            _data[2] = (byte)((UserPassword & 0x00FF0000) >> 16);
            _data[3] = (byte)((UserPassword & 0x0000FF00) >> 8);
            _data[4] = (byte)((UserPassword & 0x000000FF) >> 0);
            _data[5] = PayLoad;
            try
            {
                CustomCMD_EPC_C1G2(Source, Tag, SUB_CMD, _length, _data, _trlength, SecurePassword);
            }
            catch (CAENRFIDException e1)
            {
                throw new CAENRFIDException(e1.ToString());
            }
        }

        /// <summary>
        /// Same six-byte layout as Hitachi_BlockLock; only the sub-command differs, 0x03 instead of
        /// 0x02.
        /// </summary>
        protected internal void Hitachi_BlockReadLock(String Source, CAENRFIDTag Tag, byte BlockNum, Int32 UserPassword, byte PayLoad)
        {
            const byte SUB_CMD = 0x03;

            byte[] _data;
            short _length = 6;
            short _trlength = 0;
            _data = new byte[_length];
            _data[0] = BlockNum;
            _data[1] = (byte)((UserPassword & 0xFF000000) >> 24);
            _data[2] = (byte)((UserPassword & 0x00FF0000) >> 16);
            _data[3] = (byte)((UserPassword & 0x0000FF00) >> 8);
            _data[4] = (byte)((UserPassword & 0x000000FF) >> 0);
            _data[5] = PayLoad;

            try
            {
                CustomCMD_EPC_C1G2(Source, Tag, SUB_CMD, _length, _data, _trlength);
            }
            catch (CAENRFIDException e1)
            {
                throw new CAENRFIDException(e1.ToString());
            }
        }

        /// <summary>
        /// Password form of Hitachi_BlockReadLock with the same six-byte layout.
        /// </summary>
        protected internal void Hitachi_BlockReadLock(String Source, CAENRFIDTag Tag, byte BlockNum, Int32 UserPassword, byte PayLoad, Int32 SecurePassword)
        {
            const byte SUB_CMD = 0x03;

            byte[] _data;
            short _length = 6;
            short _trlength = 0;
            _data = new byte[_length];
            _data[0] = BlockNum;
            _data[1] = (byte)((UserPassword & 0xFF000000) >> 24);
            _data[2] = (byte)((UserPassword & 0x00FF0000) >> 16);
            _data[3] = (byte)((UserPassword & 0x0000FF00) >> 8);
            _data[4] = (byte)((UserPassword & 0x000000FF) >> 0);
            _data[5] = PayLoad;
            try
            {
                CustomCMD_EPC_C1G2(Source, Tag, SUB_CMD, _length, _data, _trlength, SecurePassword);
            }
            catch (CAENRFIDException e1)
            {
                throw new CAENRFIDException(e1.ToString());
            }
        }

        /// <summary>
        /// Sends two zero bytes as payload, asks for 16 reply bytes and returns the reply
        /// unchanged.
        /// </summary>
        protected internal byte[] Hitachi_GetSystemInformation(String Source, CAENRFIDTag Tag)
        {
            byte[] _trdata;
            const byte SUB_CMD = 0x04;

            short _length = 2;
            byte[] _data = new byte[_length];
            short _trlength = 16;
            try
            {
                _trdata = CustomCMD_EPC_C1G2(Source, Tag, SUB_CMD, _length, _data, _trlength);
                return _trdata;
            }
            catch (CAENRFIDException e1)
            {
                throw new CAENRFIDException(e1.ToString());
            }
        }

        /// <summary>
        /// Password form of the previous method: two zero payload bytes, 16 reply bytes requested
        /// and returned.
        /// </summary>
        protected internal byte[] Hitachi_GetSystemInformation(String Source, CAENRFIDTag Tag, Int32 SecurePassword)
        {
            byte[] _trdata;
            const byte SUB_CMD = 0x04;

            byte[] _data = new byte[2];
            short _length = 2;
            short _trlength = 16;
            try
            {
                _trdata = CustomCMD_EPC_C1G2(Source, Tag, SUB_CMD, _length, _data, _trlength, SecurePassword);
                return _trdata;
            }
            catch (CAENRFIDException e1)
            {
                throw new CAENRFIDException(e1.ToString());
            }
        }

        /// <summary>
        /// The payload is Level followed by 1 when LevelLock is true and 0 otherwise.
        /// </summary>
        protected internal void Hitachi_SetAttenuate(String Source, CAENRFIDTag Tag, byte Level, bool LevelLock)
        {
            const byte SUB_CMD = 0x05;

            byte[] _data;
            short _length = 2;
            short _trlength = 0;
            _data = new byte[_length];
            _data[0] = Level;
            if (LevelLock)
                _data[1] = 1;
            else
                _data[1] = 0;
            try
            {
                CustomCMD_EPC_C1G2(Source, Tag, SUB_CMD, _length, _data, _trlength);
            }
            catch (CAENRFIDException e1)
            {
                throw new CAENRFIDException(e1.ToString());
            }
        }

        /// <summary>
        /// Password form with the same Level and lock-flag payload.
        /// </summary>
        protected internal void Hitachi_SetAttenuate(String Source, CAENRFIDTag Tag, byte Level, bool LevelLock, Int32 SecurePassword)
        {
            const byte SUB_CMD = 0x05;

            byte[] _data;
            short _length = 2;
            short _trlength = 0;
            _data = new byte[_length];
            _data[0] = Level;
            if (LevelLock)
                _data[1] = 1;
            else
                _data[1] = 0;
            try
            {
                CustomCMD_EPC_C1G2(Source, Tag, SUB_CMD, _length, _data, _trlength, SecurePassword);
            }
            catch (CAENRFIDException e1)
            {
                throw new CAENRFIDException(e1.ToString());
            }
        }
#endregion

#region Fujitsu.Code
        /// <summary>
        /// The payload is a zero byte followed by option; no reply bytes are requested.
        /// </summary>
        protected internal void Fujitsu_Refresh(String Source, CAENRFIDTag Tag, byte option)
        {
            const byte SUB_CMD = 0x06;

            byte[] _data;
            short _length = 2;
            short _trlength = 0;
            _data = new byte[_length];
            _data[0] = 0;
            _data[1] = option;

            try
            {
                CustomCMD_EPC_C1G2(Source, Tag, SUB_CMD, _length, _data, _trlength);
            }
            catch (CAENRFIDException e1)
            {
                throw new CAENRFIDException(e1.ToString());
            }
        }

        /// <summary>
        /// Password form of Fujitsu_Refresh with the same two-byte payload.
        /// </summary>
        protected internal void Fujitsu_Refresh(String Source, CAENRFIDTag Tag, byte option, Int32 SecurePassword)
        {
            const byte SUB_CMD = 0x06;

            byte[] _data;
            short _length = 2;
            short _trlength = 0;
            _data = new byte[_length];
            _data[0] = 0;
            _data[1] = option;

            try
            {
                CustomCMD_EPC_C1G2(Source, Tag, SUB_CMD, _length, _data, _trlength, SecurePassword);
            }
            catch (CAENRFIDException e1)
            {
                throw new CAENRFIDException(e1.ToString());
            }
        }

        /// <summary>
        /// The eight-byte payload is WordPtr high then low, a zero byte, Payload, then UserPassword
        /// high byte first.
        /// </summary>
        protected internal void Fujitsu_ChgWordLock(String Source, CAENRFIDTag Tag, byte MemBank, Int16 WordPtr, byte Payload, Int32 UserPassword)
        {
            const byte SUB_CMD = 0x07;

            byte[] _data;
            short _length = 8;
            short _trlength = 0;
            _data = new byte[_length];
            _data[0] = (byte)((WordPtr & 0xFF00) >> 8);
            _data[1] = (byte)(WordPtr & 0x00FF);
            _data[2] = 0;
            _data[3] = Payload;
            _data[4] = (byte)((UserPassword & 0xFF000000) >> 24);
            _data[5] = (byte)((UserPassword & 0x00FF0000) >> 16);
            _data[6] = (byte)((UserPassword & 0x0000FF00) >> 8);
            _data[7] = (byte)(UserPassword & 0x000000FF);

            try
            {
                CustomCMD_EPC_C1G2(Source, Tag, SUB_CMD, _length, _data, _trlength);
            }
            catch (CAENRFIDException e1)
            {
                throw new CAENRFIDException(e1.ToString());
            }
        }

        /// <summary>
        /// Password form with the same eight-byte layout.
        /// </summary>
        protected internal void Fujitsu_ChgWordLock(String Source, CAENRFIDTag Tag, byte MemBank, Int16 WordPtr, byte Payload, Int32 UserPassword, Int32 SecurePassword)
        {
            const byte SUB_CMD = 0x07;

            byte[] _data;
            short _length = 8;
            short _trlength = 0;
            _data = new byte[_length];
            _data[0] = (byte)((WordPtr & 0xFF00) >> 8);
            _data[1] = (byte)(WordPtr & 0x00FF);
            _data[2] = 0;
            _data[3] = Payload;
            _data[4] = (byte)((UserPassword & 0xFF000000) >> 24);
            _data[5] = (byte)((UserPassword & 0x00FF0000) >> 16);
            _data[6] = (byte)((UserPassword & 0x0000FF00) >> 8);
            _data[7] = (byte)(UserPassword & 0x000000FF);

            try
            {
                CustomCMD_EPC_C1G2(Source, Tag, SUB_CMD, _length, _data, _trlength, SecurePassword);
            }
            catch (CAENRFIDException e1)
            {
                throw new CAENRFIDException(e1.ToString());
            }
        }

        /// <summary>
        /// The ten-byte payload is a zero byte, BlockGroupPtr, Payload as four bytes high first,
        /// then UserPassword the same way: Payload 0x01020304 fills bytes 2 to 5 with {0x01, 0x02,
        /// 0x03, 0x04}.
        /// </summary>
        protected internal void Fujitsu_ChgBlockLock(String Source, CAENRFIDTag Tag, byte BlockGroupPtr, Int32 Payload, Int32 UserPassword, Int32 SecurePassword)
        {
            const byte SUB_CMD = 0x08;

            byte[] _data;
            short _length = 10;
            short _trlength = 0;
            _data = new byte[_length];
            _data[0] = 0;
            _data[1] = BlockGroupPtr;
            _data[2] = (byte)((Payload & 0xFF000000) >> 24);
            _data[3] = (byte)((Payload & 0x00FF0000) >> 16);
            _data[4] = (byte)((Payload & 0x0000FF00) >> 8);
            _data[5] = (byte)(Payload & 0x000000FF);
            _data[6] = (byte)((UserPassword & 0xFF000000) >> 24);
            _data[7] = (byte)((UserPassword & 0x00FF0000) >> 16);
            _data[8] = (byte)((UserPassword & 0x0000FF00) >> 8);
            _data[9] = (byte)(UserPassword & 0x000000FF);

            try
            {
                CustomCMD_EPC_C1G2(Source, Tag, SUB_CMD, _length, _data, _trlength, SecurePassword);
            }
            catch (CAENRFIDException e1)
            {
                throw new CAENRFIDException(e1.ToString());
            }
        }

        /// <summary>
        /// Non-password form with the same ten-byte layout, sent through the six-argument overload.
        /// </summary>
        protected internal void Fujitsu_ChgBlockLock(String Source, CAENRFIDTag Tag, byte BlockGroupPtr, Int32 Payload, Int32 UserPassword)
        {
            const byte SUB_CMD = 0x08;

            byte[] _data;
            short _length = 10;
            short _trlength = 0;
            _data = new byte[_length];
            _data[0] = 0;
            _data[1] = BlockGroupPtr;
            _data[2] = (byte)((Payload & 0xFF000000) >> 24);
            _data[3] = (byte)((Payload & 0x00FF0000) >> 16);
            _data[4] = (byte)((Payload & 0x0000FF00) >> 8);
            _data[5] = (byte)(Payload & 0x000000FF);
            _data[6] = (byte)((UserPassword & 0xFF000000) >> 24);
            _data[7] = (byte)((UserPassword & 0x00FF0000) >> 16);
            _data[8] = (byte)((UserPassword & 0x0000FF00) >> 8);
            _data[9] = (byte)(UserPassword & 0x000000FF);

            try
            {
                CustomCMD_EPC_C1G2(Source, Tag, SUB_CMD, _length, _data, _trlength);
            }
            catch (CAENRFIDException e1)
            {
                throw new CAENRFIDException(e1.ToString());
            }
        }

        /// <summary>
        /// Sends {0x00, BlockGroupPtr}, asks for 2 reply bytes and returns the reply unchanged.
        /// </summary>
        protected internal byte[] Fujitsu_ReadBlockLock(String Source, CAENRFIDTag Tag, byte BlockGroupPtr)
        {
            byte[] _trdata;

            const byte SUB_CMD = 0x09;

            byte[] _data;
            short _length = 2;
            short _trlength = 2;
            _data = new byte[_length];
            _data[0] = 0;
            _data[1] = BlockGroupPtr;

            try
            {
                _trdata = CustomCMD_EPC_C1G2(Source, Tag, SUB_CMD, _length, _data, _trlength);
                return _trdata;
            }
            catch (CAENRFIDException e1)
            {
                throw new CAENRFIDException(e1.ToString());
            }
        }

        /// <summary>
        /// Password form of Fujitsu_ReadBlockLock with the same payload and reply length.
        /// </summary>
        protected internal byte[] Fujitsu_ReadBlockLock(String Source, CAENRFIDTag Tag, byte BlockGroupPtr, Int32 SecurePassword)
        {
            byte[] _trdata;

            const byte SUB_CMD = 0x09;

            byte[] _data;
            short _length = 2;
            short _trlength = 2;
            _data = new byte[_length];
            _data[0] = 0;
            _data[1] = BlockGroupPtr;

            try
            {
                _trdata = CustomCMD_EPC_C1G2(Source, Tag, SUB_CMD, _length, _data, _trlength, SecurePassword);
                return _trdata;
            }
            catch (CAENRFIDException e1)
            {
                throw new CAENRFIDException(e1.ToString());
            }
        }

        /// <summary>
        /// Same ten-byte layout as Fujitsu_ChgBlockLock, with NewPassword in bytes 2 to 5 and
        /// CurrentPassword in bytes 6 to 9.
        /// </summary>
        protected internal void Fujitsu_ChgBlockGroupPassword(String Source, CAENRFIDTag Tag, byte BlockGroupPtr, Int32 NewPassword, Int32 CurrentPassword)
        {
            const byte SUB_CMD = 0x0A;

            byte[] _data;
            short _length = 10;
            short _trlength = 0;
            _data = new byte[_length];
            _data[0] = 0;
            _data[1] = BlockGroupPtr;
            _data[2] = (byte)((NewPassword & 0xFF000000) >> 24);
            _data[3] = (byte)((NewPassword & 0x00FF0000) >> 16);
            _data[4] = (byte)((NewPassword & 0x0000FF00) >> 8);
            _data[5] = (byte)(NewPassword & 0x000000FF);
            _data[6] = (byte)((CurrentPassword & 0xFF000000) >> 24);
            _data[7] = (byte)((CurrentPassword & 0x00FF0000) >> 16);
            _data[8] = (byte)((CurrentPassword & 0x0000FF00) >> 8);
            _data[9] = (byte)(CurrentPassword & 0x000000FF);

            try
            {
                CustomCMD_EPC_C1G2(Source, Tag, SUB_CMD, _length, _data, _trlength);
            }
            catch (CAENRFIDException e1)
            {
                throw new CAENRFIDException(e1.ToString());
            }
        }

        /// <summary>
        /// Password form with the same ten-byte layout; the secure password travels as its own
        /// attribute, separate from the two payload passwords.
        /// </summary>
        protected internal void Fujitsu_ChgBlockGroupPassword(String Source, CAENRFIDTag Tag, byte BlockGroupPtr, Int32 NewPassword, Int32 CurrentPassword, Int32 SecurePassword)
        {
            const byte SUB_CMD = 0x0A;

            byte[] _data;
            short _length = 10;
            short _trlength = 0;
            _data = new byte[_length];
            _data[0] = 0;
            _data[1] = BlockGroupPtr;
            _data[2] = (byte)((NewPassword & 0xFF000000) >> 24);
            _data[3] = (byte)((NewPassword & 0x00FF0000) >> 16);
            _data[4] = (byte)((NewPassword & 0x0000FF00) >> 8);
            _data[5] = (byte)(NewPassword & 0x000000FF);
            _data[6] = (byte)((CurrentPassword & 0xFF000000) >> 24);
            _data[7] = (byte)((CurrentPassword & 0x00FF0000) >> 16);
            _data[8] = (byte)((CurrentPassword & 0x0000FF00) >> 8);
            _data[9] = (byte)(CurrentPassword & 0x000000FF);

            try
            {
                CustomCMD_EPC_C1G2(Source, Tag, SUB_CMD, _length, _data, _trlength, SecurePassword);
            }
            catch (CAENRFIDException e1)
            {
                throw new CAENRFIDException(e1.ToString());
            }
        }

        /// <summary>
        /// The payload is MemBank, address high then low, nbyte, then the first nbyte bytes of
        /// data, so Length is 4 + nbyte and at most 259. If data is shorter than nbyte, Array.Copy
        /// throws ArgumentException, which passes through the CAENRFIDException handler unchanged.
        /// </summary>
        protected internal byte Fujitsu_BurstWrite(String Source, CAENRFIDTag Tag, byte MemBank, Int16 address, byte nbyte, byte[] data)
        {
            byte[] _trdata;
            const byte SUB_CMD = 0x0B;

            byte[] _data;
            short _length = (short)(4 + nbyte);
            short _trlength = 1; //WRITE STATUS
            _data = new byte[_length];
            _data[0] = MemBank;
            _data[1] = (byte)((address & 0xFF00) >> 8);
            _data[2] = (byte)(address & 0x00FF);
            _data[3] = nbyte;
            Array.Copy(data,0, _data, 4, nbyte);
            try
            {
                _trdata = CustomCMD_EPC_C1G2(Source, Tag, SUB_CMD, _length, _data, _trlength);
                // Only the first reply byte is returned, matching the one byte requested.
                return _trdata[0];
            }
            catch (CAENRFIDException e1)
            {
                throw new CAENRFIDException(e1.ToString());
            }
        }

        /// <summary>
        /// Password form of Fujitsu_BurstWrite with the same 4 + nbyte layout and one-byte result.
        /// </summary>
        protected internal byte Fujitsu_BurstWrite(String Source, CAENRFIDTag Tag, byte MemBank, Int16 address, byte nbyte, byte[] data, Int32 SecurePassword)
        {
            byte[] _trdata;
            const byte SUB_CMD = 0x0B;

            byte[] _data;
            short _length = (short)(4 + nbyte);
            short _trlength = 1; //WRITE STATUS
            _data = new byte[_length];
            _data[0] = MemBank;
            _data[1] = (byte)((address & 0xFF00) >> 8);
            _data[2] = (byte)(address & 0x00FF);
            _data[3] = nbyte;
            Array.Copy(data, 0, _data, 4, nbyte);
            try
            {
                _trdata = CustomCMD_EPC_C1G2(Source, Tag, SUB_CMD, _length, _data, _trlength, SecurePassword);
                return _trdata[0];
            }
            catch (CAENRFIDException e1)
            {
                throw new CAENRFIDException(e1.ToString());
            }
        }

        /// <summary>
        /// The four-byte payload carries no data: MemBank, address high then low, nbyte.
        /// </summary>
        protected internal byte Fujitsu_BurstErase(String Source, CAENRFIDTag Tag, byte MemBank, Int16 address, byte nbyte)
        {
            byte[] _trdata;
            const byte SUB_CMD = 0x0C;

            byte[] _data;
            short _length = 4;
            short _trlength = 2; //ERASE STATUS
            _data = new byte[_length];
            _data[0] = MemBank;
            _data[1] = (byte)((address & 0xFF00) >> 8);
            _data[2] = (byte)(address & 0x00FF);
            _data[3] = nbyte;
            try
            {
                _trdata = CustomCMD_EPC_C1G2(Source, Tag, SUB_CMD, _length, _data, _trlength);
                // Two reply bytes are requested, but only the first is returned.
                return _trdata[0];
            }
            catch (CAENRFIDException e1)
            {
                throw new CAENRFIDException(e1.ToString());
            }
        }

        /// <summary>
        /// Password form of Fujitsu_BurstErase; it also requests two bytes and returns only the
        /// first.
        /// </summary>
        protected internal byte Fujitsu_BurstErase(String Source, CAENRFIDTag Tag, byte MemBank, Int16 address, byte nbyte, Int32 SecurePassword)
        {
            byte[] _trdata;
            const byte SUB_CMD = 0x0C;

            byte[] _data;
            short _length = 4;
            short _trlength = 2; //ERASE STATUS
            _data = new byte[_length];
            _data[0] = MemBank;
            _data[1] = (byte)((address & 0xFF00) >> 8);
            _data[2] = (byte)(address & 0x00FF);
            _data[3] = nbyte;
            try
            {
                _trdata = CustomCMD_EPC_C1G2(Source, Tag, SUB_CMD, _length, _data, _trlength, SecurePassword);
                return _trdata[0];
            }
            catch (CAENRFIDException e1)
            {
                throw new CAENRFIDException(e1.ToString());
            }
        }

#endregion

#region EM4325.Code

        /// <summary>
        /// Requests 13 reply bytes: the first holds the UID length and the UID follows, so 13
        /// leaves room for one length byte plus up to 12 UID bytes.
        /// </summary>
        protected internal byte[] EM4325_GetUID(String Source, CAENRFIDTag Tag)
        {
            byte[] _trdata1;
            byte[] _trdata2 = null;

            const byte SUB_CMD = 0x13;

            byte[] data = null;
            short _length = 0;
            short _trlength = 13;
            try
            {
                _trdata1 = CustomCMD_EPC_C1G2(Source, Tag, SUB_CMD, _length, data, _trlength);
                // A reply starting with 0x08 yields a new 8-byte array copied from reply bytes 1
                // to 8. A length byte larger than the bytes returned makes the loop throw
                // IndexOutOfRangeException, which is not caught here.
                byte lenUID = _trdata1[0];
                _trdata2 = new byte[lenUID];
                for (int k = 0; k < lenUID; k++)
                    _trdata2[k] = _trdata1[k + 1];
                return _trdata2;
            }
            catch (CAENRFIDException e1)
            {
                throw new CAENRFIDException(e1.ToString());
            }
        }

        /// <summary>
        /// Same as the previous overload with a password sent; here the parameter is named
        /// password.
        /// </summary>
        protected internal byte[] EM4325_GetUID(String Source, CAENRFIDTag Tag, Int32 password)
        {
            byte[] _trdata1;
            byte[] _trdata2 = null;

            const byte SUB_CMD = 0x13;

            byte[] data = null;
            short _length = 0;
            short _trlength = 13;
            try
            {
                _trdata1 = CustomCMD_EPC_C1G2(Source, Tag, SUB_CMD, _length, data, _trlength, password);
                byte lenUID = _trdata1[0];
                _trdata2 = new byte[lenUID];
                for (int k = 0; k < lenUID; k++)
                    _trdata2[k] = _trdata1[k + 1];
                return _trdata2;
            }
            catch (CAENRFIDException e1)
            {
                throw new CAENRFIDException(e1.ToString());
            }
        }

        /// <summary>
        /// Sends a one-byte flag and unpacks the reply into the ref arrays. Sensor and UTC are
        /// always replaced with new four-byte arrays, while UID is replaced only when UIDEnable is
        /// set and is otherwise left as the caller passed it.
        /// </summary>
        protected internal void EM4325_GetSensorData(String Source, CAENRFIDTag Tag, bool UIDEnable, ref byte[] UID, bool NewSample, ref byte[] Sensor, ref byte[] UTC)
        {
            byte[] _trdata;
            byte[] ext;

            const byte SUB_CMD = 0x14;
            try
            {
                short _length = 1;
                short _trlength = 8;
                ext = new byte[_length];
                if (UIDEnable)
                {
                    ext[0] = 0x01;
                    // Eight bytes cover Sensor and UTC; with the UID, 21 = 9 + 12 leaves room for
                    // a length byte and up to 12 UID bytes.
                    _trlength = 21;
                }
                // OR keeps the UID bit already set: UIDEnable plus NewSample gives 0x03, and
                // NewSample alone gives 0x02.
                if (NewSample)
                    ext[0] |= 0x02;
                _trdata = CustomCMD_EPC_C1G2(Source, Tag, SUB_CMD, _length, ext, _trlength);
                // Reply bytes 0 to 3 become Sensor and bytes 4 to 7 become UTC.
                Sensor = new byte[4];
                for (int i = 0; i < 4; i++)
                    Sensor[i] = _trdata[i];
                UTC = new byte[4];
                for (int j = 0; j < 4; j++)
                    UTC[j] = _trdata[j + 4];
                if (UIDEnable)
                {
                    // With UIDEnable, byte 8 gives the UID length and the UID starts at byte 9; a
                    // length byte of 12 reads bytes 9 to 20, the last of the 21 requested.
                    byte lenUID = _trdata[8];
                    UID = new byte[lenUID];
                    for (int k = 0; k < lenUID; k++)
                        UID[k] = _trdata[k + 9];
                }
            }
            catch (CAENRFIDException e1)
            {
                throw new CAENRFIDException(e1.ToString());
            }
        }

        /// <summary>
        /// The payload is the command length, SPIConfig, then SPICmd itself, so a three-byte SPICmd
        /// gives the five-byte payload {3, SPIConfig, c0, c1, c2}. SlaveSPILength, cast to short,
        /// becomes the requested reply length, and the reply is returned unchanged. A null SPICmd
        /// throws NullReferenceException, which the CAENRFIDException handler does not catch.
        /// </summary>
        protected internal byte[] EM4325_SendSPI(String Source, CAENRFIDTag Tag, byte SPIConfig, byte[] SPICmd, Int32 SlaveSPILength)
        {
            byte[] ext = null;
            byte[] _trdata;

            const byte SUB_CMD = 0x15;
            short _length = 0;
            short _trlength = 0;
            try
            {
                _length = (short)(SPICmd.Length + 2);
                ext = new byte[_length];
                // Only the low 8 bits of SPICmd's length fit in this byte, while Length uses the
                // full count.
                ext[0] = (byte)(SPICmd.Length);
                ext[1] = SPIConfig;
                SPICmd.CopyTo(ext, 2);
                _trlength = (short)SlaveSPILength;
                _trdata = CustomCMD_EPC_C1G2(Source, Tag, SUB_CMD, _length, ext, _trlength);
                return _trdata;

            }
            catch (CAENRFIDException e1)
            {
                throw new CAENRFIDException(e1.ToString());
            }
        }
        /// <summary>
        /// Password form of EM4325_SendSPI with the same length, config and command layout.
        /// </summary>
        protected internal byte[] EM4325_SendSPI(String Source, CAENRFIDTag Tag, byte SPIConfig, byte[] SPICmd, Int32 SlaveSPILength, Int32 SecurePassword)
        {
            byte[] ext = null;
            byte[] _trdata;

            const byte SUB_CMD = 0x15;
            short _length = 0;
            short _trlength = 0;
            try
            {
                _length = (short)(SPICmd.Length + 2);
                ext = new byte[_length];
                ext[0] = (byte)(SPICmd.Length);
                ext[1] = SPIConfig;
                SPICmd.CopyTo(ext, 2);
                _trlength = (short)SlaveSPILength;
                _trdata = CustomCMD_EPC_C1G2(Source, Tag, SUB_CMD, _length, ext, _trlength, SecurePassword);
                return _trdata;
            }
            catch (CAENRFIDException e1)
            {
                throw new CAENRFIDException(e1.ToString());
            }
        }

        /// <summary>
        /// Only a password form exists; it sends no payload and requests no reply bytes.
        /// </summary>
        protected internal void EM4325_ResetAlarms(String Source, CAENRFIDTag Tag, Int32 SecurePassword)
        {
            byte[] _data = null;
            const byte SUB_CMD = 0x16;

            short _length = 0;
            short _trlength = 0;
            try
            {
                CustomCMD_EPC_C1G2(Source, Tag, SUB_CMD, _length, _data, _trlength, SecurePassword);
            }
            catch (CAENRFIDException e1)
            {
                throw new CAENRFIDException(e1.ToString());
            }
        }

#endregion

#region ISO180006C.Code

        /// <summary>
        /// Passes a null source and tag, so the six-argument overload leaves out both and the
        /// packet names no tag. Length is fixed at 4, so UTC is expected to hold four bytes; it is
        /// passed on as is, with no size check.
        /// </summary>
        protected internal void ISO180006C_BroadcastSync(byte[] UTC)
        {
            string strsrc = null;
            CAENRFIDTag cTag = null;

            const byte SUB_CMD = 0x17;

            short _length = 4;
            short _trlength = 0;
            try
            {
                CustomCMD_EPC_C1G2(strsrc, cTag, SUB_CMD, _length, UTC, _trlength);
            }
            catch (CAENRFIDException e1)
            {
                throw new CAENRFIDException(e1.ToString());
            }
        }
        #endregion

#region IDS_sl900.Code
        /// <summary>
        /// The four-byte payload is DelayTime then ApplicationData, each high byte first: DelayTime
        /// 0x0102 and ApplicationData 0x0304 give {0x01, 0x02, 0x03, 0x04}.
        /// </summary>
        protected internal void IDS_SL900A_Initialize(String Source, CAENRFIDTag Tag, UInt16 DelayTime, UInt16 ApplicationData)
        {
            byte[] _data = null;
            const byte SUB_CMD = 0x18;

            short _length = 4;
            short _trlength = 0;
            _data = new byte[_length];
            _data[0] = (byte)(DelayTime >> 8); //MSB
            _data[1] = (byte)(DelayTime & 0x00ff); //LSB
            _data[2] = (byte)(ApplicationData >> 8); //MSB
            _data[3] = (byte)(ApplicationData & 0x00ff); //LSB
			
            try
            {
                CustomCMD_EPC_C1G2(Source, Tag, SUB_CMD, _length, _data, _trlength);
            }
            catch (CAENRFIDException e1)
            {
                throw new CAENRFIDException(e1.ToString());
            }
        }
        #endregion
#endregion
    }

}
