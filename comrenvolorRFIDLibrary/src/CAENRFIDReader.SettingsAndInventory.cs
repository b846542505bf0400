/*
 * Builds single request/reply packets for an RFID reader to change its settings (bit rate,
 * protocol, network, Q, login) and to run tag inventories. Every method creates its own IOBuffer
 * over the shared m_data_provider and adds a header, keeping the packet id that header returns. It
 * then appends a command code and attribute-value pairs, sums their sizes onto HEADER_SIZE, writes
 * that total as the packet length, sends, and reads one reply. The reply must pass GetPacket,
 * CheckHeader with the kept id and CheckCommand with the same command code, or the method throws
 * "@ Communication Error"; a status string other than "Status_OK" is thrown as the exception
 * message. The inventory methods turn the reply's tag list into an array, and EventInventoryTag
 * either raises one event with the tags or hands the buffer to a background listener thread
 * guarded by InventoryMutex and InventoryInProgress.
 */
using System;
using System.Collections;
using System.Threading;

namespace com.renvolor.RFIDLibrary
{
public partial class CAENRFIDReader : IDisposable
{
    #region Public methods

    /// <summary>
    /// Maps the bit-rate enum to a modulation code sent as one short AVP. Each test is a separate
    /// if rather than else-if, so every test runs and a value matching none leaves the initial 0x01
    /// in place. Plain names and DSB_ASK_FM0_ names with the same rates share a code: TX40RX160 and
    /// DSB_ASK_FM0_TX40RX160 both send 0x03.
    /// </summary>
    public void SetBitRate(CAENRFIDBitRate BitRate)
    {
        bool result;
        // myLength starts at HEADER_SIZE and grows by the size each Add call returns. Every Add
        // must be counted and SetPacketLength called before SendPacket, or the length written into
        // the packet will not match the bytes appended.
        short myLength = HEADER_SIZE;
        short BitRateH = 0x01;
        if(BitRate == CAENRFIDBitRate.TX10RX40)
            BitRateH = 0x01;

        if(BitRate == CAENRFIDBitRate.TX40RX40)
            BitRateH = 0x02;

        if(BitRate == CAENRFIDBitRate.TX40RX160)
            BitRateH = 0x03;

        if(BitRate == CAENRFIDBitRate.DSB_ASK_FM0_TX10RX40)
            BitRateH = 0x01;

        if(BitRate == CAENRFIDBitRate.DSB_ASK_FM0_TX40RX40)
            BitRateH = 0x02;

        if(BitRate == CAENRFIDBitRate.DSB_ASK_FM0_TX40RX160)
            BitRateH = 0x03;

        if(BitRate == CAENRFIDBitRate.DSB_ASK_FM0_TX160RX400)
            BitRateH = 0x04;

        if(BitRate == CAENRFIDBitRate.DSB_ASK_M2_TX40RX160)
            BitRateH = 0x05;

        if(BitRate == CAENRFIDBitRate.PR_ASK_M4_TX40RX250)
            BitRateH = 0x06;

        if(BitRate == CAENRFIDBitRate.PR_ASK_M4_TX40RX300)
            BitRateH = 0x07;

        if(BitRate == CAENRFIDBitRate.PR_ASK_M2_TX40RX250)
            BitRateH = 0x08;

        // The codes skip 0x09: after PR_ASK_M2_TX40RX250 sends 0x08, DSB_ASK_M4_TX40RX256 sends
        // 0x0A.
        if(BitRate == CAENRFIDBitRate.DSB_ASK_M4_TX40RX256)
            BitRateH = 0x0A;

        if(BitRate == CAENRFIDBitRate.PR_ASK_M4_TX40RX320)
            BitRateH= 0x0B;

        if(BitRate == CAENRFIDBitRate.PR_ASK_FM0_TX40RX640)
            BitRateH = 0x0C;

        if(BitRate == CAENRFIDBitRate.PR_ASK_M4_TX80RX320)
            BitRateH = 0x0D;

        if(BitRate == CAENRFIDBitRate.PR_ASK_M4_TX40RX256)
            BitRateH = 0x0E;

        if(BitRate == CAENRFIDBitRate.DSB_ASK_M8_TX40RX256)
            BitRateH = 0x0F;

        string AVPStatus;
        short myPacketid;

        CAENRFIDReader.IOBuffer ioBuffer = new CAENRFIDReader.IOBuffer(m_data_provider);
        // The id returned by AddHeader is kept because CheckHeader is later given it to accept
        // only the reply to this packet.
        myPacketid = ioBuffer.AddHeader();
        myLength += ioBuffer.AddCommand((short)Commands.SETMODULATION_COMMAND);
        // The modulation code is the only AVP; the reply is read for its status alone, with no
        // value returned.
        myLength += ioBuffer.AddShortAVP((short)AVPCommands.AVP_MODULATION, BitRateH);
        ioBuffer.SetPacketLength(myLength);
        // Send and receive form one round trip on the calling thread. Any false result ends the
        // call with the same generic communication error, so the caller cannot tell which stage
        // failed.
        result = ioBuffer.SendPacket();

        if(result == false)
            throw new CAENRFIDException("@ Communication Error");

        result = ioBuffer.GetPacket();


        if (result == false)
            throw new CAENRFIDException("@ Communication Error");

        // The header is checked first, then the command code, using the same constant that was
        // sent, so a reply to a different request or command is rejected before any AVP is read.
        result = ioBuffer.CheckHeader(myPacketid);
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");

        result = ioBuffer.CheckCommand((short)Commands.SETMODULATION_COMMAND);


        if (result == false)
        throw new CAENRFIDException("@ Communication Error");

        AVPStatus = ioBuffer.getAVPStatus();


        // Only the exact text "Status_OK" counts as success; any other status string becomes the
        // exception message unchanged.
        if (AVPStatus.Equals("Status_OK"))
            return;
        else
            throw new CAENRFIDException(AVPStatus);
    }

