/*
 * Builds request packets for the reader, sends them, and turns the checked replies into return
 * values or exceptions. The RF, I/O, RS232, inventory and ISO 18000-6b methods each create an
 * IOBuffer on m_data_provider and call AddHeader, AddCommand and any AVP adders, adding up the
 * byte counts these return. They then call SetPacketLength, SendPacket and GetPacket, and check
 * the reply against the request's pid and command before reading AVPs. The IDS_SL900A and Oridao
 * methods pack a small input array for CustomCMD_EPC_C1G2 and name how many reply bytes they
 * expect. InventoryListener polls a shared IOBuffer for tags, fires reader events, and clears the
 * reader's InventoryInProgress flag under InventoryMutex when it stops.
 */
using System;
using System.Collections;
using System.Threading;
using com.renvolor.RFIDLibrary.Data;

namespace com.renvolor.RFIDLibrary
{
    /// <summary>
    /// This Object is the Handle to the Protocol Software Stack.
    /// You connect to the Reader using this class
    /// You can use this class for all the configuration operation you need to open a communication channel, configure the protocol and so on.
    /// </summary>
    public partial class CAENRFIDReader : IDisposable
    {
        #region Internal ID IDS_SL900A methods
        /// <summary>
        /// Sends a four-byte input: byte 0 is zero and bytes 1 to 3 hold the low 24 bits of
        /// LogMode, most significant first. The top byte of LogMode is never sent, so LogMode
        /// 0x12ABCDEF goes out as 00 AB CD EF. No reply bytes are requested and nothing is
        /// returned.
        /// </summary>
        protected internal void IDS_SL900A_SetLog(string Source, CAENRFIDTag Tag, uint LogMode)
        {
            byte[] ib = null;
            byte sub_cmd = 0x19;
            short ibl = 4;
            short ob_l = 0;

            ib = new byte[ibl];
            ib[0] = 0;
            // Each shift and mask takes one byte of LogMode. With LogMode 0x00ABCDEF, shifting
            // right by 16 and masking gives 0xAB, and the two lines below give 0xCD and 0xEF.
            ib[1] = (byte)((LogMode >> 16) & 0xff);
            ib[2] = (byte)((LogMode >> 8) & 0xff);
            ib[3] = (byte)((LogMode) & 0xff);

            try
            {
                // With an output length of zero, the reply data is ignored, and only an exception
                // from the call reports a failure.
                CustomCMD_EPC_C1G2(Source, Tag, sub_cmd, ibl, ib, ob_l);
            }
            catch (CAENRFIDException e)
            {
                // A new CAENRFIDException is built from the caught exception's ToString text, so
                // the caller sees that text as the message and not the caught exception itself.
                // Exceptions of any other type are not caught here.
                throw new CAENRFIDException(e.ToString());
            };
        }
        /// <summary>
        /// Sends all four bytes of StartTime in big-endian order, so 0x01020304 goes out as 01 02
        /// 03 04. No reply data is requested.
        /// </summary>
        protected internal void IDS_SL900A_StartLog(string Source, CAENRFIDTag Tag, uint StartTime)
        {
            byte[] ib = null;
            byte sub_cmd = 0x1A;
            short ibl = 4;
            short ob_l = 0;

            ib = new byte[ibl];
            ib[0] = (byte)((StartTime >> 24) & 0xff);
            ib[1] = (byte)((StartTime >> 16) & 0xff);
            ib[2] = (byte)((StartTime >> 8) & 0xff);
            ib[3] = (byte)((StartTime) & 0xff);

            try
            {
                CustomCMD_EPC_C1G2(Source, Tag, sub_cmd, ibl, ib, ob_l);
            }
            catch (CAENRFIDException e)
            {
                throw new CAENRFIDException(e.ToString());
            };
        }
        /// <summary>
        /// Sends the sub-command with a null input array and a length of zero, and asks for no
        /// reply bytes.
        /// </summary>
        protected internal void IDS_SL900A_EndLog(string Source, CAENRFIDTag Tag)
        {
            byte[] ib = null;
            byte sub_cmd = 0x1B;
            short ibl = 0;
            short ob_l = 0;

            try
            {
                CustomCMD_EPC_C1G2(Source, Tag, sub_cmd, ibl, ib, ob_l);
            }
            catch (CAENRFIDException e)
            {
                throw new CAENRFIDException(e.ToString());
            };
        }
        /// <summary>
        /// The second input byte picks the reply layout. When ShelfLife is true, the input is 00 01
        /// and 20 reply bytes are expected. Otherwise it is 00 00 and 9 bytes are expected. The
        /// result is always a fresh array of exactly that size.
        /// </summary>
        protected internal byte[] IDS_SL900A_GetLogState(string Source, CAENRFIDTag Tag, bool ShelfLife)
        {
            byte[] ib = null;
            byte[] recData;
            byte sub_cmd = 0x1D;
            short ibl = 2;
            short ob_l;
            ib = new byte[ibl];
            if (ShelfLife)
            {
                ib[0] = 0;
                ib[1] = 1;
                ob_l = 20;
                recData = new byte[ob_l];
            }
            else
            {
                ib[0] = 0;
                ib[1] = 0;
                ob_l = 9;
                recData = new byte[ob_l];
            }
            try
            {
                byte[] retData = CustomCMD_EPC_C1G2(Source, Tag, sub_cmd, ibl, ib, ob_l);
                // Only the first ob_l bytes of the reply are copied. If the reply is shorter than
                // recData, or null, Array.Copy throws an ArgumentException, which this catch block
                // does not handle.
                System.Array.Copy(retData, 0, recData, 0, recData.Length);
                return recData;
            }
            catch (CAENRFIDException e)
            {
                throw new CAENRFIDException(e.ToString());
            };
        }
        /// <summary>
        /// Sends the input 00 followed by SensorType, and returns the array from CustomCMD_EPC_C1G2
        /// unchanged, with 2 reply bytes requested.
        /// </summary>
        protected internal byte[] IDS_SL900A_GetSensorValue(string Source, CAENRFIDTag Tag, byte SensorType)
        {
            byte[] ib = null;
            byte[] recData;
            byte sub_cmd = 0x1C; // IDS_SL900A_GET_SENSOR_VALUE
            short ibl = 2;
            short ob_l = 2;
            IDSTagData tag_data = new IDSTagData();

            ib = new byte[ibl];
            ib[0] = 0;
            ib[1] = SensorType;
            try
            {
                recData = CustomCMD_EPC_C1G2(Source, Tag, sub_cmd, ibl, ib, ob_l);
                return recData;
            }
            catch (CAENRFIDException e)
            {
                throw new CAENRFIDException(e.ToString());
            };
        }
        /// <summary>
        /// LogLimits itself is the input buffer, so the caller must pack all five bytes. A null
        /// array fails at the Length check with a NullReferenceException, not a CAENRFIDException.
        /// </summary>
        protected internal void IDS_SL900A_SetLogLimits(string Source, CAENRFIDTag Tag, byte[] LogLimits)
        {
            byte sub_cmd = 0x21;
            short ibl = 5;
            short ob_l = 0;
            // This length check runs before the try block, so its CAENRFIDException reaches the
            // caller without being wrapped again.
            if (LogLimits.Length != 5)
            {
                throw new CAENRFIDException("Invalid LogLimits Length");
            }
            try
            {
                CustomCMD_EPC_C1G2(Source, Tag, sub_cmd, ibl, LogLimits, ob_l);
            }
            catch (CAENRFIDException e)
            {
                throw new CAENRFIDException(e.ToString());
            };
        }
        /// <summary>
        /// Takes no input and asks for 16 reply bytes, which are returned exactly as
        /// CustomCMD_EPC_C1G2 gives them.
        /// </summary>
        protected internal byte[] IDS_SL900A_GetMeasurementSetup(string Source, CAENRFIDTag Tag)
        {
            byte[] ib = null;
            byte[] recData;
            byte sub_cmd = 0x22; // IDS_SL900A_GET_MEASUREMENT_SETUP
            short ibl = 0;
            short ob_l = 16;
            try
            {
                recData = CustomCMD_EPC_C1G2(Source, Tag, sub_cmd, ibl, ib, ob_l);
                return recData;
            }
            catch (CAENRFIDException e)
            {
                throw new CAENRFIDException(e.ToString());
            };
        }

