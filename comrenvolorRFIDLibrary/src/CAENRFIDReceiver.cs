/*
 * Runs a TCP server on its own thread that accepts one client at a time, reads framed messages and
 * raises CAENRFIDEvent with the tag notifications each frame carries. run reads a 10-byte header,
 * checks its fixed fields and length, then reads the body into IBuffer, whose position is the
 * cursor all the AVP helpers read from and move. A body led by the report-buffer command is parsed
 * with one record layout, any other body with another, and the event fires only when the body ends
 * in a result of status 0. KillServer and Dispose clear the flag that run's listening and reading
 * loops test.
 */
using System;
using System.Text;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.Collections;
using System.Runtime.CompilerServices;
namespace com.renvolor.RFIDLibrary
{
    [Obsolete("This class is obsolete.No longer support.")]
    public class CAENRFIDReceiver : IDisposable
    {
        #region constant
        /// <summary>
        /// Size of the frame header read in state 1: a 2-byte magic, a 2-byte version, a 4-byte
        /// sequence field and a 2-byte frame length, 2+2+4+2 = 10 bytes; the frame length counts
        /// these bytes too, so the body is the frame length minus this.
        /// </summary>
        private const int HEADER_SIZE = 10;
        /// <summary>
        /// Largest payload getStringAVP accepts for a source name; since the last payload byte is
        /// dropped, the text is at most 29 characters.
        /// </summary>
        private const int MAX_CHAR_DESCRIPTION = 30;
	    #endregion

        #region develop
        /// <summary>
        /// Runs run() from construction on; nothing here joins or waits for it.
        /// </summary>
        private Thread m_thread;
        private int Serverport;
        /// <summary>
        /// Holds the header, then the body of the frame being read; its position is the parse
        /// cursor shared by run and every AVP helper, so each helper starts where the previous read
        /// stopped.
        /// </summary>
        private com.renvolor.RFIDLibrary.Data.ByteBuffer IBuffer;
        /// <summary>
        /// Multicast list behind CAENRFIDEvent; the event accessors change it under the instance
        /// lock, while fireCAENRFIDEvent reads it without that lock.
        /// </summary>
        private CAENRFIDEventHandler eventHandlers;
        /// <summary>
        /// Starts true so the thread serves from construction; KillServer clears it and run's
        /// waiting and reading loops stop at their next check.
        /// </summary>
        private bool loop = true;
        /// <summary>
        /// Attribute type codes found in the 2-byte type field of each attribute; the parsing here
        /// uses COMMAND, KILL, RESULT, TIMESTAMP, TAGLENGTH, TAGTYPE, TAGID, SOURCE_NAME, EVENTTYPE
        /// and REPORTBUFFER.
        /// </summary>
        protected internal enum AVPCommands
        {
            AVP_KILL = 0,
            AVP_COMMAND = 1,
            AVP_RESULT = 2,
            AVP_TIMESTAMP = 16,
            AVP_TAGLENGTH = 15,
            AVP_TAGTYPE = 18,
            AVP_TAGID = 17,
            AVP_SETPOWER = 150,
            AVP_TAG_VALUE = 77,
            AVP_TAGADDRESS = 78,
            AVP_LENGTH = 80,
            AVP_MODULATION = 81,
            AVP_GETPOWER = 82,
            AVP_PROTOCOL_NAME = 84,
            AVP_READPOINT_STATUS = 86,
            AVP_BOOLEAN = 87,
            AVP_IPADDRESS = 88,
            AVP_IPNETMASK = 89,
            AVP_IPGATEWAY = 90,
            AVP_GETFWRELEASE = 92,
            AVP_EXBIT_STATUS = 93,
            AVP_EPCPWD = 94,
            AVP_CONFIGPARAMETER = 106,
            AVP_DATETIME = 101,
            AVP_BYTEMASK = 103,
            AVP_IOREGISTER = 105,
            AVP_CONFIGVALUE = 107,
            AVP_READPOINT_NAME = 34,
            AVP_SOURCE_NAME = 251,
            AVP_CHANNEL_NAME = 30,
            AVP_CHANNEL_ADDRESS = 31,
            AVP_TRIGGER_NAME = 32,
            AVP_TRIGGER_TYPE = 33,
            AVP_NUMBEROFTRIGGERS = 108,
            AVP_NUMBEROFCHANNELS = 109,
            AVP_EVENTMODE = 110,
            AVP_UPGRADETYPE = 111,
            AVP_UPGRADEARG = 112,
            AVP_REPORTBUFFER = 117,
            AVP_ADVANCEDREPORTBUFFER = 99,
            AVP_EVENTTYPE = 14
        }
        #endregion