    /// <summary>
    /// Converts the protocol enum to an int AVP. ISO18000_6b and EPC119 both send 0x00, and a value
    /// matching none of the tests also sends 0x00 because that is the initial value. Unlike
    /// SetBitRate, the value goes through AddIntAVP rather than AddShortAVP.
    /// </summary>
    public void SetProtocol(CAENRFIDProtocol Protocol)
    {
        bool result;
        int ProtocolH = 0x00;
        short myLength = HEADER_SIZE;

        if(Protocol == CAENRFIDProtocol.CAENRFID_ISO18000_6b)
            ProtocolH = 0x00;

        if(Protocol == CAENRFIDProtocol.CAENRFID_EPC119)
            ProtocolH = 0x00;

        if(Protocol == CAENRFIDProtocol.CAENRFID_EPC_C1G1)
            ProtocolH = 0x01;

        if(Protocol == CAENRFIDProtocol.CAENRFID_ISO18000_6a)
            ProtocolH = 0x02;

        if(Protocol == CAENRFIDProtocol.CAENRFID_EPC_C1G2)
            ProtocolH = 0x03;

        if(Protocol == CAENRFIDProtocol.CAENRFID_MULTYPROTOCOL)
            ProtocolH = 0x04;

        string AVPStatus;

        short myPacketid;

        CAENRFIDReader.IOBuffer ioBuffer = new CAENRFIDReader.IOBuffer(m_data_provider);
        myPacketid = ioBuffer.AddHeader();

        myLength += ioBuffer.AddCommand((short)Commands.SETPROTOCOL_COMMAND);
        // Protocol is the only AVP after the command, so the packet length is HEADER_SIZE plus the
        // command and this one int AVP.
        myLength += ioBuffer.AddIntAVP((short)AVPCommands.AVP_PROTOCOL_NAME, ProtocolH);

        ioBuffer.SetPacketLength(myLength);

        result = ioBuffer.SendPacket();

        if (result == false)
             throw new CAENRFIDException("@ Communication Error");

        result = ioBuffer.GetPacket();

        if (result == false)
            throw new CAENRFIDException("@ Communication Error");

        result = ioBuffer.CheckHeader(myPacketid);

        if (result == false)
            throw new CAENRFIDException("@ Communication Error");


        result = ioBuffer.CheckCommand((short)Commands.SETPROTOCOL_COMMAND);

        if (result == false)
            throw new CAENRFIDException("@ Communication Error");

        AVPStatus = ioBuffer.getAVPStatus();

        if (AVPStatus.Equals("Status_OK"))
            return;

        throw new CAENRFIDException(AVPStatus);
    }

    #pragma warning disable 0618
    /// <summary>
    /// Carries the Obsolete attribute, with warning 0618 disabled around it, yet still sends
    /// SETEVENTMODE_COMMAND. READCYCLE_MODE and any unlisted value send 0, TIME_MODE sends 1 and
    /// NOEVENT_MODE sends 2.
    /// </summary>
    [Obsolete("This method is obsolete. No longer support")]
    public void SetEventMode(CAENRFIDEventMode EventMode)
    {
        bool result;
        short EventModeH = 0x00;
        short myLength = HEADER_SIZE;

        if(EventMode == CAENRFIDEventMode.READCYCLE_MODE)
            EventModeH = 0x00;

        if(EventMode == CAENRFIDEventMode.TIME_MODE)
            EventModeH = 0x01;

        if(EventMode == CAENRFIDEventMode.NOEVENT_MODE)
            EventModeH = 0x02;

        string AVPStatus;

        short myPacketid;

        CAENRFIDReader.IOBuffer ioBuffer = new CAENRFIDReader.IOBuffer(m_data_provider);
        myPacketid = ioBuffer.AddHeader();

        myLength += ioBuffer.AddCommand((short)Commands.SETEVENTMODE_COMMAND);
        myLength += ioBuffer.AddShortAVP((short)AVPCommands.AVP_EVENTMODE,EventModeH);

        ioBuffer.SetPacketLength(myLength);
        result=ioBuffer.SendPacket();

        if (result == false)
            throw new CAENRFIDException("@ Communication Error");

        result = ioBuffer.GetPacket();

        if (result == false)
            throw new CAENRFIDException("@ Communication Error");

        result = ioBuffer.CheckHeader(myPacketid);

        if (result == false)
            throw new CAENRFIDException("@ Communication Error");

        result = ioBuffer.CheckCommand((short)Commands.SETEVENTMODE_COMMAND);

        if (result == false)
            throw new CAENRFIDException("@ Communication Error");

        AVPStatus = ioBuffer.getAVPStatus();

        if (AVPStatus.Equals("Status_OK"))
             return;

        throw new CAENRFIDException(AVPStatus);
    }
    #pragma warning restore 0618
    /// <summary>
    /// Asks the reader for the state of one read point, named by string, and maps the int AVP in
    /// the reply to the enum: 0 good, 1 poor, 2 bad.
    /// </summary>
    public CAENRFIDReadPointStatus GetReadPointStatus(string ReadPoint)
    {
        bool result;
        int ReadPointStatusH;
        short myLength = HEADER_SIZE;

        string AVPStatus;
        short myPacketid;
        CAENRFIDReader.IOBuffer ioBuffer = new CAENRFIDReader.IOBuffer(m_data_provider);
        myPacketid = ioBuffer.AddHeader();
        myLength += ioBuffer.AddCommand((short)Commands.CHECKREADPOINTSTATE);
        // The read point name travels as a string AVP exactly as given; no lookup or check of the
        // name happens here.
        myLength += ioBuffer.AddStringAVP((short)AVPCommands.AVP_READPOINT_NAME, ReadPoint);
        ioBuffer.SetPacketLength(myLength);
        result = ioBuffer.SendPacket();
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");
        result = ioBuffer.GetPacket();
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");
        result = ioBuffer.CheckHeader(myPacketid);
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");
        result = ioBuffer.CheckCommand((short)Commands.CHECKREADPOINTSTATE);
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");

        // Both AVP reads sit in the try, so a CAENRFIDException from either is replaced by a new
        // one whose message is e.ToString(), the original type, message and stack trace as text.
        // The value is read before the status, so if getIntAVP throws, the status string is never
        // consulted.
        try
        {
            ReadPointStatusH = ioBuffer.getIntAVP((short)AVPCommands.AVP_READPOINT_STATUS);
            AVPStatus = ioBuffer.getAVPStatus();
        }
        catch (CAENRFIDException e)
        {
            throw new CAENRFIDException(e.ToString());
        }
        if (AVPStatus.Equals("Status_OK"))
        {
            // Under Status_OK, a code outside 0 to 2 leaves the switch without returning and
            // reaches the final return, so a code of 5 reports STATUS_GOOD.
            switch (ReadPointStatusH)
            {
                case 0x00:
                    return (CAENRFIDReadPointStatus.STATUS_GOOD);

                case 0x01:
                    return (CAENRFIDReadPointStatus.STATUS_POOR);

                case 0x02:
                    return (CAENRFIDReadPointStatus.STATUS_BAD);
            }
        }
        else
            throw new CAENRFIDException(AVPStatus);
        // Reached only on Status_OK with an unmatched code, because a non-OK status has already
        // thrown.
        return (CAENRFIDReadPointStatus.STATUS_GOOD);
    }