        #endregion

        #region Internal ID OriDao methods
        /// <summary>
        /// Opens a sequence and returns the two-byte reply as a handle, which the caller passes to
        /// Oridao_Command. The variable ib is reused to hold the reply.
        /// </summary>
        protected internal ushort Oridao_Begin(string Source, CAENRFIDTag Tag)
        {
            byte[] ib = null;
            byte sub_cmd = 0x1E;
            short ibl = 0;
            short ob_l = 2;

            try
            {
                ib = CustomCMD_EPC_C1G2(Source, Tag, sub_cmd, ibl, ib, ob_l);
                // Joins the two reply bytes, most significant first, so a reply of 0x12 0x34 gives
                // handle 0x1234. A reply shorter than two bytes throws an
                // IndexOutOfRangeException, which is not caught here.
                ushort handle = (ushort)((ib[0] << 8) + ib[1]);
                return handle;
            }
            catch (CAENRFIDException e)
            {
                throw new CAENRFIDException(e.ToString());
            };
        }
        /// <summary>
        /// Same as the overload above, except that SecurePassword goes to the CustomCMD_EPC_C1G2
        /// overload that takes it.
        /// </summary>
        protected internal ushort Oridao_Begin(string Source, CAENRFIDTag Tag, int SecurePassword)
        {
            byte[] ib = null;
            byte sub_cmd = 0x1E;
            short ibl = 0;
            short ob_l = 2;

            try
            {
                ib = CustomCMD_EPC_C1G2(Source, Tag, sub_cmd, ibl, ib, ob_l, SecurePassword);
                ushort handle = (ushort)((ib[0] << 8) + ib[1]);
                return handle;
            }
            catch (CAENRFIDException e)
            {
                throw new CAENRFIDException(e.ToString());
            };
        }

        /// <summary>
        /// Builds the input as a six-byte prefix followed by the write data. The prefix holds
        /// WriteLengthBit, ReplyLengthBit and handle, each as a big-endian 16-bit value. Returns
        /// the reply bytes from CustomCMD_EPC_C1G2.
        /// </summary>
        protected internal byte[] Oridao_Command(string Source, CAENRFIDTag Tag, ushort handle, ushort WriteLengthBit, byte[] WriteData, ushort ReplyLengthBit)
        {
            byte[] ib = null;
            byte sub_cmd = 0x1F;
            short ibl, ibl_;
            short ob_l = 0;

            // The payload size is the bit count rounded up to whole bytes and then to an even
            // count. For 20 bits: 20/8 is 2 with 4 bits left, so 3 bytes, and 3 is odd, so 4
            // bytes. The input length is then 4 + 6 = 10.
            ibl_ = (short)(WriteLengthBit / 8);
            if ((WriteLengthBit % 8) != 0)
                ibl_++;
            // Padding to an even count means WriteData must hold the padded size. For 20 bits it
            // needs 4 bytes, not 3, or Array.Copy below throws an ArgumentException.
            if ((ibl_ % 2) != 0)
                ibl_++;
            ibl = (short)(ibl_ + 6);
            ib = new byte[ibl];
            // Casting to byte keeps the low eight bits. A value of 0x0114 becomes 0x01 followed by
            // 0x14, in the same big-endian order as the handle and reply length.
            ib[0] = (byte)(WriteLengthBit >> 8);
            ib[1] = (byte)(WriteLengthBit);
            ib[2] = (byte)(ReplyLengthBit >> 8);
            ib[3] = (byte)(ReplyLengthBit);
            ib[4] = (byte)(handle >> 8);
            ib[5] = (byte)(handle);
            // The payload is copied after the six-byte prefix, and any bytes of WriteData beyond
            // ibl_ are not sent.
            System.Array.Copy(WriteData, 0, ib, 6, ibl_);

            // The reply length is rounded up to whole bytes, so a reply of 12 bits asks for 2
            // bytes.
            ob_l = (short)((ReplyLengthBit + 7) / 8);
            try
            {
                return CustomCMD_EPC_C1G2(Source, Tag, sub_cmd, ibl, ib, ob_l);
            }
            catch (CAENRFIDException e)
            {
                throw new CAENRFIDException(e.ToString());
            };
        }
        /// <summary>
        /// Sends the sub-command with no input and no reply. The handle from Oridao_Begin is not
        /// part of this request.
        /// </summary>
        protected internal void Oridao_End(string Source, CAENRFIDTag Tag)
        {
            byte[] ib = null;
            byte sub_cmd = 0x20;
            short ibl = 0;
            short ob_l = 0;

            try
            {
                CustomCMD_EPC_C1G2(Source, Tag, sub_cmd, ibl, ib, ob_l);
            }
            catch (CAENRFIDException e)
            {
                throw new CAENRFIDException(e.ToString());
            };
        }

        #endregion

        #region RF methods

        /// <summary>
        /// Gets the RF regulation.
        /// </summary>
        /// <returns></returns>
        public CAENRFIDRFRegulations GetRFRegulation()
        {
            // Every request below goes through the same steps: header, command AVP, then value
            // AVPs, set the length, send, receive, and check. Changing the order breaks the
            // packet, because SetPacketLength writes into the header that AddHeader reserved.
            bool packetOk;
            // The length starts at the reserved header size. Each Add call returns the bytes it
            // appended, so the sum is the full packet length written by SetPacketLength.
            short avp_length = HEADER_SIZE;
            short channel;
            string avp_reply;
            short pid;
            IOBuffer ioBuffer = new IOBuffer(m_data_provider);

            //Add header
            pid = ioBuffer.AddHeader();
            //Add AVP
            avp_length += ioBuffer.AddCommand((short)Commands.GETRFREGULATION_COMMAND);
            //Update packet length
            ioBuffer.SetPacketLength(avp_length);
            //Send the packet
            packetOk = ioBuffer.SendPacket();
            // Failed sends, failed receives, a mismatched pid and a mismatched command all raise
            // the same "@ Communication Error" message, so the caller cannot tell which step
            // failed.
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            //Get the packet
            packetOk = ioBuffer.GetPacket();
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            //Check header
            packetOk = ioBuffer.CheckHeader(pid);
            // The pid returned by AddHeader ties the reply to this request, and a reply carrying
            // any other pid is rejected.
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            //Check command
            packetOk = ioBuffer.CheckCommand((short)Commands.GETRFREGULATION_COMMAND);
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            try
            {
                // The regulation comes back as a short AVP. The status AVP is read afterwards, so
                // a reply without the value AVP fails inside this try block before the status is
                // checked.
                channel = ioBuffer.getShortAVP((short)AVPCommands.AVP_RF_REGULATION);
                avp_reply = ioBuffer.getAVPStatus();
            	}
            catch (CAENRFIDException e)
            {
                throw new CAENRFIDException(e.ToString());
            }

            // Only the exact text "Status_OK" counts as success, and any other status text becomes
            // the exception message. Casting the short to the enum does not check that the value
            // is a defined member.
            if (avp_reply.Equals("Status_OK"))
                return ((CAENRFIDRFRegulations)channel);
            throw new CAENRFIDException(avp_reply);
        }

