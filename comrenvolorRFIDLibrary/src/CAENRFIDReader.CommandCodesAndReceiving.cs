/*
 * Holds the numeric codes the reader class uses: command codes, attribute (AVP) type codes, their
 * EPC Class1 Gen2 aliases, protocol ids and configuration-parameter ids. It also holds the receive
 * side of DataProvider. Serial data events and a self-rearming asynchronous TCP read chain deliver
 * incoming bytes. Each handler first copies the forced-abort flag under its own mutex. In normal
 * mode it passes the bytes to UpdateRowBuffer while holding m_rx_mutex. In forced-abort mode it
 * sets m_continuosDataStreaming and only scans the bytes for the abort result sequence.
 * UpdateCache cuts complete frames out of global_rx_rowbuffer and files them in PacketCache by
 * source id, keeping any incomplete tail for a later pass.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using com.renvolor.RFIDLibrary.Data;
using System.IO.Ports;
using System.Net.Sockets;

namespace com.renvolor.RFIDLibrary
{
    public partial class CAENRFIDReader : IDisposable
    {
        #region Enum
        /// <summary>
        /// One code space written in both hex and decimal, so the decimal entries fall between
        /// their hex neighbours: 100 is 0x64, 150 is 0x96 and 186 is 0xBA. Some numbers are unused,
        /// such as 0xA6, 0xAB and 0xAF. The enum does not stop two names sharing a value, so check
        /// the whole list before adding an entry.
        /// </summary>
        protected internal enum Commands
        {
            RAWREADID_COMMAND = 0x12,
            NEWRAWREADID_COMMAND = 0x13,
            ADDREADTRIGGER_COMMAND = 0x3F,
            ADDNOTIFYTRIGGER_COMMAND = 0x40,
            REMOVEREADTRIGGER_COMMAND = 0x41,
            REMOVENOTIFYTRIGGER_COMMAND = 0x42,
            ALLOCATETRIGGER_COMMAND = 0x49,
            DEALLOCATETRIGGER_COMMAND = 0x4A,
            ALLOCATECHANNEL_COMMAND = 0x53,
            DEALLOCATECHANNEL_COMMAND = 0x54,
            ADDSOURCETOCHANNEL_COMMAND = 0x5D,
            REMOVESOURCEFROMCHANNEL_COMMAND = 0x5E,
            ADDREADPOINT_COMMAND = 0x5F,
            REMOVEREADPOINT_COMMAND = 0x60,
            SETPOWER_COMMAND = 100,
            READTAG_COMMAND = 110,
            WRITETAG_COMMAND = 0x6F,
            LOCKTAG_COMMAND = 0x70,
            SETMODULATION_COMMAND = 0x72,
            GETPOWER_COMMAND = 0x73,
            SETPROTOCOL_COMMAND = 0x74,
            CHECKREADPOINTSTATE = 0x76,
            CHECKSOURCEINCHANNEL_COMMAND = 0x77,
            CHECKREADPOINTINSOURCE_COMMAND = 120,
            GETPROTOCOL_COMMAND = 0x79,
            SETNETWORK_COMMAND = 0x7A,
            DE_SBCTRL_COMMAND = 0x7B,
            GETEXBIT_COMMAND = 0x7D,
            GETFWRELEASE_COMMAND = 0x7C,
            PROGRAMID_COMMAND = 0x7E,
            KILLTAG_COMMAND = 0x7F,
            RFONOFF_COMMAND = 0x80,
            GETMODULATION_COMMAND = 0x81,
            BLOCKWRITETAG_COMMAND = 130,
            SETRS232_COMMAND = 0x83,
            SETDATETIME_COMMAND = 0x84,
            GROUPSELUNSEL_COMMAND = 0x85,
            GETIO_COMMAND = 0x86,
            SETIO_COMMAND = 0x87,
            SETIODIRECTION_COMMAND = 0x88,
            GETIODIRECTION_COMMAND = 0x89,
            SETSOURCECONFIG_COMMAND = 0x8A,
            GETSOURCECONFIG_COMMAND = 0x8B,
            GETTRIGGERS_COMMAND = 140,
            GETCHANNELS_COMMAND = 0x8D,
            CHECKSOURCEINTRIGGER_COMMAND = 0x8E,
            CHECKTRIGGERINCHANNEL_COMMAND = 0x8F,
            CHECKCHANNELINTRIGGER_COMMAND = 0x90,
            SETEVENTMODE_COMMAND = 0x91,
            GETEVENTMODE_COMMAND = 0x92,
            FIRMWAREUPGRADE_COMMAND = 0x93,
            EPC119PROGRAMID_COMMAND = 0x94,
            G2PROGRAMID_COMMAND = 0x95,
            G2READTAG_COMMAND = 150,
            G2WRITETAG_COMMAND = 0x97,
            G2LOCKTAG_COMMAND = 0x98,
            G2KILLTAG_COMMAND = 0x99,
            G2QUERYTAG_COMMAND = 0x9A,
            G2SETQ_COMMAND = 0x9B,
            G2GETQ_COMMAND = 0x9C,
            G2QUERYACK_COMMAND = 0x9D,
            GETREADERINFO_COMMAND = 0x9E,
            SETLBTMODE_COMMAND = 0x9F,
            GETLBTMODE_COMMAND = 160,
            SETRFREGULATION_COMMAND = 0xA1,
            GETRFREGULATION_COMMAND = 0xA2,
            SETCHANNEL_COMMAND = 0xA3,
            GETCHANNEL_COMMAND = 0xA4,
            RESETSESSION_COMMAND = 0xA5,
            GETCHANNELDATA_COMMAND = 0xA7,
            G2CUSTOMCMD_COMMAND = 0xA8,
            GETCHANNELSTATUS_COMMAND = 0xA9,
            SETREADEROPTIONS_COMMAND = 170,
            SETADMINPWD_COMMAND = 0xAC,
            LOGIN_COMMAND = 0xAD,
            LOGOUT_COMMAND = 0xAE,
            GETBUFFEREDDATA_COMMAND = 0xB0,
            G2LOCKBLOCKPERMABLOCK_COMMAND = 0xB1,
            G2READBLOCKPERMALOCK_COMMAND = 0xB2,
            CMD_SAVE_SETTINGS_COMMAND = 0xB3,
            MATCHRFIMPEDANCE_COMMAND = 180,
            PRINTSCREEEN_COMMAND = 0xB5,
            GET_BATTERY_LEVEL_COMMAND = 0xB6,
            GET_BUFFERSIZE_COMMAND = 0xB7,
            CLEARBUFFER_COMMAND = 0xB8,
            UNTRACEABLE_COMMAND = 0xB9,
            AUTHENTICATE_COMMAND = 186
        }

        /// <summary>
        /// The listing is not in numeric order: AVP_EVENTTYPE 14 comes after AVP_TAGIDLENGTH 15,
        /// and AVP_CONFIGPARAMETER 0x6a comes before AVP_IOREGISTER 0x69. AVP_SOURCE_NAME at 0xfb
        /// stands far from the rest. These numbers are separate from Commands, where 150 means
        /// G2READTAG_COMMAND while here it is AVP_SETPOWER.
        /// </summary>
        protected internal enum AVPCommands
        {
            AVP_COMMAND = 1,
            AVP_RESULT = 2,
            AVP_TIMESTAMP = 0x10,
            AVP_TAGIDLENGTH = 15,
            AVP_EVENTTYPE = 14,
            AVP_TAGID = 0x11,
            AVP_TAGTYPE = 0x12,
            AVP_SETPOWER = 150,
            AVP_TAG_VALUE = 0x4d,
            AVP_TAGADDRESS = 0x4e,
            AVP_LENGTH = 80,
            AVP_MODULATION = 0x51,
            AVP_GETPOWER = 0x52,
            AVP_VSWR = 0x53,
            AVP_PROTOCOL_NAME = 0x54,
            AVP_READPOINT_STATUS = 0x56,
            AVP_BOOLEAN = 0x57,
            AVP_IPADDRESS = 0x58,
            AVP_IPNETMASK = 0x59,
            AVP_IPGATEWAY = 90,
            AVP_DE_SBENA = 0x5b,
            AVP_GETFWRELEASE = 0x5c,
            AVP_EXBIT_STATUS = 0x5d,
            AVP_EPCPWD = 0x5e,
            AVP_RFONOFF = 0x5f,
            AVP_BAUDRATE = 0x60,
            AVP_DATABIT = 0x61,
            AVP_STOPBITS = 0x62,
            AVP_PARITY = 0x63,
            AVP_FLOWCONTROL = 100,
            AVP_DATETIME = 0x65,
            AVP_SELUNSEL_OP = 0x66,
            AVP_BYTEMASK = 0x67,
            AVP_CONFIGPARAMETER = 0x6a,
            AVP_IOREGISTER = 0x69,
            AVP_CONFIGVALUE = 0x6b,
            AVP_READPOINT_NAME = 0x22,
            AVP_SOURCE_NAME = 0xfb,
            AVP_CHANNEL_NAME = 30,
            AVP_CHANNEL_ADDRESS = 0x1f,
            AVP_TRIGGER_NAME = 0x20,
            AVP_TRIGGER_TYPE = 0x21,
            AVP_NUMBEROFTRIGGERS = 0x6c,
            AVP_NUMBEROFCHANNELS = 0x6d,
            AVP_EVENTMODE = 110,
            AVP_UPGRADETYPE = 0x6f,
            AVP_UPGRADEARG = 0x70,
            AVP_MEMBANCK = 0x71,
            AVP_PAYLOAD = 0x72,
            AVP_G2PWD = 0x73,
            AVP_G2NSI = 0x74,
            AVP_G2Q = 0x75,
            AVP_READERINFO = 0x76,
            AVP_RF_REGULATION = 0x77,
            AVP_RFCHANNEL = 120,
            AVP_SUBCMD = 0x79,
            AVP_RSSI = 0x7a,
            AVP_OPTION = 0x7b,
            AVP_XPC = 0x7c,
            AVP_PC = 0x7d,
            AVP_PHASE = 0x7e,
            AVP_TERMINAL_TYPE = 0x7f,
            AVP_BATTERY_LEVEL = 0x80,
            AVP_LONG_LENGTH = 0x81,
            AVP_LONG_ADDRESS = 130
        }

        /// <summary>
        /// Every entry takes its number from Commands, so a cast between the two enums keeps the
        /// code. For example, COMMAND_READ is G2READTAG_COMMAND, 150, and COMMAND_AUTHENTICATE is
        /// AUTHENTICATE_COMMAND, 186. Changing a Commands value moves the matching entry here as
        /// well.
        /// </summary>
        protected internal enum Command_EPC_C1G2
        {
            COMMAND_PROGRAM_NSI = Commands.G2PROGRAMID_COMMAND,
            COMMAND_READ = Commands.G2READTAG_COMMAND,
            COMMAND_WRITE = Commands.G2WRITETAG_COMMAND,
            COMMAND_LOCK = Commands.G2LOCKTAG_COMMAND,
            COMMAND_KILL = Commands.G2KILLTAG_COMMAND,
            COMMAND_QUERY = Commands.G2QUERYTAG_COMMAND,
            COMMAND_QUERY_ACK = Commands.G2QUERYACK_COMMAND,
            COMMAND_BLOCK_PERMALOCK = Commands.G2LOCKBLOCKPERMABLOCK_COMMAND,
            COMMAND_BLOCK_PERMALOCK_READ = Commands.G2READBLOCKPERMALOCK_COMMAND,
            COMMAND_UNTRACEABLE = Commands.UNTRACEABLE_COMMAND,
            COMMAND_AUTHENTICATE = Commands.AUTHENTICATE_COMMAND
        }

        /// <summary>
        /// Aliases of AVPCommands values, except ATTRIBUTE_CONTROLDATA, which has its own number.
        /// For example, ATTRIBUTE_EPC is AVP_TAGID, 0x11, and ATTRIBUTE_NBYTE is AVP_LENGTH, 80.
        /// </summary>
        protected internal enum AVP_EPC_C1G2
        {
            ATTRIBUTE_LENGTH = AVPCommands.AVP_TAGIDLENGTH,
            ATTRIBUTE_EPC = AVPCommands.AVP_TAGID,
            ATTRIBUTE_TAGARRAY = AVPCommands.AVP_TAG_VALUE,
            ATTRIBUTE_ADDRESS = AVPCommands.AVP_TAGADDRESS,
            ATTRIBUTE_NBYTE = AVPCommands.AVP_LENGTH,
            ATTRIBUTE_MEMBANK = AVPCommands.AVP_MEMBANCK,
            ATTRIBUTE_LOCK_PAYLOAD = AVPCommands.AVP_PAYLOAD,
            ATTRIBUTE_PASSWORD = AVPCommands.AVP_G2PWD,
            ATTRIBUTE_NSI = AVPCommands.AVP_G2NSI,
            // No other attribute uses 131; it carries the control word of Untraceable and Authenticate.
            ATTRIBUTE_CONTROLDATA = 131,
            ATTRIBUTE_SOURCE = AVPCommands.AVP_SOURCE_NAME
        }

        protected internal enum Proto
        {
            PROTO_ISO180006B = 0,
            PROTO_EPCC1G1 = 1,
            PROTO_ISO180006A = 2,
            PROTO_EPCC1G2 = 3,
            PROTO_MULTI = 4,
            PROTO_EPC119 = 5
        }

        /// <summary>
        /// The numbers skip 9, 11, 12 and 14, so each entry states its value explicitly, and a new
        /// entry must not reuse a listed number.
        /// </summary>
        protected internal enum Config
        {
            CONFIG_READCYCLE = 0,
            CONFIG_OBSERVEDTHRESHOLD = 1,
            CONFIG_LOSTTHRESHOLD = 2,
            CONFIG_G2_Q_VALUE = 3,
            CONFIG_G2_SESSION = 4,
            CONFIG_G2_TARGET = 5,
            CONFIG_G2_SELECTED = 6,
            CONFIG_ISO18006B_DESB = 7,
            CONFIG_DWELL_TIME = 8,
            CONFIG_INV_COUNT = 10,
            CONFIG_TID_LENGTH = 13,
            CONFIG_QUIETTIME = 15
        }
        #endregion

        #region DataProvider
        private partial class DataProvider
        {
            /// <summary>
            /// Walks global_rx_rowbuffer from the front, cutting out each complete frame and adding
            /// it to PacketCache. When the walk stops, the buffer is replaced by its unconsumed
            /// tail so the next pass starts at a frame boundary. A frame is recognised in one of
            /// two ways: by a marker pattern, or by a zero first short followed by a positive
            /// length.
            /// </summary>
            private void UpdateCache()
            {
                int start_index = 0;
                short SourceID, totpacketlen;
                byte[] destData;
                // Both branches read up to start_index + 5, so the scan stops once fewer than
                // seven bytes remain. Those bytes are kept by the compaction at the end.
                while (start_index + 6 < global_rx_rowbuffer.Length)
                {
                    // Marker form: byte 0 is 0, byte 1 is 1, and bytes 4 and 5 are 0. The frame
                    // length is in the last two bytes of the HEADER_SIZE-byte header, not at
                    // offset 2.
                    if (global_rx_rowbuffer[start_index] == 0 && global_rx_rowbuffer[start_index + 1] == 1 && global_rx_rowbuffer[start_index + 4] == 0 && global_rx_rowbuffer[start_index + 5] == 0)
                    {
                        if (start_index + HEADER_SIZE < global_rx_rowbuffer.Length)
                        {
                            tmp_ByteBuffer = ByteBuffer.wrap(global_rx_rowbuffer);
                            tmp_ByteBuffer.position(start_index + HEADER_SIZE - 2);
                            totpacketlen = tmp_ByteBuffer.getShort();
                            // A zero length is treated as an 18-byte frame.
                            if (totpacketlen == 0)
                            {
                                totpacketlen = 0x12;
                            }
                            // A length under 4 cannot hold even the length field itself, so this
                            // position is taken as noise and the scan moves on one byte.
                            if (totpacketlen < 4)
                            {
                                start_index += 1;
                                continue;
                            }
                            // The frame is not fully received yet. For example, if a 40-byte frame
                            // starts at index 10 of a 30-byte buffer, only 20 bytes remain, so
                            // those 20 bytes become the new buffer and the method returns to wait
                            // for more data.
                            if (totpacketlen > global_rx_rowbuffer.Length - start_index)
                            {
                                // When start_index is 0 the buffer already begins at the frame, so
                                // no copy is needed.
                                if (start_index != 0)
                                {
                                    destData = new byte[global_rx_rowbuffer.Length - start_index];
                                    Array.Copy(global_rx_rowbuffer, start_index, destData, 0, global_rx_rowbuffer.Length - start_index);
                                    global_rx_rowbuffer = new byte[destData.Length];
                                    Array.Copy(destData, 0, global_rx_rowbuffer, 0, destData.Length);
                                }
                                return;
                            }
                            destData = new byte[totpacketlen];
                            Array.Copy(global_rx_rowbuffer, start_index, destData, 0, totpacketlen);
                            tmp_ByteBuffer = ByteBuffer.wrap(destData);
                            tmp_ByteBuffer.position(2);
                            // In the marker form the source id is the short at offset 2 of the
                            // frame.
                            SourceID = tmp_ByteBuffer.getShort();
                            Queue q = new Queue();
                            q.Enqueue(tmp_ByteBuffer);
                            // A new queue is created for this id every time; unlike the
                            // zero-source branch below, no existing entry is looked up first.
                            PacketCache.Add(SourceID, q);
                            start_index += totpacketlen;
                        }
                        else
                        {
                            // The header itself is not complete, so the partial bytes are kept and
                            // the method waits for more data.
                            if (start_index != 0)
                            {
                                destData = new byte[global_rx_rowbuffer.Length - start_index];
                                Array.Copy(global_rx_rowbuffer, start_index, destData, 0, global_rx_rowbuffer.Length - start_index);
                                global_rx_rowbuffer = new byte[destData.Length];
                                Array.Copy(destData, 0, global_rx_rowbuffer, 0, destData.Length);
                            }
                            return;
                        }
                    }
                    else
                    {
                        tmp_ByteBuffer = ByteBuffer.wrap(global_rx_rowbuffer);
                        tmp_ByteBuffer.position(start_index);
                        SourceID = tmp_ByteBuffer.getShort();
                        totpacketlen = tmp_ByteBuffer.getShort();
                        // Second form: the first short is zero and the second is a positive
                        // length. With any other values this offset is not a frame start, and the
                        // scan moves on one byte.
                        if (SourceID == 0 && totpacketlen > 0)
                        {
                            if (totpacketlen > global_rx_rowbuffer.Length - start_index)
                            {
                                if (start_index != 0)
                                {
                                    destData = new byte[global_rx_rowbuffer.Length - start_index];
                                    Array.Copy(global_rx_rowbuffer, start_index, destData, 0, global_rx_rowbuffer.Length - start_index);
                                    global_rx_rowbuffer = new byte[destData.Length];
                                    Array.Copy(destData, 0, global_rx_rowbuffer, 0, destData.Length);
                                }
                                return;
                            }
                            destData = new byte[totpacketlen];
                            Array.Copy(global_rx_rowbuffer, start_index, destData, 0, totpacketlen);
                            tmp_ByteBuffer = ByteBuffer.wrap(destData);
                            // These frames all carry source 0 on the wire and are filed under
                            // InventoryWPID instead. They are appended to that id's queue, so
                            // several frames can wait there in arrival order.
                            SourceID = InventoryWPID;
                            Queue q;
                            bool contained = PacketCache.TryGetValue(SourceID, out q);
                            if (!contained)
                            {
                                q = new Queue();
                                q.Enqueue(tmp_ByteBuffer);
                                PacketCache.Add(SourceID, q);
                            }
                            else
                            {
                                q.Enqueue(tmp_ByteBuffer);
                                PacketCache[SourceID] = q;
                            }
                            start_index += totpacketlen;
                        }
                        else
                        {
                            start_index += 1;
                        }
                    }
                }
                // Drops the consumed bytes. For example, after a 20-byte frame is cut from a
                // 25-byte buffer, start_index is 20, the loop stops because 26 is not below 25,
                // and the 5 leftover bytes become the new buffer.
                if (start_index != 0)
                {
                    destData = new byte[global_rx_rowbuffer.Length - start_index];
                    Array.Copy(global_rx_rowbuffer, start_index, destData, 0, global_rx_rowbuffer.Length - start_index);
                    global_rx_rowbuffer = new byte[destData.Length];
                    Array.Copy(destData, 0, global_rx_rowbuffer, 0, destData.Length);
                }
            }

            /// <summary>
            /// Injects a synthetic 8-byte frame through the same path as received data, while
            /// holding m_rx_mutex like the receive handlers do. Its first two bytes are zero, which
            /// matches the SourceID == 0 test in UpdateCache's second branch. Byte 3, read as the
            /// low byte of the second short, gives a length of 8, the message's own size.
            /// </summary>
            public void EmulateAbort()
            {
                m_rx_mutex.WaitOne();
                byte[] message = new byte[8];
                message[3] = 0x08;
                message[5] = 0x02;
                UpdateRowBuffer(message, 8);
                m_rx_mutex.ReleaseMutex();

            }

            /// <summary>
            /// Serial receive handler. It reads every byte the port reports as available in a
            /// single Read call, while holding m_rx_mutex.
            /// </summary>
            public void OnSerialDataReceived(object sender, SerialDataReceivedEventArgs args)
            {
                byte[] destData = null;
                int numberOfBytesRead = 0;
                bool local_serial_enableForcedAbort = false;

                // The flag is copied once, so a change during this call does not affect how these
                // bytes are handled.
                m_enableForcedAbortMutex.WaitOne();
                local_serial_enableForcedAbort = m_enableForceAbort;
                m_enableForcedAbortMutex.ReleaseMutex();

                try
                {
                    m_rx_mutex.WaitOne();
                    numberOfBytesRead = m_serial_port.BytesToRead;
                    if (numberOfBytesRead != 0)
                    {
                        destData = new byte[numberOfBytesRead];
                        m_serial_port.Read(destData, 0, numberOfBytesRead);
                        // In forced-abort mode the bytes go to parseAbortStream only and never
                        // reach the row buffer, so they are not parsed as frames.
                        if (local_serial_enableForcedAbort)
                        {
                            m_abortMatchedMutex.WaitOne();
                            m_continuosDataStreaming = true;
                            m_abortMatchedMutex.ReleaseMutex();
                            parseAbortStream(destData, numberOfBytesRead, this);
                            // The finally block still runs on this return and releases m_rx_mutex.
                            return;
                        }
                        else
                        {
                            UpdateRowBuffer(destData, numberOfBytesRead);
                        }
                    }
                }
                finally
                {
                    m_rx_mutex.ReleaseMutex();
                }
            }

            /// <summary>
            /// Completion callback of the TCP read chain. The DataProvider arrives as AsyncState.
            /// The callback handles one chunk from m_tcp_read_buffer and then starts the next read
            /// with itself as the callback, so one BeginRead keeps the reading going until the
            /// stream stops.
            /// </summary>
            public static void TcpStreamReadCallBack(IAsyncResult ar)
            {
                // Set once m_rx_mutex is taken, so the finally block releases only a mutex this
                // thread owns.
                bool m_rx_mutex_release = false;

                DataProvider dp = (DataProvider)ar.AsyncState;
                int numberOfBytesRead;
                bool local_tcp_enableForcedAbort = false;

                dp.m_enableForcedAbortMutex.WaitOne();
                local_tcp_enableForcedAbort = dp.m_enableForceAbort;
                dp.m_enableForcedAbortMutex.ReleaseMutex();

                // Returning here issues no new BeginRead, so the chain ends.
                if (!dp.m_tcp_stream.CanRead) return;

                try
                {
                    numberOfBytesRead = dp.m_tcp_stream.EndRead(ar);
                    // Zero bytes means the reader closed the connection, so the read chain ends.
                    if (numberOfBytesRead == 0) return;
                    // The abort path never takes m_rx_mutex, so the flag stays false and the
                    // finally block releases nothing.
                    if (local_tcp_enableForcedAbort)
                    {
                        dp.m_abortMatchedMutex.WaitOne();
                        dp.m_continuosDataStreaming = true;
                        dp.m_abortMatchedMutex.ReleaseMutex();
                        parseAbortStream(dp.m_tcp_read_buffer, numberOfBytesRead, dp);
                        m_rx_mutex_release = false;
                        return;
                    }
                    else
                    {
                        dp.m_rx_mutex.WaitOne();
                        m_rx_mutex_release = true;
                        dp.UpdateRowBuffer(dp.m_tcp_read_buffer, numberOfBytesRead);
                    }
                }
                catch
                {
                    // A failure from EndRead comes before the mutex is taken, one from
                    // UpdateRowBuffer after; the flag tells the finally block which.
                }
                finally
                {
                    if (m_rx_mutex_release)
                    {
                        dp.m_rx_mutex.ReleaseMutex();
                    }
                    m_rx_mutex_release = true;
                }
                // The next read writes into the same m_tcp_read_buffer, so it starts only after
                // this chunk has been handled. It also runs after an exception was swallowed
                // above, so one failed chunk does not end the chain.
                try
                {
                    dp.m_tcp_stream.BeginRead(dp.m_tcp_read_buffer, 0, dp.m_tcp_read_buffer.Length, new AsyncCallback(TcpStreamReadCallBack), dp);
                }
                catch
                {
                }
            }
            
            /// <summary>
            /// Matches incoming bytes against m_abort_avp_result one byte at a time. The position
            /// in the sequence is kept in m_abort_avp_result_index between calls, so a sequence
            /// split across two reads is still found. The serial handler passes its own array here.
            /// </summary>
            private static void parseAbortStream(byte[] m_tcp_read_buffer, int numberOfBytesRead, DataProvider dp)
            {
                for (int count = 0; count < numberOfBytesRead; count++)
                {
                    if (m_tcp_read_buffer[count] == dp.m_abort_avp_result[dp.m_abort_avp_result_index])
                    {
                        // On the last byte of the sequence the match is flagged under
                        // m_abortMatchedMutex, and the rest of this chunk is not scanned.
                        if (dp.m_abort_avp_result_index == dp.m_abort_avp_result.Length - 1)
                        {
                            dp.m_abortMatchedMutex.WaitOne();
                            dp.m_abortMatched = true;
                            dp.m_abortMatchedMutex.ReleaseMutex();
                                return;
                        }
                        dp.m_abort_avp_result_index += 1;
                    }
                    else
                    {
                        // On a mismatch the match falls back to the longest end of the bytes seen,
                        // this one included, that starts the sequence, so a match that begins
                        // inside a broken partial match is still found.
                        byte[] sequence = dp.m_abort_avp_result;
                        // For a sequence A B A C with A B A already matched (seen is 3) and B
                        // arriving: k = 3 fails because sequence[2] is A. At k = 2, sequence[1] is
                        // B, and sequence[0] equals sequence[2], so next is 2 and A B counts as
                        // matched. A byte that starts no part of the sequence gives 0.
                        int seen = dp.m_abort_avp_result_index, next = 0;
                        for (int k = seen; k > 0 && next == 0; k--)
                        {
                            bool starts = sequence[k - 1] == m_tcp_read_buffer[count];
                            for (int i = 0; starts && i < k - 1; i++)
                                starts = sequence[i] == sequence[seen - k + 1 + i];
                            if (starts) next = k;
                        }
                        dp.m_abort_avp_result_index = next;
                    }

                }
            }
            

        }
        #endregion

        #region ContinuousReader
        /// <summary>
        /// Signature of a handler that takes a single CAENRFIDEventArgs and returns nothing.
        /// </summary>
        delegate void EventDelegate(CAENRFIDEventArgs e);
        #endregion
    }
}