    /// <summary>
    /// Sends the read point name with a fixed config parameter of 14 and a value of 0, and returns
    /// the float VSWR AVP from the reply. This is the same packet the three-argument overload
    /// builds for a parameter whose numeric value is 14 and a value of 0.
    /// </summary>
    public float MatchReadPointImpedance(string ReadPoint)
    {
        bool result;
        float Vswr;
        short myLength = HEADER_SIZE;
        string AVPStatus;

        short myPacketid;
        CAENRFIDReader.IOBuffer ioBuffer = new CAENRFIDReader.IOBuffer(m_data_provider);
        myPacketid = ioBuffer.AddHeader();
        myLength += ioBuffer.AddCommand((short)Commands.MATCHRFIMPEDANCE_COMMAND);
        myLength += ioBuffer.AddStringAVP((short)AVPCommands.AVP_READPOINT_NAME, ReadPoint);
        // The parameter and value AVPs follow the name in this order; the three-argument overload
        // keeps the same order.
        myLength += ioBuffer.AddIntAVP((short)AVPCommands.AVP_CONFIGPARAMETER, 14);
        myLength += ioBuffer.AddIntAVP((short)AVPCommands.AVP_CONFIGVALUE, 0);
        ioBuffer.SetPacketLength(myLength);
        result = ioBuffer.SendPacket();
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");
        result = ioBuffer.GetPacket();
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");
        result = ioBuffer.CheckHeader(myPacketid);
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");
        result = ioBuffer.CheckCommand((short)Commands.MATCHRFIMPEDANCE_COMMAND);
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");
        try
        {
            // The VSWR is read before the status but returned only after the status is Status_OK;
            // otherwise the float just read is discarded and the status is thrown.
            Vswr = ioBuffer.getFloatAVP((short)AVPCommands.AVP_VSWR);
            AVPStatus = ioBuffer.getAVPStatus();
        }
        catch (CAENRFIDException e)
        { throw new CAENRFIDException(e.ToString()); }

        if (AVPStatus.Equals("Status_OK"))
        {
            return Vswr;
        }
        throw new CAENRFIDException(AVPStatus);
    }

    /// <summary>
    /// Sends a caller-chosen matching parameter and value and returns the measured VSWR float.
    /// </summary>
    public float MatchReadPointImpedance(string ReadPoint, CAENRFIDMatchingParams MatchParam, short MatchParamValue)
    {
        bool result;
        float Vswr;
        short myLength = HEADER_SIZE;

        string AVPStatus;
        short myPacketid;

        CAENRFIDReader.IOBuffer ioBuffer = new CAENRFIDReader.IOBuffer(m_data_provider);
        myPacketid = ioBuffer.AddHeader();
        myLength += ioBuffer.AddCommand((short)Commands.MATCHRFIMPEDANCE_COMMAND);
        myLength += ioBuffer.AddStringAVP((short)AVPCommands.AVP_READPOINT_NAME, ReadPoint);
        // The enum goes through a short cast before AddIntAVP widens it again, so its value must
        // fit in 16 bits to arrive unchanged.
        myLength += ioBuffer.AddIntAVP((short)AVPCommands.AVP_CONFIGPARAMETER, (short) MatchParam);
        // MatchParamValue is a short sent as an int AVP, so it is sign-extended: -1 goes out as
        // int -1.
        myLength += ioBuffer.AddIntAVP((short)AVPCommands.AVP_CONFIGVALUE, MatchParamValue);
        ioBuffer.SetPacketLength(myLength);

        result = ioBuffer.SendPacket();

        if (result == false)
            throw new CAENRFIDException("@ Communication Error");

        result = ioBuffer.GetPacket();

        if (result == false)
            throw new CAENRFIDException("@ Communication Error");

        result = ioBuffer.CheckHeader(myPacketid);
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");

        result = ioBuffer.CheckCommand((short)Commands.MATCHRFIMPEDANCE_COMMAND);

        if (result == false)
            throw new CAENRFIDException("@ Communication Error");

        try
        {
            Vswr = ioBuffer.getFloatAVP((short)AVPCommands.AVP_VSWR);
            AVPStatus = ioBuffer.getAVPStatus();
        }
        catch (CAENRFIDException e)
        { throw new CAENRFIDException(e.ToString()); }

        if (AVPStatus.Equals("Status_OK"))
        {
            return Vswr;
        }
        throw new CAENRFIDException(AVPStatus);
    }

    #pragma warning disable 0618
    /// <summary>
    /// Reads the short AVP_EXBIT_STATUS value with GETEXBIT_COMMAND and returns it as received. The
    /// Obsolete message points to another class, and warning 0618 is disabled around it.
    /// </summary>
    [Obsolete("replaced by the SetBESB_ISO180006B method of the CAENRFIDLogicalSource class.")]
    public short GetDESB()
    {
        bool result;
        short excBIT ;
        short myLength = HEADER_SIZE;

        string AVPStatus;
        short myPacketid;
        CAENRFIDReader.IOBuffer ioBuffer = new CAENRFIDReader.IOBuffer(m_data_provider);
        myPacketid = ioBuffer.AddHeader();
        myLength += ioBuffer.AddCommand((short)Commands.GETEXBIT_COMMAND);
        ioBuffer.SetPacketLength(myLength);
        result = ioBuffer.SendPacket();
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");
        result = ioBuffer.GetPacket();
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");
        result = ioBuffer.CheckHeader(myPacketid);
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");
        result = ioBuffer.CheckCommand((short)Commands.GETEXBIT_COMMAND);
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");
        try
        {
            // A failure reading either AVP is rethrown with e.ToString() as its message, the same
            // as in the other getters here.
            excBIT = ioBuffer.getShortAVP((short)AVPCommands.AVP_EXBIT_STATUS);
            AVPStatus = ioBuffer.getAVPStatus();
        }
        catch (CAENRFIDException e)
        { throw new CAENRFIDException(e.ToString()); }

        if (AVPStatus.Equals("Status_OK"))
        { return excBIT; }
        throw new CAENRFIDException(AVPStatus);
    }
    #pragma warning restore 0618