        /// <summary>
        /// Sets the RF regulation.
        /// </summary>
        /// <param name="RFRegulation">The RF regulation.</param>
        public void SetRFRegulation(CAENRFIDRFRegulations RFRegulation)
        {
            // Sends the regulation's enum value, cast to short, as a single short AVP, and only
            // checks the reply status.
            bool packetOk;
            short avp_length = HEADER_SIZE;
            string avp_reply;
            short pid;
            IOBuffer ioBuffer = new IOBuffer(m_data_provider);


            //Add header
            pid = ioBuffer.AddHeader();
            //Add AVP
            avp_length += ioBuffer.AddCommand((short)Commands.SETRFREGULATION_COMMAND);
            // A short AVP takes 8 bytes, so the packet length becomes HEADER_SIZE + 8 for the
            // command + 8.
            avp_length += ioBuffer.AddShortAVP((short)AVPCommands.AVP_RF_REGULATION, (short)RFRegulation);

            //Update packet length
            ioBuffer.SetPacketLength(avp_length);
            //Send the packet
            packetOk = ioBuffer.SendPacket();
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            //Get the packet
            packetOk = ioBuffer.GetPacket();
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            //Check header
            packetOk = ioBuffer.CheckHeader(pid);
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            //Check command
            packetOk = ioBuffer.CheckCommand((short)Commands.SETRFREGULATION_COMMAND);
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            // Here getAVPStatus runs outside a try block, so any exception from it reaches the
            // caller unwrapped.
            avp_reply = ioBuffer.getAVPStatus();

            if (avp_reply.Equals("Status_OK"))
                return;
            throw new CAENRFIDException(avp_reply);
        }

        /// <summary>
        /// Gets the RF channel.
        /// </summary>
        /// <returns></returns>
        public short GetRFChannel()
        {
            // Returns the channel number from a short AVP. The value is passed on as received and
            // is not checked against any range.
            bool packetOk;
            short avp_length = HEADER_SIZE;
            short channel;
            string avp_reply;
            short pid;
            IOBuffer ioBuffer = new IOBuffer(m_data_provider);


            //Add header
            pid = ioBuffer.AddHeader();
            //Add AVP
            avp_length += ioBuffer.AddCommand((short)Commands.GETCHANNEL_COMMAND);
            //Update packet length
            ioBuffer.SetPacketLength(avp_length);
            //Send the packet
            packetOk = ioBuffer.SendPacket();
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            //Get the packet
            packetOk = ioBuffer.GetPacket();
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            //Check header
            packetOk = ioBuffer.CheckHeader(pid);
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            //Check command
            packetOk = ioBuffer.CheckCommand((short)Commands.GETCHANNEL_COMMAND);
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            try
            {
                channel = ioBuffer.getShortAVP((short)AVPCommands.AVP_RFCHANNEL);
                avp_reply = ioBuffer.getAVPStatus();
            }
            catch (CAENRFIDException e)
            {
                throw new CAENRFIDException(e.ToString());
            };
            if (avp_reply.Equals("Status_OK"))
                return (channel);
            throw new CAENRFIDException(avp_reply);

        }

        /// <summary>
        /// Sets the RF channel.
        /// </summary>
        /// <param name="Channel">The channel.</param>
        public void SetRFChannel(short Channel)
        {
            // Channel is sent exactly as given. Any range checking happens on the reader side, and
            // a rejected value comes back as a non-OK status that becomes the exception message.
            bool packetOk;
            short avp_length = HEADER_SIZE;
            string avp_reply;
            short pid;
            IOBuffer ioBuffer = new IOBuffer(m_data_provider);


            //Add header
            pid = ioBuffer.AddHeader();
            //Add AVP
            avp_length += ioBuffer.AddCommand((short)Commands.SETCHANNEL_COMMAND);
            avp_length += ioBuffer.AddShortAVP((short)AVPCommands.AVP_RFCHANNEL, Channel);

            //Update packet length
            ioBuffer.SetPacketLength(avp_length);
            //Send the packet
            packetOk = ioBuffer.SendPacket();
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            //Get the packet
            packetOk = ioBuffer.GetPacket();
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            //Check header
            packetOk = ioBuffer.CheckHeader(pid);
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            //Check command
            packetOk = ioBuffer.CheckCommand((short)Commands.SETCHANNEL_COMMAND);
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            avp_reply = ioBuffer.getAVPStatus();

            if (avp_reply.Equals("Status_OK"))
                return;
            throw new CAENRFIDException(avp_reply);
        }

        ///<summary>This command gets the LBT mode</summary>
        ///<return>returns the LBT mode (0: disabled, 1: enabled)</return>
        [Obsolete("Use GetFHSSMode instead.")]
        public short GetLBTMode()
        {
            // Reads the mode from a short AVP_BOOLEAN AVP and returns it as a short, not as a
            // bool.
            bool packetOk;
            short avp_length = HEADER_SIZE;
            short channel;
            string avp_reply;
            short pid;
            IOBuffer ioBuffer = new IOBuffer(m_data_provider);
            //Add header
            pid = ioBuffer.AddHeader();
            //Add AVP
            avp_length += ioBuffer.AddCommand((short)Commands.GETLBTMODE_COMMAND);
            //Update packet length
            ioBuffer.SetPacketLength(avp_length);
            //Send the packet
            packetOk = ioBuffer.SendPacket();
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            //Get the packet
            packetOk = ioBuffer.GetPacket();
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            //Check header
            packetOk = ioBuffer.CheckHeader(pid);
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            //Check command
            packetOk = ioBuffer.CheckCommand((short)Commands.GETLBTMODE_COMMAND);
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            try
            {
                channel = ioBuffer.getShortAVP((short)AVPCommands.AVP_BOOLEAN);
                avp_reply = ioBuffer.getAVPStatus();
            }
            catch (CAENRFIDException e)
            {
                throw new CAENRFIDException(e.ToString());
            };
            if (avp_reply.Equals("Status_OK"))
                return (channel);
            throw new CAENRFIDException(avp_reply);
        }