        /// <summary>
        /// The thread starts here, and as a foreground thread it keeps the process alive until run
        /// returns; handlers added after construction receive only events fired after they are
        /// added.
        /// </summary>
        public CAENRFIDReceiver(int Port)
        {
            Serverport = Port;
            m_thread = new Thread(this.run);
            m_thread.Start();
        }
        /// <summary>
        /// The Synchronized accessors lock on the instance, so handlers added and removed from
        /// several threads at once are not lost.
        /// </summary>
        public event CAENRFIDEventHandler CAENRFIDEvent
		{
			[MethodImpl(MethodImplOptions.Synchronized)] 
			add 
			{ 
				eventHandlers += value; 
			}
			[MethodImpl(MethodImplOptions.Synchronized)] 
			remove 
			{ 
				eventHandlers -= value; 
			}
		}
		/// <summary>
		/// Only clears the flag; the socket and listener are released by run's finally once a loop
		/// sees it, and the call does not wait for that.
		/// </summary>
		public void KillServer()
		{
			loop = false;
		}
		private void fireCAENRFIDEvent(CAENRFIDEventArgs e)
		{
            // The handlers are read once, so a last one removed on another thread after the check
            // leaves nothing to call.
            CAENRFIDEventHandler handlers = eventHandlers;
            if (handlers != null)
            {
                handlers(this, e);
            }
		}
        /// <summary>
        /// Each helper reads an attribute laid out as 2 bytes it skips, a 2-byte length counting
        /// those 6 header bytes plus the payload, a 2-byte type and the payload. This one tells
        /// whether the attribute at the cursor has a 2-byte payload and type AVP_KILL, comparing
        /// the type field read into Value, and puts the cursor back whenever it returns; a read
        /// past the buffer throws with the cursor moved.
        /// </summary>
        protected internal bool IsKillCmd()
        {
            int pos;
            short Len;
            pos = IBuffer.position();
            try
            {
                IBuffer.position(pos + 2);
            }
            catch
            {
                throw (new CAENRFIDException("@ AVP_ERROR"));
            }
            try
            {
                Len = IBuffer.getShort(); ;
            }
            catch
            {
                throw (new CAENRFIDException("@ AVP_ERROR"));
            }
            // Payload size: the length field minus the 6 header bytes, e.g. a length of 8 leaves a
            // 2-byte payload.
            Len -= 6;
            if (Len != 2)
            {
                // The cursor is restored so the caller can still parse the same attribute another
                // way.
                IBuffer.position(pos);
                return false;
            }
            short Value;
            try
            {
                Value = IBuffer.getShort();
            }
            catch
            {
                throw (new CAENRFIDException("@ AVP_ERROR"));
            }
            IBuffer.position(pos);
            return Value == (short)AVPCommands.AVP_KILL;
        }
        /// <summary>
        /// True only when the attribute at the cursor is AVP_COMMAND with a 2-byte value equal to
        /// Command. It never throws and never restores the cursor: on true the cursor sits after
        /// the command, ready for the records, and on false it stays where the check stopped, which
        /// is where run's other branch starts parsing.
        /// </summary>
        protected internal bool CheckCommand(short Command)
        {
            short command = 0;
            short val;
            int pos;
            pos = IBuffer.position();
            try
            {
                IBuffer.position(pos + 2);
            }
            catch
            {
                return false;
            }
            try
            {
                val = IBuffer.getShort(); ;
            }
            catch
            {
                return false;
            }
            val -= 6;
            if (val != 2)
            {
                return false;
            }
            short AVPType;
            try
            {
                AVPType = IBuffer.getShort();
            }
            catch
            {
                return false;
            }
            if (AVPType != (short)AVPCommands.AVP_COMMAND)
            {
                return false;
            }
            try
            {
                command = IBuffer.getShort();
            }
            catch
            {
                return false;
            }
            if (command == Command)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Reads the 2-byte value of an attribute of type AVPType and leaves the cursor after it;
        /// every mismatch throws "@ AVP_ERROR". The cursor is put back only when the type differs
        /// or the value can't be read, while a wrong length leaves it just past the length field,
        /// so callers that go on parsing restore pos themselves.
        /// </summary>
        protected internal short getShortAVP(short AVPType)
        {
            short AVPValue = 0;
            int pos;
            pos = IBuffer.position();
            try
            {
                IBuffer.position(pos + 2);
            }
            catch
            {
                throw (new CAENRFIDException("@ AVP_ERROR"));
            }
            short AVPlenght;
            try
            {
                AVPlenght = IBuffer.getShort();
            }
            catch
            {
                throw (new CAENRFIDException("@ AVP_ERROR"));
            }
            AVPlenght -= 6;
            // A length field of 8 is the only one accepted; e.g. 10, a 4-byte payload, throws
            // before the type is read.
            if (AVPlenght != 2)
            {
                throw (new CAENRFIDException("@ AVP_ERROR"));
            }
            short readAVPType;
            try
            {
                readAVPType = IBuffer.getShort();
            }
            catch
            {
                throw (new CAENRFIDException("@ AVP_ERROR"));
            }
            // An attribute of the same size but another type, such as a result, is left whole for
            // the caller to try as something else.
            if (readAVPType != AVPType)
            {
                IBuffer.position(pos);
                throw (new CAENRFIDException("@ AVP_ERROR"));
            }
            try
            {
                AVPValue = IBuffer.getShort();
            }
            catch
            {
                IBuffer.position(pos);
                throw (new CAENRFIDException("@ AVP_ERROR"));
            }
            return AVPValue;
        }
        /// <summary>
        /// Like getShortAVP but for a 4-byte value, so the length field must be 10. On a wrong
        /// length, wrong type or failed value read it rewinds and throws with getAVPStatus() as the
        /// message, which decodes the same attribute as a result and moves the cursor again, so
        /// after the throw the cursor is no longer at pos.
        /// </summary>
        protected internal int getIntAVP(short AVPType)
        {
            int AVPValue = 0;
            int pos;
            pos = IBuffer.position();
            try
            {
                IBuffer.position(pos + 2);
            }
            catch
            {
                throw (new CAENRFIDException("@ AVP_ERROR"));
            }
            short AVPlenght;
            try
            {
                AVPlenght = IBuffer.getShort();
            }
            catch
            {
                throw (new CAENRFIDException("@ AVP_ERROR"));
            }
            AVPlenght -= 6;
            if (AVPlenght != 4)
            {
                IBuffer.position(pos);
                // The message is a status text such as "@ Tag not present" when the attribute is a
                // result, and "Internal Error!" for any other type.
                throw (new CAENRFIDException(getAVPStatus()));
            }
            short readAVPType;
            try
            {
                readAVPType = IBuffer.getShort();
            }
            catch
            {
                throw (new CAENRFIDException("@ AVP_ERROR"));
            }

            if (readAVPType != AVPType)
            {
                IBuffer.position(pos);
                throw (new CAENRFIDException(getAVPStatus()));
            }
            try
            {
                AVPValue = IBuffer.getInt();
            }
            catch
            {
                IBuffer.position(pos);
                throw (new CAENRFIDException(getAVPStatus()));
            }
            return AVPValue;
        }
        /// <summary>
        /// Reads an ASCII text attribute of type AVPType whose payload is at most AVPSize bytes:
        /// all but the last payload byte become the string, and the last is read and dropped. E.g.
        /// a length field of 16 gives a 10-byte payload, a 9-character string and one skipped byte.
        /// </summary>
        protected internal string getStringAVP(short AVPType, int AVPSize)
        {
            string AVPValue = "";
            int pos;
            pos = IBuffer.position();
            try
            {
                IBuffer.position(pos + 2);
            }
            catch
            {
                throw (new CAENRFIDException("@ AVP_ERROR"));
            }
            short AVPlenght;
            try
            {
                AVPlenght = IBuffer.getShort();
            }
            catch
            {
                throw (new CAENRFIDException("@ AVP_ERROR"));
            }
            AVPlenght -= 6;
            short readAVPType;
            try
            {
                readAVPType = IBuffer.getShort();
            }
            catch
            {
                throw (new CAENRFIDException("@ AVP_ERROR"));
            }

            if (readAVPType != AVPType)
            {
                IBuffer.position(pos);
                throw (new CAENRFIDException(getAVPStatus()));
            }
            // No exact length is required here, only this upper bound; e.g. with AVPSize 30 a
            // length field of 37 (payload 31) is rejected.
            if (AVPlenght > AVPSize)
            {
                IBuffer.position(pos);
                throw (new CAENRFIDException(getAVPStatus()));
            }
            byte[] temp;
            try
            {
                // A zero payload makes the array size -1, which throws and is reported through the
                // catch below like a short buffer.
                temp = new byte[AVPlenght - 1];
                IBuffer.get(temp, 0, AVPlenght - 1);
            }
            catch
            {
                IBuffer.position(pos);
                throw (new CAENRFIDException(getAVPStatus()));
            }
            AVPValue = Encoding.ASCII.GetString(temp, 0, temp.Length);
            try
            {
                // Reads and drops the final payload byte, so the cursor ends after the whole
                // attribute.
                byte[] c = new byte[1];
                IBuffer.get(c, 0, 1);
            }
            catch
            {
                throw (new CAENRFIDException("@ AVP_ERROR"));
            }
            return AVPValue;
        }
        /// <summary>
        /// Returns the raw payload of an attribute of type AVPType, up to AVPSize bytes, leaving
        /// the cursor after it; type and size errors rewind and throw with the decoded status as in
        /// getIntAVP.
        /// </summary>
        protected internal byte[] getDataAVP(short AVPType, int AVPSize)
        {
            byte[] AVPValue = null;
            int pos;
            pos = IBuffer.position();
            try
            {
                IBuffer.position(pos + 2);
            }
            catch
            {
                throw (new CAENRFIDException("@ AVP_ERROR"));
            }
            short AVPlenght;
            try
            {
                AVPlenght = IBuffer.getShort();
            }
            catch
            {
                throw (new CAENRFIDException("@ AVP_ERROR"));
            }
            AVPlenght -= 6;
            short readAVPType;
            try
            {
                readAVPType = IBuffer.getShort();
            }
            catch
            {
                throw (new CAENRFIDException("@ AVP_ERROR"));
            }
            if (readAVPType != AVPType)
            {
                IBuffer.position(pos);
                throw (new CAENRFIDException(getAVPStatus()));
            }
            // Tag IDs skip the size check, so an ID longer than the tag length read before it is
            // returned whole; e.g. with a tag length of 12 a 16-byte ID still yields 16 bytes.
            if (AVPType != (short)AVPCommands.AVP_TAGID)
            {
                if (AVPlenght > AVPSize)
                {
                    IBuffer.position(pos);
                    throw (new CAENRFIDException(getAVPStatus()));
                }
            }
            try
            {
                // A length field of 6 gives an empty array; below 6 the size is negative and ends
                // in the catch.
                AVPValue = new byte[AVPlenght];
                IBuffer.get(AVPValue, 0, AVPlenght);
            }
            catch
            {
                IBuffer.position(pos);
                throw (new CAENRFIDException(getAVPStatus()));
            }
            return AVPValue;
        }
        /// <summary>
        /// Turns the attribute at the cursor into status text and does not restore the cursor. Only
        /// an AVP_RESULT attribute has its 2-byte code mapped; any other type gives "Internal
        /// Error!" with the cursor left after the type field, and a read past the buffer gives "@
        /// AVP_ERROR". The length field is read but not checked.
        /// </summary>
        protected internal string getAVPStatus()
        {
            string status = "";
            short AVPlenght;
            int pos;
            pos = IBuffer.position();
            try
            {
                IBuffer.position(pos + 2);
            }
            catch
            {
                status = "@ AVP_ERROR";
                return status;
            }
            try
            {
                AVPlenght = IBuffer.getShort();
            }
            catch
            {
                status = "@ AVP_ERROR";
                return status;
            }
            AVPlenght -= 6;
            short readAVPType;
            try
            {
                readAVPType = IBuffer.getShort();
            }
            catch
            {
                status = "@ AVP_ERROR";
                return status;
            }
            short readAVPValue;
            if (readAVPType != (short)AVPCommands.AVP_RESULT)
            {
                status = "Internal Error!";
            }
            else
            {
                try
                {
                    readAVPValue = IBuffer.getShort();
                }
                catch
                {
                    status = "@ AVP_ERROR";
                    return status;
                }
                // Code 0 maps to "Status_OK", the exact text run compares to decide whether to
                // raise the event; codes not listed here, such as 108, give "@ Generic Error".
                switch (readAVPValue)
                {
                    case 0:
                        status = "Status_OK";
                        break;
                    case 100:
                        status = "@ Channel Name exist";
                        break;
                    case 101:
                        status = "@ Channel address already in use";
                        break;
                    case 102:
                        status = "@ Unknown Error";
                        break;
                    case 103:
                        status = "@ Bad Channel";
                        break;
                    case 104:
                        status = "@ Invalid Source Name";
                        break;
                    case 105:
                        status = "@ Invalid Channel Name";
                        break;
                    case 106:
                        status = "@ To many Channels";
                        break;
                    case 107:
                        status = "@ To many Sources";
                        break;
                    case 109:
                        status = "@ Source not in Channel";
                        break;
                    case 110:
                        status = "@ Bad timer value";
                        break;
                    case 111:
                        status = "@ Trigger name exist";
                        break;
                    case 112:
                        status = "@ To manu Triggers";
                        break;
                    case 113:
                        status = "@ Bad Trigger";
                        break;
                    case 114:
                        status = "@ Bad Address";
                        break;
                    case 115:
                        status = "@ Invalid Protocol";
                        break;
                    case 116:
                        status = "@ Bad Port Address";
                        break;
                    case 117:
                        status = "@ Can't connect to server";
                        break;
                    case 118:
                        status = "@ Invalid Trigger Name";
                        break;
                    case 119:
                        status = "@ Invalid Time";
                        break;
                    case 120:
                        status = "@ Source not found";
                        break;
                    case 121:
                        status = "@ Trigger not found";
                        break;
                    case 122:
                        status = "@ Channel not found";
                        break;
                    case 123:
                        status = "@ Bad ReadPoint";
                        break;
                    case 124:
                        status = "@ Channel busy";
                        break;
                    case 125:
                        status = "@ Trigger busy";
                        break;
                    case 126:
                        status = "@ Internal Filesystem error";
                        break;
                    case 127:
                        status = "@ Invalid Command";
                        break;
                    case 128:
                        status = "@ Bad Parameter's value";
                        break;
                    case 129:
                        status = "@ Notify Server not ready";
                        break;
                    case 183:
                        status = "@ Power value out of range";
                        break;
                    case 200:
                        status = "@ Invalid parameter";
                        break;
                    case 201:
                        status = "@ Logical Source disabled";
                        break;
                    case 202:
                        status = "@ Tag not present";
                        break;
                    case 203:
                        status = "@ Error writing in Tag";
                        break;
                    case 204:
                        status = "@ Tag Locked";
                        break;
                    case 205:
                        status = "@ Bad Tag's address";
                        break;
                    case 206:
                        status = "@ Invalid function";
                        break;
                    case 207:
                        status = "@ Select/Unselect error";
                        break;
                    default:
                        status = "@ Generic Error";
                        break;
                }
            }
            return status;
        }

        /// <summary>
        /// Thread body: an outer loop accepts a client, an inner loop reads frames from it through
        /// the state machine in nState, and each complete body is parsed into tagList. It returns
        /// when loop is cleared or when any exception escapes, which the empty catch swallows, and
        /// the finally releases the socket and listener either way.
        /// </summary>
        protected internal void run()
        {
            int Num;
            // IPAddress.Any accepts connections on every local interface.
            IPAddress LocalAddr = IPAddress.Any;
            TcpListener Listener = new TcpListener(LocalAddr, Serverport);
            TcpClient Client = null;
            short ver;
            short magic_no;
            int seq_no;

            // status, tagID, tagLength, rpcSchemeVer and eventType carry over between records and
            // frames, so a value not read again, such as status in the other branch's zero-length
            // record, is the one an earlier record left.
            string status = "None";
            string Error = "Communication Error";
            int eventType = 0;
            short rpcSchemeVer = 0;
            byte[] tagID = new byte[8];
            int pos = 0;
            short tagLength = 0x0C;
            int nStep;
            ArrayList tagList = new ArrayList();

            NetworkStream NS = null;
            try
            {
                while (loop == true)
                {
                    if (Client != null)
                    {
                        Client.Close();
                        Client = null;
                    }
                    // The listener runs only while waiting and is stopped once a client is
                    // accepted, so one client is served at a time and no other connection is
                    // accepted meanwhile.
                    Listener.Start();
                    while (loop == true && Client == null)
                    {
                        // Pending does not block, so the loop flag is checked again after each 1
                        // ms sleep while no client connects.
                        if (Listener.Pending() == true)
                        {
                            Client = Listener.AcceptTcpClient();
                            Listener.Stop();
                            NS = Client.GetStream();
                        }
                        else
                            Thread.Sleep(1);
                    }
                    // nState: 0 allocates the header buffer, 1 reads the header, 2 reads the body,
                    // 3 parses it, and 4 falls to default, which sets it back to 0 for the next
                    // frame.
                    int nState = 0;
                    while (loop == true && Client != null)
                    {
                        // Between and within frames, a socket that is readable with nothing to
                        // read was closed by the client: it is released and a new one accepted.
                        if (nState != 3 && Client.Client.Poll(0, SelectMode.SelectRead) && NS.DataAvailable == false)
                        {
                            Client.Close();
                            Client = null;
                            break;
                        }
                        switch (nState)
                        {
                            case 0:
                                // The buffer is exactly the 10 header bytes, so the position
                                // reaching capacity marks a complete header.
                                IBuffer = com.renvolor.RFIDLibrary.Data.ByteBuffer.allocate(HEADER_SIZE);
                                nState++;
                                break;
                            case 1:
                                // Reads only bytes that have already arrived, one at a time, so a
                                // partial header stays in IBuffer across passes until the rest
                                // arrives.
                                while (NS.DataAvailable == true)
                                {
                                    Num = NS.ReadByte();
                                    if (Num == -1)
                                        break;
                                    IBuffer.put((byte)(Num & 0xff));
                                    if (IBuffer.position() == IBuffer.capacity())
                                    {
                                        // Rewound to parse the 10 header bytes from the start.
                                        IBuffer.rewind();
                                        magic_no = IBuffer.getShort();
                                        ver = IBuffer.getShort();
                                        seq_no = IBuffer.getInt();
                                        // A header with other fixed values is dropped whole and
                                        // the next 10 bytes are read as a new header; there is no
                                        // byte-by-byte resynchronisation.
                                        if (magic_no != 0x1 || ver != 0x00 || seq_no != 0x5358)
                                        {
                                            nState = 0;
                                            break;
                                        }
                                        // frameLength counts the header, so the body buffer holds
                                        // frameLength - 10 bytes: e.g. 40 gives a 30-byte body,
                                        // while 10 or less, leaving no body, is rejected.
                                        short frameLength = IBuffer.getShort();
                                        if (frameLength <= HEADER_SIZE)
                                        {
                                            nState = 0;
                                            break;
                                        }
                                        IBuffer = com.renvolor.RFIDLibrary.Data.ByteBuffer.allocate(frameLength - HEADER_SIZE);
                                        nState++;
                                        // Leaves the byte loop so the bytes after the header are
                                        // read by state 2 into the body buffer.
                                        break;
                                    }
                                }
                                Thread.Sleep(1);
                                break;
                            case 2:
                                while (NS.DataAvailable == true)
                                {
                                    Num = NS.ReadByte();
                                    if (Num == -1)
                                        break;
                                    IBuffer.put((byte)(Num & 0xff));
                                    if (IBuffer.position() == IBuffer.capacity())
                                    {
                                        // The complete body is rewound so parsing starts at its
                                        // first attribute.
                                        IBuffer.rewind();
                                        nState++;
                                        break;
                                    }
                                }
                                Thread.Sleep(1);
                                break;
                            case 3:
                                // Each frame starts with no tags and no result of its own.
                                Error = "Communication Error";
                                tagList.Clear();
                                // A body opening with a command attribute of value
                                // AVP_REPORTBUFFER is parsed as report records; anything else goes
                                // to the other branch from wherever CheckCommand left the cursor.
                                if (CheckCommand((short)AVPCommands.AVP_REPORTBUFFER))
                                {
                                    // nStep is the attribute expected next, and -1 first tests for
                                    // a kill attribute. Report records run timestamp, tag length,
                                    // tag ID, source name, event type, and a record that breaks
                                    // this order sends the parser back to step 0.
                                    nStep = -1;
                                    // This loop also stops mid-frame when KillServer clears loop,
                                    // which the other branch's loop does not test.
                                    while (IBuffer.position() < IBuffer.capacity() && loop == true)
                                    {
                                        switch (nStep)
                                        {
                                            case -1:
                                                try
                                                {
                                                    pos = IBuffer.position();
                                                    // A kill attribute, type 0 with a 2-byte payload,
                                                    // ends the connection: the rest of the body is
                                                    // skipped, Client becomes null so the inner loop
                                                    // ends, and the outer loop waits for a new client
                                                    // while the thread keeps running.
                                                    getShortAVP((short)AVPCommands.AVP_KILL);
                                                    Error = "kill";
                                                    IBuffer.position(IBuffer.capacity());
                                                    Listener.Stop();
                                                    Client.Close();
                                                    Client = null;
                                                }
                                                catch
                                                {
                                                    // getShortAVP can leave the cursor past the length
                                                    // field, so it is put back before the first record
                                                    // is tried.
                                                    IBuffer.position(pos);
                                                    nStep = 0;
                                                }
                                                break;
                                            case 0:
                                                try
                                                {
                                                    pos = IBuffer.position();
                                                    // The timestamp is read only to move past it; its
                                                    // value is discarded.
                                                    getDataAVP((short)AVPCommands.AVP_TIMESTAMP, 8);
                                                    nStep = 0x1;
                                                }
                                                catch
                                                {
                                                    // For any attribute other than a timestamp,
                                                    // getDataAVP has already decoded it for its
                                                    // exception message and moved the cursor, so it is
                                                    // put back before step 5 reads it as the result.
                                                    IBuffer.position(pos);
                                                    nStep = 5;
                                                }
                                                break;
                                            case 0x1:
                                                try
                                                {
                                                    pos = IBuffer.position();
                                                    tagLength = getShortAVP((short)AVPCommands.AVP_TAGLENGTH);
                                                    nStep = 0x02;
                                                }
                                                catch
                                                {
                                                    // Failures here and in steps 2 to 4 restart at step
                                                    // 0 without restoring the cursor.
                                                    nStep = 0x00;
                                                }
                                                break;
                                            case 2:
                                                try
                                                {
                                                    pos = IBuffer.position();
                                                    // tagLength from step 1 is passed as the size limit,
                                                    // which getDataAVP ignores for tag IDs.
                                                    tagID = getDataAVP((short)AVPCommands.AVP_TAGID, tagLength);
                                                    nStep = 0x03;
                                                }
                                                catch
                                                {
                                                    nStep = 0x00;
                                                }
                                                break;
                                            case 3:
                                                try
                                                {
                                                    pos = IBuffer.position();
                                                    status = getStringAVP((short)AVPCommands.AVP_SOURCE_NAME, MAX_CHAR_DESCRIPTION);

                                                    nStep = 4;
                                                }
                                                catch
                                                {
                                                    nStep = 0x00;
                                                }
                                                break;
                                            case 4:
                                                try
                                                {
                                                    pos = IBuffer.position();
                                                    eventType = getIntAVP((short)AVPCommands.AVP_EVENTTYPE);
                                                    // A notification is added only when all five
                                                    // attributes of the record were read in order; this
                                                    // overload takes no tag type, unlike the one in the
                                                    // other branch.
                                                    tagList.Add(new CAENRFIDNotify(tagID, status, tagLength, eventType));
                                                    nStep = 0x00;
                                                }
                                                catch
                                                {
                                                    nStep = 0x00;
                                                }
                                                break;
                                            case 5:
                                                // The result ends the body: its status text goes to
                                                // Error and the cursor jumps to the end so the loop
                                                // exits.
                                                Error = getAVPStatus();
                                                IBuffer.position(IBuffer.capacity());
                                                break;
                                        }
                                    }
                                    // Error holds this frame's result code, or the text
                                    // "Communication Error" set at its start, so an event is raised
                                    // only for a frame whose result attribute has status 0.
                                    if (Error.Equals("Status_OK") == true)
                                    {
                                        CAENRFIDEventArgs ev = new CAENRFIDEventArgs(tagList);
                                        // Handlers run on this receiver thread, so no more bytes
                                        // are read until they return; the args hold their own
                                        // array, so clearing tagList afterwards does not affect
                                        // them.
                                        fireCAENRFIDEvent(ev);
                                        tagList.Clear();
                                    }
                                }
                                else
                                {
                                    // Other bodies carry records in the order tag length, tag
                                    // type, tag ID, event type, source name, timestamp, again
                                    // after an optional kill attribute; a failure in steps 1 to 5
                                    // restarts at step 0, and a failure at step 0 treats the
                                    // attribute as the result.
                                    nStep = -1;
                                    // This loop does not test loop, so KillServer does not
                                    // interrupt a body being parsed here.
                                    while (IBuffer.position() < IBuffer.capacity())
                                    {
                                        switch (nStep)
                                        {
                                            case -1:
                                                try
                                                {
                                                    pos = IBuffer.position();
                                                    // Same kill handling as in the report branch.
                                                    getShortAVP((short)AVPCommands.AVP_KILL);
                                                    Error = "kill";
                                                    IBuffer.position(IBuffer.capacity());
                                                    Listener.Stop();
                                                    Client.Close();
                                                    Client = null;
                                                }
                                                catch
                                                {
                                                    IBuffer.position(pos);
                                                    nStep = 0;
                                                }
                                                break;
                                            case 0:
                                                try
                                                {
                                                    pos = IBuffer.position();
                                                    tagLength = getShortAVP((short)AVPCommands.AVP_TAGLENGTH);
                                                    // A zero tag length is a record of its own: it adds
                                                    // a notification with an 8-byte zero ID, tag type
                                                    // and event type 0, and the source name an earlier
                                                    // record left in status ("None" if none did), then
                                                    // expects the next tag length.
                                                    if (tagLength == 0)
                                                    {
                                                        tagID = new byte[8];
                                                        for (int i = 0; i < 8; i++)
                                                        {
                                                            tagID[i] = 0;
                                                        }
                                                        rpcSchemeVer = 0;
                                                        eventType = 0;
                                                        tagList.Add(new CAENRFIDNotify(tagID, status, tagLength, rpcSchemeVer, eventType));
                                                        nStep = 0;
                                                    }
                                                    else
                                                        nStep = 1;
                                                }
                                                catch
                                                {
                                                    // A result attribute has a 2-byte payload but
                                                    // another type, so getShortAVP rewinds before
                                                    // throwing and step 6 reads it from its start.
                                                    nStep = 6;
                                                }
                                                break;
                                            case 1:
                                                try
                                                {
                                                    pos = IBuffer.position();
                                                    // The tag type value is kept in rpcSchemeVer and
                                                    // passed to this branch's notification constructor.
                                                    rpcSchemeVer = getShortAVP((short)AVPCommands.AVP_TAGTYPE);
                                                    nStep = 2;
                                                }
                                                catch
                                                {
                                                    nStep = 0x00;
                                                }
                                                break;
                                            case 2:
                                                try
                                                {
                                                    pos = IBuffer.position();
                                                    tagID = getDataAVP((short)AVPCommands.AVP_TAGID, tagLength);
                                                    nStep = 3;
                                                }
                                                catch
                                                {
                                                    nStep = 0x00;
                                                }
                                                break;
                                            case 3:
                                                try
                                                {
                                                    pos = IBuffer.position();
                                                    eventType = getIntAVP((short)AVPCommands.AVP_EVENTTYPE);
                                                    nStep = 4;
                                                }
                                                catch
                                                {
                                                    nStep = 0x00;
                                                }
                                                break;
                                            case 4:
                                                try
                                                {
                                                    pos = IBuffer.position();
                                                    status = getStringAVP((short)AVPCommands.AVP_SOURCE_NAME, MAX_CHAR_DESCRIPTION);
                                                    nStep = 5;
                                                }
                                                catch
                                                {
                                                    nStep = 0x00;
                                                }
                                                break;
                                            case 5:
                                                try
                                                {
                                                    pos = IBuffer.position();
                                                    getDataAVP((short)AVPCommands.AVP_TIMESTAMP, 8);
                                                    // The notification is added only after the closing
                                                    // timestamp, with the values from steps 0 to 4; the
                                                    // timestamp itself is discarded.
                                                    tagList.Add(new CAENRFIDNotify(tagID, status, tagLength, rpcSchemeVer, eventType));
                                                    nStep = 0x00;
                                                }
                                                catch
                                                {
                                                    // As in the report branch, the cursor is put back
                                                    // after getDataAVP's status decoding so step 6 reads
                                                    // the result from its start.
                                                    IBuffer.position(pos);
                                                    nStep = 0x06;
                                                }
                                                break;
                                            case 6:
                                                // The position moves to the end, as in the
                                                // report-buffer branch, so a status read that
                                                // consumes nothing still ends the loop.
                                                Error = getAVPStatus();
                                                IBuffer.position(IBuffer.capacity());
                                                break;
                                        }
                                    }
                                    if (Error.Equals("Status_OK") == true)
                                    {
                                        CAENRFIDEventArgs ev = new CAENRFIDEventArgs(tagList);
                                        fireCAENRFIDEvent(ev);
                                        tagList.Clear();
                                    }
                                }
                                // Moves to state 4, which the default case turns back to 0, so the
                                // next pass starts a new frame on the same connection, or the
                                // inner loop ends if a kill cleared Client.
                                nState++;
                                break;
                            default:
                                nState = 0;
                                break;
                        }
                    }
                }
            }
            catch
            {
            }
            finally
            {
                // Runs however run ends, including after a swallowed exception, so the socket and
                // listener are released when the thread stops.
                if (Client != null)
                {
                    Client.Close();
                    Client = null;
                }
                if (Listener != null)
                {
                    Listener.Stop();
                }
            }
        }

        /// <summary>
        /// Only clears the loop flag like KillServer; it neither waits for the thread nor closes
        /// the socket, which run's finally does once its loops notice.
        /// </summary>
        public void Dispose()
        {
            KillServer();
        }
	}
}