    #pragma warning disable 0618
    /// <summary>
    /// Sends exBit unchanged as the short AVP of DE_SBCTRL_COMMAND. There is no range check here,
    /// so any short value reaches the reader, and only its status decides acceptance.
    /// </summary>
    [Obsolete("Replaced by the SetBESB_ISO180006B method of the CAENRFIDLogicalSource class.")]
    public void SetDESB(short exBit)
    {
        bool result;
        short myLength = HEADER_SIZE;

        string AVPStatus;
        short myPacketid;

        CAENRFIDReader.IOBuffer ioBuffer = new CAENRFIDReader.IOBuffer(m_data_provider);
        myPacketid = ioBuffer.AddHeader();
        myLength += ioBuffer.AddCommand((short)Commands.DE_SBCTRL_COMMAND);
        myLength += ioBuffer.AddShortAVP((short)AVPCommands.AVP_DE_SBENA, exBit);
        ioBuffer.SetPacketLength(myLength);
        result = ioBuffer.SendPacket();
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");
        result = ioBuffer.GetPacket();
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");
        result = ioBuffer.CheckHeader(myPacketid);
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");
        result = ioBuffer.CheckCommand((short)Commands.DE_SBCTRL_COMMAND);
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");
        AVPStatus = ioBuffer.getAVPStatus();
        if (AVPStatus.Equals("Status_OK"))
        return;
        throw new CAENRFIDException(AVPStatus);
    }
    #pragma warning restore 0618

    /// <summary>
    /// Sends the IP address, netmask and gateway as three string AVPs in that order. The strings
    /// are not parsed here, so a malformed address is caught only if the reader's status rejects
    /// it.
    /// </summary>
    public void SetNetwork(string IPAddress, string NetMask, string Gateway)
    {
        bool result;
        short myLength = HEADER_SIZE;

        string AVPStatus;
        short myPacketid;

        CAENRFIDReader.IOBuffer ioBuffer = new CAENRFIDReader.IOBuffer(m_data_provider);
        myPacketid = ioBuffer.AddHeader();

        myLength += ioBuffer.AddCommand((short)Commands.SETNETWORK_COMMAND);
        // The order of the three string AVPs follows the parameter order; swapping two Add calls
        // would swap the values sent.
        myLength += ioBuffer.AddStringAVP((short)AVPCommands.AVP_IPADDRESS, IPAddress);
        myLength += ioBuffer.AddStringAVP((short)AVPCommands.AVP_IPNETMASK, NetMask);
        myLength += ioBuffer.AddStringAVP((short)AVPCommands.AVP_IPGATEWAY, Gateway);
        ioBuffer.SetPacketLength(myLength);
        result = ioBuffer.SendPacket();
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");
        result = ioBuffer.GetPacket();
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");
        result = ioBuffer.CheckHeader(myPacketid);
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");
        result = ioBuffer.CheckCommand((short)Commands.SETNETWORK_COMMAND);
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");
        AVPStatus = ioBuffer.getAVPStatus();
        if (AVPStatus.Equals("Status_OK"))
        return;
        throw new CAENRFIDException(AVPStatus);
    }

    #pragma warning disable 0618
    /// <summary>
    /// Obsolete; it sends the option word as a short AVP under SETREADEROPTIONS_COMMAND and reports
    /// only the status.
    /// </summary>
    [Obsolete("This method is obsolete.No longer support")]
    public void SetReaderOptions(short option)
    {
        bool result;
        short myLength = HEADER_SIZE;

        string AVPStatus;
        short myPacketid;

        CAENRFIDReader.IOBuffer ioBuffer = new CAENRFIDReader.IOBuffer(m_data_provider);
        myPacketid = ioBuffer.AddHeader();
        myLength += ioBuffer.AddCommand((short)Commands.SETREADEROPTIONS_COMMAND);
        myLength += ioBuffer.AddShortAVP((short)AVPCommands.AVP_OPTION, option);
        ioBuffer.SetPacketLength(myLength);
        result = ioBuffer.SendPacket();
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");
        result = ioBuffer.GetPacket();
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");
        result = ioBuffer.CheckHeader(myPacketid);
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");
        result = ioBuffer.CheckCommand((short)Commands.SETREADEROPTIONS_COMMAND);
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");
        AVPStatus = ioBuffer.getAVPStatus();
        if (AVPStatus.Equals("Status_OK"))
            return;
        throw new CAENRFIDException(AVPStatus);
    }
    #pragma warning restore 0618

    /// <summary>
    /// SetAdminPassword and DoLogin put the password into the same AVP_G2PWD int AVP and differ
    /// only in command code, so the command constant alone decides whether the password is set or
    /// used to log in.
    /// </summary>
    public void SetAdminPassword(int Password)
    {
        bool result;
        short myLength = HEADER_SIZE;

        string AVPStatus;
        short myPacketid;

        CAENRFIDReader.IOBuffer ioBuffer = new CAENRFIDReader.IOBuffer(m_data_provider);
        myPacketid = ioBuffer.AddHeader();
        myLength += ioBuffer.AddCommand((short)Commands.SETADMINPWD_COMMAND);
        myLength += ioBuffer.AddIntAVP((short)AVPCommands.AVP_G2PWD, Password);
        ioBuffer.SetPacketLength(myLength);
        result = ioBuffer.SendPacket();
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");
        result = ioBuffer.GetPacket();
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");
        result = ioBuffer.CheckHeader(myPacketid);
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");
        result = ioBuffer.CheckCommand((short)Commands.SETADMINPWD_COMMAND);
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");
        AVPStatus = ioBuffer.getAVPStatus();
        if (AVPStatus.Equals("Status_OK"))
            return;
        throw new CAENRFIDException(AVPStatus);
    }

    /// <summary>
    /// A login succeeds or fails only through the status string; this method stores nothing on
    /// success, so later calls here carry no login flag of their own.
    /// </summary>
    public void DoLogin(int Password)
    {
        bool result;
        short myLength = HEADER_SIZE;

        string AVPStatus;
        short myPacketid;

        CAENRFIDReader.IOBuffer ioBuffer = new CAENRFIDReader.IOBuffer(m_data_provider);
        myPacketid = ioBuffer.AddHeader();

        myLength += ioBuffer.AddCommand((short)Commands.LOGIN_COMMAND);
        myLength += ioBuffer.AddIntAVP((short)AVPCommands.AVP_G2PWD, Password);
        ioBuffer.SetPacketLength(myLength);
        result = ioBuffer.SendPacket();
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");
        result = ioBuffer.GetPacket();
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");
        result = ioBuffer.CheckHeader(myPacketid);
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");
        result = ioBuffer.CheckCommand((short)Commands.LOGIN_COMMAND);
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");

        AVPStatus = ioBuffer.getAVPStatus();
        if (AVPStatus.Equals("Status_OK"))
            return;
        throw new CAENRFIDException(AVPStatus);
    }