        /// <summary>This command sets LBT mode</summary>
        /// <param name="LBTMode">0: disabled, 1: enabled</param>
        [Obsolete("Use SetFHSSMode instead.")]
        public void SetLBTMode(short LBTMode)
        {
            bool packetOk;
            short avp_length = HEADER_SIZE;
            string avp_reply;
            short pid;
            IOBuffer ioBuffer = new IOBuffer(m_data_provider);


            //Add header
            pid = ioBuffer.AddHeader();
            //Add AVP
            avp_length += ioBuffer.AddCommand((short)Commands.SETLBTMODE_COMMAND);
            avp_length += ioBuffer.AddShortAVP((short)AVPCommands.AVP_BOOLEAN, LBTMode);
            //Update packet length
            ioBuffer.SetPacketLength(avp_length);
            //Send the packet
            packetOk = ioBuffer.SendPacket();
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            //Get the packet
            packetOk = ioBuffer.GetPacket();
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            //Check header
            packetOk = ioBuffer.CheckHeader(pid);
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            //Check command
            packetOk = ioBuffer.CheckCommand((short)Commands.SETLBTMODE_COMMAND);
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            avp_reply = ioBuffer.getAVPStatus();
            if (avp_reply.Equals("Status_OK"))
                return;
            throw new CAENRFIDException(avp_reply);

        }

        ///<summary>This command gets the FH mode</summary>
        ///<return>returns the FH mode (0: disabled, 1: enabled)</return>
        public short GetFHSSMode()
        {
            // Sends the same GETLBTMODE_COMMAND and reads the same AVP as GetLBTMode, so both
            // methods return the same reader value.
            bool packetOk;
            short avp_length = HEADER_SIZE;
            short channel;
            string avp_reply;
            short pid;
            IOBuffer ioBuffer = new IOBuffer(m_data_provider);

            //Add header
            pid = ioBuffer.AddHeader();
            //Add AVP
            avp_length += ioBuffer.AddCommand((short)Commands.GETLBTMODE_COMMAND);
            //Update packet length
            ioBuffer.SetPacketLength(avp_length);
            //Send the packet
            packetOk = ioBuffer.SendPacket();
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            //Get the packet
            packetOk = ioBuffer.GetPacket();
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            //Check header
            packetOk = ioBuffer.CheckHeader(pid);
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            //Check command
            packetOk = ioBuffer.CheckCommand((short)Commands.GETLBTMODE_COMMAND);
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            try
            {
                channel = ioBuffer.getShortAVP((short)AVPCommands.AVP_BOOLEAN);
                avp_reply = ioBuffer.getAVPStatus();
            }
            catch (CAENRFIDException e)
            {
                throw new CAENRFIDException(e.ToString());
            };
            if (avp_reply.Equals("Status_OK"))
                return (channel);
            throw new CAENRFIDException(avp_reply);
        }

        /// <summary>This command sets the FH mode</summary>
        /// <param name="enable">0: disabled, 1: enabled</param>
        public void SetFHSSMode(short enable)
        {
            // Uses the same SETLBTMODE_COMMAND and AVP_BOOLEAN AVP as SetLBTMode, and enable is
            // sent as given.
            bool packetOk;
            short avp_length = HEADER_SIZE;
            string avp_reply;
            short pid;
            IOBuffer ioBuffer = new IOBuffer(m_data_provider);

            //Add header
            pid = ioBuffer.AddHeader();
            //Add AVP
            avp_length += ioBuffer.AddCommand((short)Commands.SETLBTMODE_COMMAND);
            avp_length += ioBuffer.AddShortAVP((short)AVPCommands.AVP_BOOLEAN, enable);
            //Update packet length
            ioBuffer.SetPacketLength(avp_length);
            //Send the packet
            packetOk = ioBuffer.SendPacket();
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            //Get the packet
            packetOk = ioBuffer.GetPacket();
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            //Check header
            packetOk = ioBuffer.CheckHeader(pid);
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            //Check command
            packetOk = ioBuffer.CheckCommand((short)Commands.SETLBTMODE_COMMAND);
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            avp_reply = ioBuffer.getAVPStatus();

            if (avp_reply.Equals("Status_OK"))
                return;
            throw new CAENRFIDException(avp_reply);

        }

        /// <summary>
        /// This command sets the state of the RF output power
        /// </summary>
        /// <param name="OnOff">1: RF power on, 0: RF power off</param>
        [Obsolete("For debugging purpose only.")]
        public void _RFControl(int OnOff)
        {
            // OnOff is narrowed to a short for the AVP, so only its low 16 bits are sent.
            bool packetOk;
            short avp_length = HEADER_SIZE;
            string avp_reply;
            short pid;
            IOBuffer ioBuffer = new IOBuffer(m_data_provider);


            //Add header
            pid = ioBuffer.AddHeader();
            //Add AVP
            avp_length += ioBuffer.AddCommand((short)Commands.RFONOFF_COMMAND);
            avp_length += ioBuffer.AddShortAVP((short)AVPCommands.AVP_RFONOFF, (short)OnOff);

            //Update packet length
            ioBuffer.SetPacketLength(avp_length);
            //Send the packet
            packetOk = ioBuffer.SendPacket();
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            //Get the packet
            packetOk = ioBuffer.GetPacket();
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            //Check header
            packetOk = ioBuffer.CheckHeader(pid);
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            //Check command
            packetOk = ioBuffer.CheckCommand((short)Commands.RFONOFF_COMMAND);
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            avp_reply = ioBuffer.getAVPStatus();

            if (avp_reply.Equals("Status_OK"))
                return;
            throw new CAENRFIDException(avp_reply);
        }



        #endregion

        #region INVENTORY methods
        /// <summary>
        /// This command Resets Session related parameters (Q and Session)
        /// </summary>
        /// <param name="Source">Logical Source</param>
        protected internal void ResetSession(string Source)
        {

            // The logical source is identified by name in a string AVP, which takes the name
            // length + 1 terminator + the AVP header bytes.
            bool packetOk;
            short avp_length = HEADER_SIZE;
            string avp_reply;
            short pid;

            IOBuffer ioBuffer = new IOBuffer(m_data_provider);


            //Add header
            pid = ioBuffer.AddHeader();
            //Add AVP
            avp_length += ioBuffer.AddCommand((short)Commands.RESETSESSION_COMMAND);
            avp_length += ioBuffer.AddStringAVP((short)AVPCommands.AVP_SOURCE_NAME, Source);
            //Update packet length
            ioBuffer.SetPacketLength(avp_length);
            //Send the packet
            packetOk = ioBuffer.SendPacket();
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            //Get the packet
            packetOk = ioBuffer.GetPacket();
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            //Check header
            packetOk = ioBuffer.CheckHeader(pid);
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            //Check command
            packetOk = ioBuffer.CheckCommand((short)Commands.RESETSESSION_COMMAND);
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            avp_reply = ioBuffer.getAVPStatus();

            if (avp_reply.Equals("Status_OK"))
                return;
            throw new CAENRFIDException(avp_reply);
        }