    /// <summary>
    /// Logout carries no AVP, so the packet is the header plus the command, and the length is
    /// HEADER_SIZE plus the command size.
    /// </summary>
    public void DoLogout()
    {
        bool result;
        short myLength = HEADER_SIZE;

        string AVPStatus;
        short myPacketid;

        CAENRFIDReader.IOBuffer ioBuffer = new CAENRFIDReader.IOBuffer(m_data_provider);
        myPacketid = ioBuffer.AddHeader();
        myLength += ioBuffer.AddCommand((short)Commands.LOGOUT_COMMAND);
        ioBuffer.SetPacketLength(myLength);

        result = ioBuffer.SendPacket();
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");
        result = ioBuffer.GetPacket();

        if (result == false)
            throw new CAENRFIDException("@ Communication Error");

        result = ioBuffer.CheckHeader(myPacketid);
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");

        result = ioBuffer.CheckCommand((short)Commands.LOGOUT_COMMAND);
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");
        AVPStatus = ioBuffer.getAVPStatus();
        if (AVPStatus.Equals("Status_OK"))
            return;
        throw new CAENRFIDException(AVPStatus);
    }

    /// <summary>
    /// The parameter named DateTime hides System.DateTime inside this method. The string is sent as
    /// given, with no format applied or checked here.
    /// </summary>
    public void SetDateTime(string DateTime)
    {
        bool result;
        short myLength = HEADER_SIZE;

        string AVPStatus;
        short myPacketid;

        CAENRFIDReader.IOBuffer ioBuffer = new CAENRFIDReader.IOBuffer(m_data_provider);
        myPacketid = ioBuffer.AddHeader();
        myLength += ioBuffer.AddCommand((short)Commands.SETDATETIME_COMMAND);
        myLength += ioBuffer.AddStringAVP((short)AVPCommands.AVP_DATETIME, DateTime);
        ioBuffer.SetPacketLength(myLength);
        result = ioBuffer.SendPacket();
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");
        result = ioBuffer.GetPacket();
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");
        result = ioBuffer.CheckHeader(myPacketid);
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");
        result = ioBuffer.CheckCommand((short)Commands.SETDATETIME_COMMAND);
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");
        AVPStatus = ioBuffer.getAVPStatus();
        if (AVPStatus.Equals("Status_OK"))
            return;
        throw new CAENRFIDException(AVPStatus);
    }

    /// <summary>
    /// Reads the current Q as a short AVP. SetQ_EPC_C1G2 writes the same AVP_G2Q with
    /// G2SETQ_COMMAND, so a value read here can be written back unchanged.
    /// </summary>
    public short GetQ_EPC_C1G2()
    {
        bool result;
        short Q;
        short myLength = HEADER_SIZE;

        string AVPStatus;
        short myPacketid;

        CAENRFIDReader.IOBuffer ioBuffer = new CAENRFIDReader.IOBuffer(m_data_provider);
        myPacketid = ioBuffer.AddHeader();
        myLength += ioBuffer.AddCommand((short)Commands.G2GETQ_COMMAND);
        ioBuffer.SetPacketLength(myLength);
        result = ioBuffer.SendPacket();
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");
        result = ioBuffer.GetPacket();
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");
        result = ioBuffer.CheckHeader(myPacketid);
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");
        result = ioBuffer.CheckCommand((short)Commands.G2GETQ_COMMAND);
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");

        try
        {
            // Q is read before the status, and a parse failure is rethrown with e.ToString() as
            // its message.
            Q = ioBuffer.getShortAVP((short)AVPCommands.AVP_G2Q);
            AVPStatus = ioBuffer.getAVPStatus();
        }
        catch (CAENRFIDException e)
        { throw new CAENRFIDException(e.ToString()); }

        if (AVPStatus.Equals("Status_OK"))
        { return Q; }
        throw new CAENRFIDException(AVPStatus);
    }

    /// <summary>
    /// Q is sent without a range check; only the reader's status decides whether it is accepted.
    /// </summary>
    public void SetQ_EPC_C1G2(short Q)
    {
        bool result;
        short myLength = HEADER_SIZE;

        string AVPStatus;
        short myPacketid;

        CAENRFIDReader.IOBuffer ioBuffer = new CAENRFIDReader.IOBuffer(m_data_provider);
        myPacketid = ioBuffer.AddHeader();
        myLength += ioBuffer.AddCommand((short)Commands.G2SETQ_COMMAND);
        myLength += ioBuffer.AddShortAVP((short)AVPCommands.AVP_G2Q, Q);
        ioBuffer.SetPacketLength(myLength);
        result = ioBuffer.SendPacket();

        if (result == false)
            throw new CAENRFIDException("@ Communication Error");

        result = ioBuffer.GetPacket();
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");

        result = ioBuffer.CheckHeader(myPacketid);
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");

        result = ioBuffer.CheckCommand((short)Commands.G2SETQ_COMMAND);
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");

        AVPStatus = ioBuffer.getAVPStatus();
        if (AVPStatus.Equals("Status_OK"))
        return;
        throw new CAENRFIDException(AVPStatus);
    }
    #endregion

    /// <summary>
    /// Inventory reads tags with RAWREADID_COMMAND and parses them with getTagsAVP. The
    /// InventoryTag overloads use NEWRAWREADID_COMMAND with getIDsAVP or getIDsAVPNew. Each parser
    /// receives GetSource(Source) rather than the plain name.
    /// </summary>
    protected internal CAENRFIDTag[] Inventory(string Source)
    {
        bool result;

        short myLength = HEADER_SIZE;

        int myTagsCount, myTagsIndex;
        ArrayList myTags;

        short myPacketid;
        CAENRFIDTag[] myArrayTag = null;

        CAENRFIDReader.IOBuffer ioBuffer = new CAENRFIDReader.IOBuffer(m_data_provider);
        myPacketid = ioBuffer.AddHeader();
        myLength += ioBuffer.AddCommand((short)Commands.RAWREADID_COMMAND);
        myLength += ioBuffer.AddStringAVP((short)AVPCommands.AVP_SOURCE_NAME, Source);
        ioBuffer.SetPacketLength(myLength);
        result = ioBuffer.SendPacket();
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");
        result = ioBuffer.GetPacket();
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");
        result = ioBuffer.CheckHeader(myPacketid);
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");
        result = ioBuffer.CheckCommand((short)Commands.RAWREADID_COMMAND);
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");

        try
        {

            // Parsing sits in the try, so any CAENRFIDException it throws is rethrown with the
            // original's full ToString text as its message.
            myTags = ioBuffer.getTagsAVP(GetSource(Source));

            // The count is read once before the loop because each RemoveAt shrinks the list;
            // testing myTags.Count in the loop condition would stop halfway.
            myTagsCount = myTags.Count;
            // Zero tags returns null, not an empty array, so callers must test for null before
            // using the result.
            if (myTagsCount > 0)
            { myArrayTag = new CAENRFIDTag[myTagsCount];
                // Each pass copies element 0 and then removes it, so the list drains in order.
                // With 3 tags, the passes copy t0, t1 and t2 into slots 0, 1 and 2 and leave the
                // ArrayList empty.
                for (myTagsIndex = 0; myTagsIndex < myTagsCount; myTagsIndex++)
                { myArrayTag[myTagsIndex] = (CAENRFIDTag)myTags[0]; myTags.RemoveAt(0);   }
            }
            return myArrayTag;
        }
        catch (CAENRFIDException e)
        { throw new CAENRFIDException(e.ToString()); }
    }

    /// <summary>
    /// Unmasked inventory with the newer command: only the source name is sent, and the reply is
    /// parsed by getIDsAVP.
    /// </summary>
    protected internal CAENRFIDTag[] InventoryTag(string Source)
    {
        bool result;
        short myLength = HEADER_SIZE;
        int myTagsCount, myTagsIndex;
        ArrayList myTags;
        short myPacketid;
        CAENRFIDTag[] myArrayTag = null;

        CAENRFIDReader.IOBuffer ioBuffer = new CAENRFIDReader.IOBuffer(m_data_provider);
        myPacketid = ioBuffer.AddHeader();
        myLength += ioBuffer.AddCommand((short)Commands.NEWRAWREADID_COMMAND);
        myLength += ioBuffer.AddStringAVP((short)AVPCommands.AVP_SOURCE_NAME, Source);
        ioBuffer.SetPacketLength(myLength);
        result = ioBuffer.SendPacket();
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");
        result = ioBuffer.GetPacket();
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");
        result = ioBuffer.CheckHeader(myPacketid);
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");
        result = ioBuffer.CheckCommand((short)Commands.NEWRAWREADID_COMMAND);
        if (result == false)
            throw new CAENRFIDException("@ Communication Error");

        try
        {
            myTags = ioBuffer.getIDsAVP(GetSource(Source));

            myTagsCount = myTags.Count;
            // As in Inventory, an empty reply yields null, and the copy loop empties myTags front
            // to back.
            if (myTagsCount > 0)
            {
                myArrayTag = new CAENRFIDTag[myTagsCount];
                for (myTagsIndex = 0; myTagsIndex < myTagsCount; myTagsIndex++)
                { myArrayTag[myTagsIndex] = (CAENRFIDTag)myTags[0]; myTags.RemoveAt(0);   }
            }
            return myArrayTag;

        }
        catch (CAENRFIDException e)
        { throw new CAENRFIDException(e.ToString()); }
    }

    /// <summary>
    /// Masked inventory: sends the mask bytes with their length, the start position and the flag
    /// word. Flag bits 0x01, 0x08, 0x10, 0x40 and 0x100 tell getIDsAVPNew which fields to parse:
    /// id, RSSI, TID, XPC and read point.
    /// </summary>
    protected internal CAENRFIDTag[] InventoryTag(string Source,
            byte[] Mask,
            short MaskLength,
            short position,
            short flag )
    {
        bool result;
        short myLength = HEADER_SIZE;
        int myTagsCount, myTagsIndex;
        ArrayList myTags;
        bool id_f, rssi_f, tid_f, xpc_f, readpoint_f;

        int FlagID=0x0001;

        int FlagRSSI=0x0008;

        int FlagTID=0x0010;

        int FlagXPC=0x0040;

        int FlagREADPOINT=0x0100;

        // The field choices are decoded from the flag before it is masked; 0xFF59 keeps all five
        // of those bits, so decoding afterward would give the same result.
        if ((flag & FlagID) == FlagID)
            id_f = true;
        else
            id_f = false;

        if ((flag & FlagRSSI) == FlagRSSI)
            rssi_f = true;
        else
            rssi_f = false;

        if ((flag & FlagTID) == FlagTID)
            tid_f = true;
        else
            tid_f = false;

        if ((flag & FlagXPC) == FlagXPC)
            xpc_f = true;
        else
            xpc_f = false;

        if ((flag & FlagREADPOINT) == FlagREADPOINT)
            readpoint_f = true;
        else
            readpoint_f = false;

        //reset bit for contact with reader
        flag = (short)(flag & 0xFF59);


        // The 0xFF59 mask above clears bits 0x02, 0x04, 0x20 and 0x80 before sending. For example,
        // flag 0x0027 goes out as 0x0001, while 0x0109 goes out unchanged. EventInventoryTag
        // applies no such mask.
        short myPacketid;
        CAENRFIDTag[] myArrayTag = null;

        CAENRFIDReader.IOBuffer ioBuffer = new CAENRFIDReader.IOBuffer(m_data_provider);
        myPacketid = ioBuffer.AddHeader();

        myLength += ioBuffer.AddCommand((short)Commands.NEWRAWREADID_COMMAND);
        myLength += ioBuffer.AddStringAVP((short)AVPCommands.AVP_SOURCE_NAME, Source);
        // AVP order is source, mask length, mask data, start address, then flag word; the bank
        // overload inserts one AVP after the source and otherwise keeps this order.
        myLength += ioBuffer.AddShortAVP((short)AVPCommands.AVP_LENGTH, MaskLength);
        myLength += ioBuffer.AddDataAVP((short)AVPCommands.AVP_TAGID,  Mask);
        myLength += ioBuffer.AddShortAVP((short)AVPCommands.AVP_TAGADDRESS, position);
        myLength += ioBuffer.AddShortAVP((short)AVPCommands.AVP_BYTEMASK, flag);

        ioBuffer.SetPacketLength(myLength);
        result=ioBuffer.SendPacket();
        if (result==false)
        throw new CAENRFIDException("@ Communication Error");
        result=ioBuffer.GetPacket();
        if (result==false)
        throw new CAENRFIDException("@ Communication Error");
        result=ioBuffer.CheckHeader(myPacketid);
        if (result==false)
            throw new CAENRFIDException("@ Communication Error");
        result=ioBuffer.CheckCommand((short)Commands.NEWRAWREADID_COMMAND);
        if (result==false)
        throw new CAENRFIDException("@ Communication Error");

        try
        {
            // The five booleans are passed as rssi, id, tid, xpc, readpoint, so a field parses
            // only when its bit was set in the caller's flag.
            myTags = ioBuffer.getIDsAVPNew(GetSource(Source), rssi_f, id_f, tid_f, xpc_f, readpoint_f);
            myTagsCount = myTags.Count;
            if (myTagsCount > 0)
            { myArrayTag = new CAENRFIDTag[myTagsCount];
                for (myTagsIndex = 0; myTagsIndex < myTagsCount; myTagsIndex++)
                { myArrayTag[myTagsIndex] = (CAENRFIDTag)myTags[0]; myTags.RemoveAt(0);   }
            }
            return myArrayTag;
        }
        catch (CAENRFIDException e)
        { throw new CAENRFIDException(e.ToString()); }
    }