        /// <summary>
        /// Gets the channel data.
        /// </summary>
        /// <param name="Channel">The channel.</param>
        /// <returns></returns>
        [Obsolete("This method is obsolete. No longer support")]
        public CAENRFIDNotify[] GetChannelData(CAENRFIDChannel Channel)
        {
            // Unlike the other getters, this method reads no status AVP. It returns whatever
            // notify entries the report buffer AVP holds, or null when there are none.
            bool packetOk;
            short avp_length = HEADER_SIZE;
            int x, index;
            short pid;
            ArrayList l;
            CAENRFIDNotify[] notify = null;
            IOBuffer ioBuffer = new IOBuffer(m_data_provider);

            //Add header
            pid = ioBuffer.AddHeader();
            //Add AVP
            avp_length += ioBuffer.AddCommand((short)Commands.GETCHANNELDATA_COMMAND);
            // Channel.GetName() is called without a null check, so a null Channel throws before
            // anything is sent.
            avp_length += ioBuffer.AddStringAVP((short)AVPCommands.AVP_CHANNEL_NAME, Channel.GetName());
            //Update packet length
            ioBuffer.SetPacketLength(avp_length);
            //Send the packet
            packetOk = ioBuffer.SendPacket();
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            //Get the packet
            packetOk = ioBuffer.GetPacket();
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            //Check header
            packetOk = ioBuffer.CheckHeader(pid);
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            //Check command
            packetOk = ioBuffer.CheckCommand((short)Commands.GETCHANNELDATA_COMMAND);
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            try
            {
                l = ioBuffer.getReportBufferAVP();
                index = l.Count;
                // When the list is empty, notify keeps its initial null, so callers get null and
                // not an empty array.
                if (index > 0)
                {
                    notify = new CAENRFIDNotify[index];
                    for (x = 0; x < index; x++)
                    {
                        // Taking index 0 and then removing it empties the list while keeping the
                        // reader's order. Each element must be a CAENRFIDNotify, or the cast
                        // throws an InvalidCastException, which this catch block does not handle.
                        notify[x] = (CAENRFIDNotify)l[0];
                        l.RemoveAt(0);
                    }
                }
                return (notify);
            }
            catch (CAENRFIDException e)
            {
                throw new CAENRFIDException(e.ToString());
            }
        }

        /// <summary>
        /// This command get the requested channel status
        /// </summary>
        /// <param name="Channel">Channel name</param>
        /// <returns>The channel status</returns>
        protected internal short GetChannelStatus(string Channel)
        {
            // Returns the raw short from the AVP_BOOLEAN AVP as the channel status, after the
            // status AVP reads Status_OK.
            bool packetOk;
            short avp_length = HEADER_SIZE;
            short channel;
            string avp_reply;
            short pid;
            IOBuffer ioBuffer = new IOBuffer(m_data_provider);

            //Add header
            pid = ioBuffer.AddHeader();
            //Add AVP
            avp_length += ioBuffer.AddCommand((short)Commands.GETCHANNELSTATUS_COMMAND);
            avp_length += ioBuffer.AddStringAVP((short)AVPCommands.AVP_CHANNEL_NAME, Channel);
            //Update packet length
            ioBuffer.SetPacketLength(avp_length);
            //Send the packet
            packetOk = ioBuffer.SendPacket();
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            //Get the packet
            packetOk = ioBuffer.GetPacket();
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            //Check header
            packetOk = ioBuffer.CheckHeader(pid);
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            //Check command
            packetOk = ioBuffer.CheckCommand((short)Commands.GETCHANNELSTATUS_COMMAND);
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            try
            {
                channel = ioBuffer.getShortAVP((short)AVPCommands.AVP_BOOLEAN);
                avp_reply = ioBuffer.getAVPStatus();
            }
            catch (CAENRFIDException e)
            {
                throw new CAENRFIDException(e.ToString());
            };
            if (avp_reply.Equals("Status_OK"))
                return (channel);
            throw new CAENRFIDException(avp_reply);
        }
        #endregion

        #region UHFC5 methods

        #region IO methods
        /// <summary>
        /// Gets the I/O direction.
        /// </summary>
        /// <returns></returns>
        public int GetIODirection()
        {
            // The direction value travels as a four-byte int AVP, AVP_IOREGISTER, unlike the short
            // AVPs used by the RF getters.
            bool packetOk;
            short avp_length = HEADER_SIZE;
            int direction;
            string avp_reply;
            short pid;

            IOBuffer ioBuffer = new IOBuffer(m_data_provider);


            //Add header
            pid = ioBuffer.AddHeader();
            //Add AVP
            avp_length += ioBuffer.AddCommand((short)Commands.GETIODIRECTION_COMMAND);
            //Update packet length
            ioBuffer.SetPacketLength(avp_length);
            //Send the packet
            packetOk = ioBuffer.SendPacket();
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            //Get the packet
            packetOk = ioBuffer.GetPacket();
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            //Check header
            packetOk = ioBuffer.CheckHeader(pid);
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            //Check command
            packetOk = ioBuffer.CheckCommand((short)Commands.GETIODIRECTION_COMMAND);
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            try
            {
                direction = ioBuffer.getIntAVP((short)AVPCommands.AVP_IOREGISTER);
                avp_reply = ioBuffer.getAVPStatus();
            }
            catch (CAENRFIDException e)
            {
                throw new CAENRFIDException(e.ToString());
            }
            if (avp_reply.Equals("Status_OK"))
                return (direction);
            throw new CAENRFIDException(avp_reply);

        }

        /// <summary>
        /// Sets the I/O direction.
        /// </summary>
        /// <param name="IODirection">The I/O direction.</param>
        public void SetIODIRECTION(Int32 IODirection)
        {
            bool packetOk;
            short avp_length = HEADER_SIZE;
            string avp_reply;
            short pid;
            IOBuffer ioBuffer = new IOBuffer(m_data_provider);

            //Add header
            pid = ioBuffer.AddHeader();
            //Add AVP
            avp_length += ioBuffer.AddCommand((short)Commands.SETIODIRECTION_COMMAND);
            // An int AVP takes AVP_HEADERSIZE + 4 bytes, and that sum is returned by AddIntAVP and
            // added to the length here.
            avp_length += ioBuffer.AddIntAVP((short)AVPCommands.AVP_IOREGISTER, IODirection);

            //Update packet length
            ioBuffer.SetPacketLength(avp_length);
            //Send the packet
            packetOk = ioBuffer.SendPacket();
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            //Get the packet
            packetOk = ioBuffer.GetPacket();
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            //Check header
            packetOk = ioBuffer.CheckHeader(pid);
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            //Check command
            packetOk = ioBuffer.CheckCommand((short)Commands.SETIODIRECTION_COMMAND);
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            avp_reply = ioBuffer.getAVPStatus();

            if (avp_reply.Equals("Status_OK"))
                return;
            throw new CAENRFIDException(avp_reply);
        }

        #endregion

        #region RS232 methods