    /// <summary>
    /// Same as the masked overload, but it adds AVP_MEMBANCK right after the source name, so the
    /// bank value travels ahead of the mask AVPs.
    /// </summary>
    protected internal CAENRFIDTag[] InventoryTag(string Source,
            short bank,
            byte [] Mask,
            short MaskLength,
            short position,
            short flag )
    {
        bool result;

        short myLength = HEADER_SIZE;

        int myTagsCount, myTagsIndex;
        ArrayList myTags;

        bool id_f, rssi_f, tid_f, xpc_f, readpoint_f;

        int FlagID=0x0001;

        int FlagRSSI=0x0008;

        int FlagTID=0x0010;

        int FlagXPC=0x0040;

        int FlagREADPOINT=0x0100;

        if ((flag & FlagID) == FlagID)
            id_f = true;
        else
            id_f = false;

        if ((flag & FlagRSSI) == FlagRSSI)
            rssi_f = true;
        else
            rssi_f = false;

        if ((flag & FlagTID) == FlagTID)
            tid_f = true;
        else
            tid_f = false;

        if ((flag & FlagXPC) == FlagXPC)
            xpc_f = true;
        else
            xpc_f = false;

        if ((flag & FlagREADPOINT) == FlagREADPOINT)
            readpoint_f = true;
        else
            readpoint_f = false;

        //reset bit for contact with reader
        flag = (short)(flag & 0xFF59);

        short myPacketid;
        CAENRFIDTag[] myArrayTag = null;

        CAENRFIDReader.IOBuffer ioBuffer = new CAENRFIDReader.IOBuffer(m_data_provider);
        myPacketid = ioBuffer.AddHeader();

        myLength += ioBuffer.AddCommand((short)Commands.NEWRAWREADID_COMMAND);
        myLength += ioBuffer.AddStringAVP((short)AVPCommands.AVP_SOURCE_NAME, Source);
        // The bank is sent as a short AVP with no range check here.
        myLength += ioBuffer.AddShortAVP((short)AVPCommands.AVP_MEMBANCK, bank);
        myLength += ioBuffer.AddShortAVP((short)AVPCommands.AVP_LENGTH,MaskLength);
        myLength += ioBuffer.AddDataAVP((short)AVPCommands.AVP_TAGID,  Mask);
        myLength += ioBuffer.AddShortAVP((short)AVPCommands.AVP_TAGADDRESS, position);
        myLength += ioBuffer.AddShortAVP((short)AVPCommands.AVP_BYTEMASK, flag);

        ioBuffer.SetPacketLength(myLength);
        result=ioBuffer.SendPacket();
        if (result==false)
        throw new CAENRFIDException("@ Communication Error");
        result=ioBuffer.GetPacket();
        if (result==false)
        throw new CAENRFIDException("@ Communication Error");
        result=ioBuffer.CheckHeader(myPacketid);
        if (result==false)
        throw new CAENRFIDException("@ Communication Error");
        result=ioBuffer.CheckCommand((short)Commands.NEWRAWREADID_COMMAND);
        if (result==false)
        throw new CAENRFIDException("@ Communication Error");

        try
        {
            // Reply parsing and the null-on-empty result match the overload without a bank.
            myTags = ioBuffer.getIDsAVPNew(GetSource(Source), rssi_f, id_f, tid_f, xpc_f, readpoint_f);
            myTagsCount = myTags.Count;
            if (myTagsCount > 0)
            {
                myArrayTag = new CAENRFIDTag[myTagsCount];
                for (myTagsIndex = 0; myTagsIndex < myTagsCount; myTagsIndex++)
                { myArrayTag[myTagsIndex] = (CAENRFIDTag)myTags[0]; myTags.RemoveAt(0);   }
            }
            return myArrayTag;
        }
        catch (CAENRFIDException e)
        { throw new CAENRFIDException(e.ToString()); }
    }