        /// <summary>
        /// Sets the RS 232.
        /// </summary>
        /// <param name="baud">The baud.</param>
        /// <param name="datab">The datab.</param>
        /// <param name="stopb">The stopb.</param>
        /// <param name="parity">The parity.</param>
        /// <param name="flowc">The flowc.</param>
        public void SetRS232(Int32 baud, Int32 datab, Int32 stopb, CAENRFIDRS232Constants parity, CAENRFIDRS232Constants flowc)
        {
            // Sends five int AVPs in a fixed order: baud rate, data bits, stop bits, parity and
            // flow control. Each takes AVP_HEADERSIZE + 4 bytes, so five of them add 5 ×
            // (AVP_HEADERSIZE + 4) to HEADER_SIZE + 8.
            bool packetOk;
            short avp_length = HEADER_SIZE;
            string avp_reply;
            short pid;
            IOBuffer ioBuffer = new IOBuffer(m_data_provider);

            //Add header
            pid = ioBuffer.AddHeader();
            //Add AVP
            avp_length += ioBuffer.AddCommand((short)Commands.SETRS232_COMMAND);
            avp_length += ioBuffer.AddIntAVP((short)AVPCommands.AVP_BAUDRATE, baud);
            avp_length += ioBuffer.AddIntAVP((short)AVPCommands.AVP_DATABIT, datab);
            avp_length += ioBuffer.AddIntAVP((short)AVPCommands.AVP_STOPBITS, stopb);
            // Parity and flow control are sent as the integer values of their
            // CAENRFIDRS232Constants members.
            avp_length += ioBuffer.AddIntAVP((short)AVPCommands.AVP_PARITY, (int)parity);
            avp_length += ioBuffer.AddIntAVP((short)AVPCommands.AVP_FLOWCONTROL, (int)flowc);

            //Update packet length
            ioBuffer.SetPacketLength(avp_length);
            //Send the packet
            packetOk = ioBuffer.SendPacket();
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            //Get the packet
            packetOk = ioBuffer.GetPacket();
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            //Check header
            packetOk = ioBuffer.CheckHeader(pid);
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            //Check command
            packetOk = ioBuffer.CheckCommand((short)Commands.SETRS232_COMMAND);
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            avp_reply = ioBuffer.getAVPStatus();

            if (avp_reply.Equals("Status_OK"))
                return;
            throw new CAENRFIDException(avp_reply);

        }

        #endregion

        #endregion

        #region UHF methods
        #region ISO 18000-6b

        /// <summary>
        /// This command to dispatch groups of tags via a matching rule.
        /// </summary>
        /// <param name="Source">Logical Source</param>
        /// <param name="code">Action</param>
        /// <param name="Address">Address</param>
        /// <param name="BitMask">Length of the Data data</param>
        /// <param name="Data">Data</param>
        /// <returns></returns>
        protected internal CAENRFIDTag GroupSelUnsel(string Source, CAENRFIDSelUnselOptions code, short Address,
                                    short BitMask, byte[] Data)
        {
            // Sends the source, the select or unselect operation, the address, the mask and the
            // data, and builds an ISO 18000-6b tag from the 8-byte ID in the reply.
            bool packetOk;
            short avp_length = HEADER_SIZE;
            string avp_reply;
            short pid;
            byte[] id;
            CAENRFIDTag tag = null;
            IOBuffer ioBuffer = new IOBuffer(m_data_provider);

            //Add header
            pid = ioBuffer.AddHeader();
            //Add AVP
            avp_length += ioBuffer.AddCommand((short)Commands.GROUPSELUNSEL_COMMAND);
            avp_length += ioBuffer.AddStringAVP((short)AVPCommands.AVP_SOURCE_NAME, Source);
            avp_length += ioBuffer.AddShortAVP((short)AVPCommands.AVP_SELUNSEL_OP, (short)code);
            avp_length += ioBuffer.AddShortAVP((short)AVPCommands.AVP_TAGADDRESS, Address);
            avp_length += ioBuffer.AddShortAVP((short)AVPCommands.AVP_BYTEMASK, BitMask);
            // A data AVP takes Data.Length + AVP_HEADERSIZE bytes and has no terminator. A null
            // Data throws before the packet is sent.
            avp_length += ioBuffer.AddDataAVP((short)AVPCommands.AVP_TAG_VALUE, Data);

            //Update packet length
            ioBuffer.SetPacketLength(avp_length);
            //Send the packet
            packetOk = ioBuffer.SendPacket();
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            //Get the packet
            packetOk = ioBuffer.GetPacket();
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            //Check header
            packetOk = ioBuffer.CheckHeader(pid);
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            //Check command
            packetOk = ioBuffer.CheckCommand((short)Commands.GROUPSELUNSEL_COMMAND);
            if (!packetOk) throw new CAENRFIDException("@ Communication Error");
            try
            {
                // Exactly 8 ID bytes are requested from the AVP_TAGID AVP, and that count is also
                // the tag length given to the constructor below.
                id = ioBuffer.getDataAVP((short)AVPCommands.AVP_TAGID, 8);
                // The tag is built before the status is read, but it is returned only when the
                // status is Status_OK. Its timestamp is the local time when the reply was parsed.
                tag = new CAENRFIDTag(id, CAENRFIDProtocol.CAENRFID_ISO18000_6b, 8, GetSource(Source), "", 0, DateTime.Now);
                avp_reply = ioBuffer.getAVPStatus();
            }
            catch (CAENRFIDException e)
            {
                throw new CAENRFIDException(e.ToString());
            };

            if (avp_reply.Equals("Status_OK"))
                return tag;
            throw new CAENRFIDException(avp_reply);
        }
        #endregion

        /// <summary>
        /// The availables channelsequences to configure.
        /// </summary>
        private static string[] SourceNames = { "Source_0", "Source_1", "Source_2", "Source_3" };
        /// <summary>
        /// The availables antennas.
        /// </summary>
        private static string[] Antenne = { "Ant0", "Ant1", "Ant2", "Ant3" };

        /// <summary>
        /// The _timeout.
        /// </summary>
        private static long Timeout = 10000;

        #endregion
        #region Inventory classes