    /// <summary>
    /// Returns false without sending when an event inventory is already in progress or when the
    /// flag combination is rejected. Without singulation bits it parses one reply and raises one
    /// event on the calling thread. With singulation bits it starts a listener thread and returns
    /// true at once.
    /// </summary>
    protected internal bool EventInventoryTag(string Source,
            byte[] Mask,
            short MaskLength,
            short position,
            short flag )
    {
        // The mutex is held only while InventoryInProgress is read, and it is released on both
        // branches before any packet work begins.
        InventoryMutex.WaitOne();
        if (InventoryInProgress == true)
        {
            InventoryMutex.ReleaseMutex();
            return false;
        }
        else
        {
            InventoryMutex.ReleaseMutex();
        }

        bool result;

        short myLength = HEADER_SIZE;

        int tags_count, index_tags;
        bool id_f, singulated_f, singulated_mask_f, rssi_f, tid_f, revisited_f, xpc_f, readpoint_f;
        ArrayList myTags;
        CAENRFIDTag my_tag;
        CAENRFIDNotify myNotify;

        ArrayList myArrayList = new ArrayList();

        // These flag bits are tested against the unmasked flag, and this method sends the same
        // unmasked flag.
        int FlagID=0x0001;
        int FlagSingulated=0x0002;
        int FlagSingulatedMask=0x0004;
        int FlagRSSI=0x0008;
        int FlagTID=0x0010;
        int FlagRevisitedTag=0x0020;
        int FlagXPC=0x0040;
        int FlagREADPOINT=0x0100;

        if ((flag & FlagID) == FlagID)
            id_f = true;
        else
            id_f = false;

        if ((flag & FlagSingulated) == FlagSingulated)
            singulated_f = true;
        else
            singulated_f = false;

        if ((flag & FlagSingulatedMask) == FlagSingulatedMask)
            singulated_mask_f = true;
        else
            singulated_mask_f = false;

        if ((flag & FlagRSSI) == FlagRSSI)
            rssi_f = true;
        else
            rssi_f = false;

        if ((flag & FlagTID) == FlagTID)
            tid_f = true;
        else
            tid_f = false;

        if ((flag & FlagRevisitedTag) == FlagRevisitedTag)
            revisited_f = true;
        else
            revisited_f = false;

        if ((flag & FlagXPC) == FlagXPC)
            xpc_f = true;
        else
            xpc_f = false;

        if ((flag & FlagREADPOINT) == FlagREADPOINT)
            readpoint_f = true;
        else
            readpoint_f = false;

        // RSSI (0x08) and singulated mask (0x04) each require singulated (0x02), and revisited
        // (0x20) requires both 0x02 and 0x04. For example, 0x0009 and 0x0023 return false, while
        // 0x000B and 0x0027 pass.
        if ((rssi_f==true) && (singulated_f==false))
            return false;

        if ((singulated_mask_f==true) && (singulated_f==false))
            return false;

        if ((revisited_f==true))
        {
            if ((singulated_mask_f==false) || (singulated_f==false))
                return false;
        }

        short myPacketid;

        CAENRFIDReader.IOBuffer ioBuffer = new CAENRFIDReader.IOBuffer(m_data_provider);
        myPacketid = ioBuffer.AddHeader();
        // The data provider is given the packet id before the request is sent.
        m_data_provider.SetInventoryPID(myPacketid);

        myLength += ioBuffer.AddCommand((short)Commands.NEWRAWREADID_COMMAND);
        myLength += ioBuffer.AddStringAVP((short)AVPCommands.AVP_SOURCE_NAME, Source);
        myLength += ioBuffer.AddShortAVP((short)AVPCommands.AVP_LENGTH, MaskLength);
        myLength += ioBuffer.AddDataAVP((short)AVPCommands.AVP_TAGID, Mask);
        myLength += ioBuffer.AddShortAVP((short)AVPCommands.AVP_TAGADDRESS, position);
        // Unlike InventoryTag, the flag is sent with all its bits, including 0x02, 0x04 and 0x20.
        myLength += ioBuffer.AddShortAVP((short)AVPCommands.AVP_BYTEMASK, flag);

        ioBuffer.SetPacketLength(myLength);
        // Only a send failure throws here. Receive, header and command failures below return
        // false, so the caller gets the same false as for a busy inventory or a rejected flag.
        result=ioBuffer.SendPacket();
        if (result==false)
        throw new CAENRFIDException("@ Communication Error");
        result=ioBuffer.GetPacket();

        if (result==false)
        {
            return false;
        };

        result=ioBuffer.CheckHeader(myPacketid);
        if (result==false)
        {
            return false;
        }

        result=ioBuffer.CheckCommand((short)Commands.NEWRAWREADID_COMMAND);
        if (result==false)
        return false;

        // Without either singulation bit, the reply is handled in this thread: one packet is
        // parsed and one event is raised.
        if ((singulated_mask_f==false && singulated_f==false))
        {

            try
            {
                myTags = ioBuffer.getIDsAVPNew(GetSource(Source), rssi_f, id_f, tid_f, xpc_f, readpoint_f);

                // The count is captured before the loop for the same reason as in Inventory: each
                // RemoveAt shortens myTags.
                tags_count= myTags.Count;
                if (tags_count>0)
                {
                    for (index_tags=0; index_tags < tags_count; index_tags++)
                    {
                        my_tag = (CAENRFIDTag) myTags[0];
                        myTags.RemoveAt(0);

                        // Each tag becomes a CAENRFIDNotify carrying the Source string passed in,
                        // the tag's id, length, timestamp, RSSI, TID, read point, XPC and PC, with
                        // the fixed values 4 and 0 as given.
                        myNotify = new CAENRFIDNotify(my_tag.GetId(),
                                Source,
                                my_tag.GetLength(),
                                4,
                                0,
                                my_tag.GetTimeStamp(),
                                my_tag.GetRSSI(),
                                my_tag.GetTID(),
                                my_tag.GetReadPoint(),
                                my_tag.GetXPC(),
                                my_tag.GetPC());

                        myArrayList.Add(myNotify);
                    }
                }

                CAENRFIDEventArgs myEvent;

                // An empty result still fires the event, with null event args, so handlers must
                // allow null.
                if (myArrayList.Count == 0)
                    myEvent = null;
                else
                    myEvent = new CAENRFIDEventArgs(myArrayList);
                // fireCAENRFIDEvent is called on the caller's thread before this method returns.
                fireCAENRFIDEvent(myEvent);

                myArrayList.Clear();
            }
            catch (CAENRFIDException e)
            { throw new CAENRFIDException(e.ToString());
            }
        }
        else
        {
            // Otherwise a listener object takes over the same ioBuffer and packet id. Its flag
            // arguments are ordered singulated, id, tid, rssi, xpc, readpoint, unlike
            // getIDsAVPNew's rssi, id, tid, xpc, readpoint, so keep each position when editing.
            InventoryListenerFunction = new CAENRFIDReader.InventoryListener(this, ioBuffer, GetSource(Source), myPacketid, singulated_f, id_f, tid_f, rssi_f, xpc_f, readpoint_f);

            // A new thread is created on each call, and the ThreadInventoryListener field is
            // overwritten with it.
            ThreadInventoryListener = new System.Threading.Thread(new System.Threading.ThreadStart(InventoryListenerFunction.runThread));

            // InventoryInProgress is set before the thread starts, so a listener that ends at once
            // clears it after. The check at the top runs under the mutex but then releases it, so
            // two callers racing through that gap can both pass the check and each start a listener.
            InventoryMutex.WaitOne();
            InventoryInProgress = true;
            InventoryMutex.ReleaseMutex();
            ThreadInventoryListener.Start();
            // Returns true once the thread starts, before the listener has read any reply to the
            // inventory.
            return true;
        }

        // Reached after the synchronous path, once the event has been fired.
        return true;
    }


}}