        /// <summary>
        /// CAENRFIDReader.InventoryListener
        /// This class it's used for the Inventory for Framed (Compact or normal) or Not Framed( Normal/Extended)
        /// Start a thread with a runnable
        /// </summary>
        private class InventoryListener
        {
            /// <summary>
            /// These flags are passed to getFramedTag or getNotFramedTags and tell them which
            /// optional fields each tag record carries.
            /// </summary>
            private bool ThereIsRSSI;
            private bool ThereIsTID;
            private bool ThereIsXPC;
            private bool ThereIsPC;
            private bool IsCompact;
            /// <summary>
            /// Picks the read path in runThread. When set, tags are read one at a time with
            /// getFramedTag. When clear, whole NEWRAWREADID packets are read with getNotFramedTags.
            /// </summary>
            private bool IsFramed;
            private CAENRFIDReader TheReader;
            private CAENRFIDLogicalSource TheSource;
            /// <summary>
            /// The buffer is shared with the code that started the inventory, and HeaderID is the
            /// pid that unframed replies must carry.
            /// </summary>
            private IOBuffer mBuffer;
            private short HeaderID;
            /// <summary>
            /// True while runThread is looping. It turns false after a pass that reports a timeout,
            /// and MyThreadStatus exposes it.
            /// </summary>
            private bool loop;
            /// <summary>
            /// Initializes a new instance of the <see cref="InventoryListener"/> class.
            /// </summary>
            /// <param name="Reader">The reader.</param>
            /// <param name="sBuffer">The s buffer.</param>
            /// <param name="Source">The source.</param>
            /// <param name="headerID">The header ID.</param>
            /// <param name="framed">if set to <c>true</c> [framed].</param>
            /// <param name="rssi">if set to <c>true</c> [RSSI].</param>
            /// <param name="TID">if set to <c>true</c> [TID].</param>
            /// <param name="compact">if set to <c>true</c> [compact].</param>
            /// <param name="XPC">if set to <c>true</c> [XPC].</param>
            /// <param name="PC">if set to <c>true</c> [PC].</param>
            public InventoryListener(CAENRFIDReader Reader, IOBuffer sBuffer, CAENRFIDLogicalSource Source, short headerID,
                            bool framed, bool rssi, bool TID, bool compact, bool XPC, bool PC)
            {
                TheReader = Reader;
                TheSource = Source;
                ThereIsRSSI = rssi;
                ThereIsTID = TID;
                ThereIsXPC = XPC;
                ThereIsPC = PC;
                IsCompact = compact;
                mBuffer = sBuffer;
                IsFramed = framed;
                HeaderID = headerID;

            }
            /// <summary>
            /// Gets a value indicating whether [my thread status].
            /// </summary>
            /// <value><c>true</c> if [my thread status]; otherwise, <c>false</c>.</value>
            public bool MyThreadStatus
            {
                get { return loop; }
            }
            /// <summary>
            /// Loops until a read reports a timeout or the thread is aborted. Each pass collects
            /// any tags as CAENRFIDNotify objects and passes them to fireCAENRFIDEvent. On every
            /// way out, InventoryInProgress is cleared under InventoryMutex.
            /// </summary>
            public void runThread()
            {
                loop = true;
                bool packetOk;
                bool timeout = false;
                int x, index;
                ArrayList l;
                CAENRFIDTag reply;
                CAENRFIDNotify notify;
                ArrayList newtags = new ArrayList();
                try
                {
                    while (loop)
                    {
                        if (IsFramed)
                        {
                            try
                            {
                                // Returns at most one tag per call. The timeout flag is set
                                // through the out parameter even when a tag is also returned.
                                reply = mBuffer.getFramedTag(TheSource, ThereIsRSSI, ThereIsTID, IsCompact,
                                                             ThereIsXPC, ThereIsPC, out timeout);
                            }
                            catch (ThreadAbortException)
                            {
                                // An abort leaves the loop. Either the code after the loop or the
                                // outer catch then clears InventoryInProgress.
                                break;
                            }
                            catch (Exception)
                            {
                                // Any other read error skips this pass without firing an event and
                                // polls again.
                                continue;
                            }


                            // Clearing loop does not cut the pass short, so a tag that came with
                            // the timeout is still reported before the loop ends.
                            if (timeout)
                            {
                                loop = false;
                            }

                            // A null tag skips the event, so in framed mode the event fires only
                            // with exactly one tag.
                            if (reply == null)
                            {
                                continue;
                            }

                            // The fixed values 4 and 1 are passed to every notify built here, and
                            // the same call is used in the unframed path below.
                            notify = new CAENRFIDNotify(reply.GetId(), TheSource.GetName(),
                                          reply.GetLength(), (short)4, 1,
                                          reply.GetTimeStamp(), reply.GetRSSI(),
                                          reply.GetTID(), reply.GetReadPoint(), reply.GetXPC(), reply.GetPC());
                            newtags.Add(notify);
                        }
                        else
                        {
                            // Any failed receive, pid check or command check simply polls again,
                            // and only a timeout reported by getNotFramedTags ends this path.
                            packetOk = mBuffer.GetPacket();
                            if (!packetOk) continue;
                            packetOk = mBuffer.CheckHeader(HeaderID);
                            if (!packetOk) continue;
                            packetOk = mBuffer.CheckCommand((short)Commands.NEWRAWREADID_COMMAND);
                            if (!packetOk) continue;
                            // One unframed packet can hold many tags, and the list may also be
                            // empty.
                            l = mBuffer.getNotFramedTags(TheSource, ThereIsRSSI, ThereIsTID, out timeout);

                            if (timeout)
                            {
                                loop = false;
                            }

                            index = l.Count;
                            if (index > 0)
                            {
                                for (x = 0; x < index; x++)
                                {
                                    // Reading index 0 and then removing it drains the list from
                                    // the front, so notifies are added in the order the reader
                                    // reported the tags.
                                    reply = (CAENRFIDTag)l[0];
                                    l.RemoveAt(0);
                                    notify = new CAENRFIDNotify(reply.GetId(), TheSource.GetName(),
                                                  reply.GetLength(), (short)4, 1,
                                                  reply.GetTimeStamp(), reply.GetRSSI(),
                                                  reply.GetTID(), reply.GetReadPoint(), reply.GetXPC(), reply.GetPC());
                                    newtags.Add(notify);
                                }


                            }
                        }
                        CAENRFIDEventArgs args;
                        // In the unframed path a pass with no tags still fires the event, with
                        // null args, so handlers receive null on such passes.
                        if (newtags.Count == 0)
                        {
                            args = null;
                        }
                        else
                        {
                            args = new CAENRFIDEventArgs(newtags);
                        }
                        TheReader.fireCAENRFIDEvent(args);
                        // Emptying the list after firing keeps tags from one pass out of the next
                        // pass's event.
                        newtags.Clear();


                    }
                    // InventoryInProgress is reset under the mutex on a normal exit, an abort and
                    // an error (such as a failing event handler), so another inventory can start.
                    TheReader.InventoryMutex.WaitOne();
                    TheReader.InventoryInProgress = false;
                    TheReader.InventoryMutex.ReleaseMutex();

                }
                catch (Exception)
                {
                    // This catch covers exceptions from event handlers and the unframed reads, and
                    // it makes sure the in-progress flag is cleared even when the loop fails.
                    TheReader.InventoryMutex.WaitOne();
                    TheReader.InventoryInProgress = false;
                    TheReader.InventoryMutex.ReleaseMutex();
                }

            }
        }
        #endregion

        #region IOBuffer
        /// <summary>
        /// This class helps to manage the packets sent by the onboard Picc
        /// </summary>
        private partial class IOBuffer
        {
            /// <summary>
            /// OBuffer holds the request being built. It is null until AddHeader runs, so every Add
            /// method needs AddHeader to be called first.
            /// </summary>
            private ByteBuffer OBuffer;
            private ByteBuffer IBuffer;
            private short m_pid;
            private DataProvider m_data_provider;
            public IOBuffer(DataProvider data_provider)
            {
                m_data_provider = data_provider;
            }
            /// <summary>
            /// Method used to add the header on a packet The real header is added on the send packed!!! This use only to reserve bytes
            /// </summary>
            /// <returns></returns>
            public short AddHeader()
            {
                // As a short, -32767 is 0x8001, written as the first two bytes of the packet.
                const short start = -32767;
                // These hex digits evaluate to 0x5358 (21336), and putInt writes it in the four
                // bytes after the pid.
                const int Sync = 5 * 16 * 16 * 16 + 3 * 16 * 16 + 5 * 16 + 8;
                // The pid is taken from the data provider and returned, so the caller can match
                // the reply with CheckHeader.
                m_pid = m_data_provider.NextPid;
                // Allocates the header plus exactly 8 more bytes, enough for the one command AVP
                // that AddCommand writes without growing the buffer.
                OBuffer = ByteBuffer.allocate(HEADER_SIZE + 8);
                OBuffer.putShort(start);
                OBuffer.putShort(m_pid);
                OBuffer.putInt(Sync);
                // Bytes 0 to 7 hold start, pid and sync. The gap up to HEADER_SIZE holds the
                // length that SetPacketLength later writes at offset 8.
                OBuffer.position(HEADER_SIZE);	/* First AVP */
                return (m_pid);
            }

            protected internal short getAVPPid()
            {
                return m_data_provider.getAVPPid();
            }
            /// <summary>
            /// Method used to inform the picc that we want to abort the current packet
            /// </summary>
            protected internal void addAbort()
            {
                // Replaces the whole output buffer with this one byte, so any packet built so far
                // is discarded.
                byte[] data = {0xAB};
                OBuffer = ByteBuffer.allocate(data.Length);
                OBuffer.put(data);

            }

            /* AVP CMD */

            /// <summary>
            /// This class add the command AVP
            /// </summary>
            /// <param name="c">Command</param>
            /// <returns></returns>
            public short AddCommand(short c)
            {
                // Writes 2 reserved bytes, the 2-byte link of 8, the 2-byte type and the 2-byte
                // command, filling the 8 bytes that AddHeader left free. There is no room for a
                // second command AVP.
                const short reserved = 0;
                const short AVPLink = 8;
                const short AVPType = (short)AVPCommands.AVP_COMMAND;
                OBuffer.putShort(reserved);
                OBuffer.putShort(AVPLink);
                OBuffer.putShort(AVPType);
                OBuffer.putShort(c);
                return (8);
            }

            /* GENERIC AVPs */

            /// <summary>
            /// This class add the generic short AVP 
            /// </summary>
            /// <param name="AVPType">Type of short AVP</param>
            /// <param name="value">value of th AVP</param>
            /// <returns></returns>
            protected internal short AddShortAVP(short AVPType, short value)
            {
                // The buffer is grown by copying into a new array 8 bytes larger. Writing starts
                // at the old capacity, which works because each earlier Add filled its buffer
                // exactly.
                int size = OBuffer.capacity();
                byte[] data2 = OBuffer.array();
                byte[] data = new byte[size + 8];
                Array.Copy(data2, 0, data, 0, data2.Length);
                // Wrapping the new array replaces OBuffer, so any position set on the old buffer
                // is lost and has to be set again on the next line.
                OBuffer = ByteBuffer.wrap(data);
                OBuffer.position(size);
                const short reserved = 0;
                OBuffer.putShort(reserved);
                const short AVPLink = 8;
                OBuffer.putShort(AVPLink);
                OBuffer.putShort(AVPType);
                OBuffer.putShort(value);
                // The returned 8 (a 6-byte header and a 2-byte value) matches the link written
                // above, and the caller adds it to the packet length.
                return (8);
            }

            /// <summary>
            /// This class add the generic int AVP 
            /// </summary>
            /// <param name="value">value of the AVP</param>
            /// <returns></returns>
            protected internal short AddIntAVP(short AVPType, int value)
            {
                int size = OBuffer.capacity();
                byte[] data2 = OBuffer.array();
                // The six header bytes of reserved, link and type, then a four-byte int.
                byte[] data = new byte[size + AVP_HEADERSIZE + 4];
                Array.Copy(data2, 0, data, 0, data2.Length);
                OBuffer = ByteBuffer.wrap(data);
                OBuffer.position(size);
                const short reserved = 0;
                OBuffer.putShort(reserved);
                // Here the link and the returned size are both AVP_HEADERSIZE + 4, so the length
                // the reader sees and the length the caller adds stay equal.
                short AVPLink = AVP_HEADERSIZE + 4;
                OBuffer.putShort(AVPLink);
                OBuffer.putShort(AVPType);
                OBuffer.putInt(value);
                return AVP_HEADERSIZE + 4;
            }

            /// <summary>
            /// This class add the generic string AVP 
            /// </summary>
            /// <param name="value">value of the AVP</param>
            /// <returns></returns>
            protected internal short AddStringAVP(short AVPType, string value)
            {
                // Adds a string AVP sized as the character count + 1 zero terminator + the AVP
                // header. For "Source_0" that is 8 + 1 + 6 = 15 bytes, with a link of 15.
                int size = OBuffer.capacity();
                byte[] strbyte;
                byte[] data2 = OBuffer.array();
                byte[] data = new byte[size + value.Length + 1 + AVP_HEADERSIZE];
                Array.Copy(data2, 0, data, 0, data2.Length);
                OBuffer = ByteBuffer.wrap(data);
                OBuffer.position(size);
                const short reserved = 0;
                OBuffer.putShort(reserved);
                short AVPLink = (short)(value.Length + 1 + AVP_HEADERSIZE);
                OBuffer.putShort(AVPLink);
                OBuffer.putShort(AVPType);
                // The UTF-8 bytes are written first, then a single zero byte, which is the +1
                // counted in the size and the link.
                strbyte = System.Text.Encoding.UTF8.GetBytes(value);
                OBuffer.put(strbyte);
                OBuffer.put((byte)0);
                return ((short)(value.Length + 1 + AVP_HEADERSIZE));
            }

            /// <summary>
            /// This class add the generic data AVP 
            /// </summary>
            /// <param name="value">value of the AVP</param>
            /// <returns></returns>
            protected internal short AddDataAVP(short AVPType, byte[] value)
            {

                // The value is copied as raw bytes with no terminator, so the size is value.Length
                // + AVP_HEADERSIZE. An 8-byte array takes 14 bytes.
                int size = OBuffer.capacity();
                byte[] data2 = OBuffer.array();
                byte[] data = new byte[size + value.Length + AVP_HEADERSIZE];
                Array.Copy(data2, 0, data, 0, data2.Length);
                OBuffer = ByteBuffer.wrap(data);
                OBuffer.position(size);
                const short reserved = 0;
                OBuffer.putShort(reserved);
                short AVPLink = (short)(value.Length + AVP_HEADERSIZE);
                OBuffer.putShort(AVPLink);
                OBuffer.putShort(AVPType);
                OBuffer.put(value);
                return ((short)(value.Length + AVP_HEADERSIZE));
            }

            /// <summary>
            /// Modify the packet length that currently
            /// it's defined during the reserving of the packet
            /// using the 'AddHeader' method. This is usefull to reserve
            /// the number of AVP without any worry about the real buffer allocation
            /// </summary>
            /// <param name="l"></param>
            protected internal void SetPacketLength(short l)
            {
                // Writes the total length as a short at offset 8 and leaves the position at 10. It
                // should therefore run after every Add call, because a later put would overwrite
                // header bytes.
                OBuffer.position(8);
                OBuffer.putShort(l);

            }

        }
        #endregion
    }
}
