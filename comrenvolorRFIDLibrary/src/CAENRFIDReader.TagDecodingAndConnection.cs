/*
 * Decodes tag reports from an RFID reader and manages the serial or TCP link that carries them.
 * IOBuffer walks a response as a fixed chain of AVPs (source name, read point, timestamp,
 * protocol, tag ID length, tag ID, then optional RSSI, TID, XPC and PC fields). An integer step
 * counter drives the walk, and each complete group becomes a CAENRFIDTag; a status AVP ends the
 * walk, and getAVPStatus maps its code to a message. DataProvider opens and closes the link, sends
 * packets under a transmit mutex, hands out packet IDs, appends received bytes to a shared raw
 * buffer and serves cached replies per packet ID in arrival order. ForceAbort writes one abort
 * byte, then polls mutex-guarded flags until a confirmation is seen or its deadline passes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using System.IO.Ports;
using System.Threading;
using com.renvolor.RFIDLibrary.Data;
using DateTimeHelper;

namespace com.renvolor.RFIDLibrary
{
    public partial class CAENRFIDReader : IDisposable
    {
        /// <summary>
        /// Buffer class, used to decode the response from the reader
        /// </summary>
        private partial class IOBuffer
        {
            /// <summary>
            /// Decodes a response from the reader, in a frame tag format
            /// </summary>
            /// <param name="LSource">the source wich was the response was sent for</param>
            /// <param name="rssi">the boolean value for rssi. True if response contains rssi data, false if response does not contain rssi data</param>
            /// <param name="TID">the boolean value for TID. True if response contains TID data, false if response does not contain TID data</param>
            /// <param name="rescod">true if the response contained a status, false otherwise</param>
            /// <param name="compact">the boolean value for compact protocol . True if protocol used is compact, false otherwise</param>
            /// <param name="PC">the boolean value for PC. True if reader response contains PC , False otherwise</param>
            /// <param name="XPC">the boolean value for XPC. True if reader response contains XPC, False otherwise</param>
            protected internal CAENRFIDTag getFramedTag(CAENRFIDLogicalSource LSource, bool rssi, bool TID,bool compact ,bool XPC,bool PC, out bool rescod)
                {

                    // Decodes at most one tag per call. AVPCase is a step counter: 0 source name,
                    // 1 read point, 2 timestamp, 3 protocol, 4 tag ID length, 5 tag ID. The
                    // optional steps 8 RSSI, 9 TID length, 10 TID value, 11 XPC and 12 PC follow
                    // in that order, each skipped when its flag is false. Step 6 reads a status,
                    // and step 7 replaces steps 0 to 5 in compact mode. The walk stops only when a
                    // step sets AVPCase back to 0, which happens after a tag is built or a status
                    // is read.
                    int oldIndex=0;
                    int AVPCase=0;
                    string SourceCur;
                    // reading default value
                    string Status=null;
                    string antID="";
                    // FrameSize starts at 12 but step 4 overwrites it before step 5 uses it, so
                    // the default matters only if that order changes; step 9 later reuses the same
                    // variable for the TID length.
                    short FrameSize=12;
                    short RSSI=0;
                    Proto ProtocolCur;
                    byte[] data;
                    // pc and xpc start as zero-filled buffers of 2 and 4 bytes, so a tag built
                    // with XPC or PC but without TID still receives a 2-byte pc argument.
                    byte[] pc = new byte[2];
                    byte[] xpc = new byte[4];
                    byte[] xpcrfu = new byte[2];
                    Boolean loop;
                    CAENRFIDProtocol ProtocolLib;
                    // dt defaults to the local time at the start of the call; compact tags keep
                    // this value because the compact step reads no timestamp AVP.
                    DateTime dt = DateTime.Now;
                    short wPID;
                    // Once set, correct_epc stops the loop from fetching further packets, so the
                    // status step reads from the same buffer the failing step was rewound in.
                    Boolean correct_epc = false;

                    // The packet ID is read once and used for every fetch in this call.
                    wPID = this.getAVPPid();
                    loop = false;
                    ProtocolLib = CAENRFIDProtocol.CAENRFID_MULTYPROTOCOL;
                    data = new byte[2];
                    CAENRFIDTag Tag=null;

                   

                    // Each pass runs exactly one step. Until correct_epc is set, a packet is
                    // fetched with wPID before the step, and a false return from GetPacket aborts
                    // the whole decode with a communication error.
                    while (!loop)
                    {
                        if (!correct_epc)
                        {
                            if (!GetPacket(wPID))//get first packet from the reader
                            {
                                throw new CAENRFIDException("@ Communication Error");
                            }
                        }

                        // Only the first pass starts below 6 when compact is true, because step 7
                        // moves on to 8 or higher, to 6, or to 0. In practice every compact decode
                        // goes straight to step 7, while the status and optional trailing steps
                        // run unchanged.
                        if ((compact == true) && (AVPCase < 6))
                        {
                            AVPCase = 7;
                        }
                        switch (AVPCase)
                        {
                            case 0: //logical source AVP
                                try
                                {
                                    // The position is saved so that, if this AVP is not a source
                                    // name or names a different source, the buffer can be rewound
                                    // and the same bytes reread as a status AVP.
                                    oldIndex = IBuffer.position();
                                    SourceCur = this.getstringAVP((short)AVPCommands.AVP_SOURCE_NAME, MAX_CHAR_DESCRIPTION);
                                    if (!SourceCur.Equals(LSource.GetName()))
                                    {
                                        throw new CAENRFIDException("@ Communication Error");
                                    }
                                    AVPCase=1; }
                                catch (CAENRFIDException e1)
                                {
                                    // Rewinding returns to the start of the AVP that failed to
                                    // match. Step 6 then parses it as a status, and the call ends
                                    // with Tag still null.
                                    IBuffer.position(oldIndex);
                                    correct_epc = true;
                                    AVPCase=6;
                                }
                                break;
                            case 1: //source name AVP
                                try
                                {
                                    // The read point name becomes antID, the antenna name stored
                                    // in every tag this call builds.
                                    antID = this.getstringAVP((short)AVPCommands.AVP_READPOINT_NAME, 5);
                                    AVPCase=2; }
                                catch (Exception e)
                                {
                                    throw new CAENRFIDException("@ Communication Error");
                                }
                                break;
                            case 2:
                                try
                                {
                                    // The timestamp AVP yields two numbers. ts[0] is converted as
                                    // whole Unix seconds, and ts[1] is divided by 1000 with
                                    // integer division before being added as milliseconds. For
                                    // example, ts[1] = 345678 adds 345 ms and drops the remaining
                                    // 678.
                                    UInt32[] ts = getDateAVP((short)AVPCommands.AVP_TIMESTAMP);
                                    dt = DateTimeHelperClass.FromUnixSec2DateTime((long)ts[0]);
                                    dt = dt.AddMilliseconds((double)(ts[1] / 1000));
                                    AVPCase = 3;
                                }
                                catch (Exception e) { throw new CAENRFIDException("@ Communication Error"); }
                                break;

                            case 4: //frame size AVP
                                try
                                {
                                    // Step 4 runs after step 3 despite the case order, since the
                                    // protocol step jumps here. The length read sets how many
                                    // bytes step 5 takes for the tag ID.
                                    FrameSize = getShortAVP((short)AVPCommands.AVP_TAGIDLENGTH);
                                    AVPCase = 5;
                                }
                                catch (Exception e) { throw new CAENRFIDException("@ Communication Error"); }
                                break;
                            case 3: //protocol
                                try
                                {
                                    
                                    // Protocol codes outside the six listed leave ProtocolLib at
                                    // its multiprotocol default.
                                    ProtocolCur = (Proto)getShortAVP((short)AVPCommands.AVP_TAGTYPE);
                                    switch (ProtocolCur)
                                    {
                                        case Proto.PROTO_ISO180006B: ProtocolLib = CAENRFIDProtocol.CAENRFID_ISO18000_6b; break;
                                        case Proto.PROTO_EPCC1G1: ProtocolLib = CAENRFIDProtocol.CAENRFID_EPC_C1G1; break;
                                        case Proto.PROTO_ISO180006A: ProtocolLib = CAENRFIDProtocol.CAENRFID_ISO18000_6a; break;
                                        case Proto.PROTO_EPCC1G2: ProtocolLib = CAENRFIDProtocol.CAENRFID_EPC_C1G2; break;
                                        case Proto.PROTO_MULTI: ProtocolLib = CAENRFIDProtocol.CAENRFID_MULTYPROTOCOL; break;
                                        case Proto.PROTO_EPC119: ProtocolLib = CAENRFIDProtocol.CAENRFID_EPC119; break;
                                    }

                                    AVPCase=4; }
                                catch (Exception e1)
                                {
                                    throw new CAENRFIDException("@ Communication Error");
                                }
                                break;
                            case 5: //TAG AVP
                                try
                                {
                                    oldIndex = IBuffer.position();
                                    data = getDataAVP((short)AVPCommands.AVP_TAGID, FrameSize);

                                    // The first true flag among rssi, TID, XPC and PC picks the
                                    // next step. With all four false, the tag is built at once
                                    // with RSSI 0 and the walk ends.
                                    if (rssi) { AVPCase = 8; }
                                    else if (TID) { AVPCase = 9; }
                                    else if (XPC) { AVPCase = 11; }
                                    else if (PC) { AVPCase = 12; }
                                    else
                                    {
                                        Tag = new CAENRFIDTag(data, ProtocolLib,(short) data.Length, LSource, antID, (short)0, dt);
                                        AVPCase=0;
                                    }
                                }
                                catch (
                                    Exception e) { throw new CAENRFIDException("@ Communication Error"); }
                                break;
                            case 6: //Status
                                // Any status ends the decode, whatever its code. The position is
                                // then pushed to the buffer's capacity, so no further bytes of
                                // this response are read.
                                Status = this.getAVPStatus();
                                IBuffer.position(IBuffer.capacity());
                                AVPCase=0;
                                break;
                            case 7: //Compact Proto
                                try
                                {
                                    // The compact step reads no source, read point, timestamp or
                                    // protocol AVP. It fixes the protocol to EPC Class 1 Gen 2 and
                                    // the antenna to Ant0, and reads the tag ID without a
                                    // preceding length AVP.
                                    ProtocolLib = CAENRFIDProtocol.CAENRFID_EPC_C1G2;
                                    antID = "Ant0";
                                    oldIndex = IBuffer.position();
                                    data = getDataAVPCompact((short)AVPCommands.AVP_TAGID);

                                    if (rssi) { AVPCase = 8; }
                                    else if (TID) { AVPCase = 9; }
                                    else if (XPC) { AVPCase = 11; }
                                    else if (PC) { AVPCase = 12; }
                                    else
                                    {
                                        Tag = new CAENRFIDTag(data, ProtocolLib,(short)data.Length, LSource, antID, (short)0, dt);
                                        AVPCase = 0;
                                    }
                                }
                                catch
                                {
                                    // As in step 0, a failed read rewinds and rereads the same
                                    // bytes as a status AVP, without fetching another packet.
                                    IBuffer.position(oldIndex);
                                    correct_epc = true;
                                    AVPCase = 6;
                                }
                                break;
                            case 8://RSSI
                            try
                            {
                                // The RSSI value is stored as read. It stays 0 for tags decoded
                                // without the rssi flag, and it is passed to every later
                                // constructor in this call.
                                RSSI=this.getShortAVP((short)AVPCommands.AVP_RSSI);
                                if (TID) { AVPCase = 9; }
                                else if (XPC) { AVPCase = 11; }
                                else if (PC) { AVPCase = 12; }
                                else
                                    {
                                        Tag = new CAENRFIDTag(data, ProtocolLib, (short)data.Length, LSource, antID, RSSI, dt);
                                        AVPCase = 0;
                                    }
                            }
                            catch (Exception e)
                            {throw new CAENRFIDException("@ Communication Error");}
                            break;
                            case 9://TID
                            try
                            {
                                // AVP_LENGTH gives the TID length and reuses FrameSize. A length
                                // of 0 means no TID value follows, and the decode moves on to XPC,
                                // PC or the tag itself.
                                FrameSize = this.getShortAVP((short)AVPCommands.AVP_LENGTH);
                                if(FrameSize ==0)
                                {
                                    if (XPC) { AVPCase = 11; }
                                    else if (PC) { AVPCase = 12; }
                                    else
                                    {
                                        Tag = new CAENRFIDTag(data, ProtocolLib, (short)data.Length, LSource, antID, RSSI, dt);
                                        AVPCase = 0;
                                    }
                                }
                                else
                                {AVPCase=10;}
                            }
                            catch
                            {throw new CAENRFIDException("@ Communication Error");}
                            break;
                            case 10:
                            try
                            {
                                

                                // The TID bytes, FrameSize long, are stored in pc. That array is
                                // what the tag constructors receive in their pc parameter from
                                // here on.
                                pc = getDataAVP((short)AVPCommands.AVP_TAG_VALUE, FrameSize);
                                if (XPC) { AVPCase = 11; }
                                else if (PC) { AVPCase = 12; }
                                else
                                {
                                    Tag = new CAENRFIDTag(data, ProtocolLib,(short) data.Length, LSource, antID, RSSI,pc, dt);
                                    AVPCase=0;
                                }
                            }
                            catch
                            {throw new CAENRFIDException("@ Communication Error");}
                            break;
                            case 11:
                            try
                            {
                                // XPC is read as exactly 4 bytes. Without TID, the pc passed on is
                                // still the zero-filled 2-byte default.
                                xpc = getDataAVP((short)AVPCommands.AVP_XPC,4);
                                if (PC) { AVPCase = 12; }
                                else
                                {
                                        Tag = new CAENRFIDTag(data, ProtocolLib, (short)data.Length, LSource, antID, RSSI,pc, dt,xpc);
                                        AVPCase=0;
                                    }
                            }
                            catch(CAENRFIDException e)
                            { throw new CAENRFIDException("@ Communication Error"); }
                            break;
                            case 12:
                            try
                            {
                                // The AVP_PC value is read as 2 bytes into xpcrfu. This is always
                                // the last optional step, so the tag is built with every field
                                // gathered so far.
                                xpcrfu = getDataAVP((short)AVPCommands.AVP_PC,2);
                                
                                Tag = new CAENRFIDTag(data, ProtocolLib, (short)data.Length, LSource, antID, RSSI,pc, dt,xpc,xpcrfu);
                                AVPCase=0;
                            }
                            catch (CAENRFIDException e)
                            { throw new CAENRFIDException("@ Communication Error"); }
                            break;




                        }

                        // Returning to 0 is the only way out of the loop: either a tag was built
                        // or a status was read.
                        if (AVPCase == 0)
                        {
                            loop = true;
                        }
                    }

                    // rescod reports only whether a status AVP was read, not its value. An error
                    // status also gives true with a null Tag, and a decoded tag gives false.
                    if (Status != null)
                    {
                        rescod = true;
                    }
                    else
                    {
                        rescod = false;
                    }
                    return Tag;
                }

            /// <summary>
            /// Decodes a not frame response from the reader
            /// </summary>
            /// <param name="LSource">the source wich was the response was sent for</param>
            /// <param name="rssi">whether the response will contain the RSSI or not </param>
            /// <param name="TID">whether the response will contain the TID or not </param>
            /// <param name="rescod">true if the response status is OK, false otherwise</param>
            /// <returns>an arraylist containing CAENRFIDTags</returns>
            protected internal ArrayList getNotFramedTags(CAENRFIDLogicalSource LSource, bool rssi, bool TID, out bool rescod)
            {

                // Unlike getFramedTag, this walks only the bytes already in IBuffer, fetching
                // nothing, and collects every tag group into Tags until the position reaches the
                // buffer's capacity. Steps keep the same order, with RSSI at 7 instead of 8 and no
                // compact, XPC or PC steps. After each tag, AVPCase returns to 0 and the next
                // group starts with a source name.
                int oldIndex=0;
                int AVPCase=0;
                string SourceCur;
                //reading default value
                string Status = "@ Communication Error";
         
              

                string antID="";
                DateTime dt= DateTime.Now;

                // Step 4 sets FrameSize for every tag, so a TID length left from the previous tag
                // never sizes the next tag ID.
                short FrameSize=12;
                // RSSI is not reset between tags. With rssi true, each tag reads its own value
                // before being stored; with rssi false, it stays 0 for the whole list.
                short RSSI=0;
                Proto ProtocolReceived;
                byte[] data = new byte[2];
                byte[] pc;

                CAENRFIDProtocol ProtocolLib = CAENRFIDProtocol.CAENRFID_MULTYPROTOCOL;
                CAENRFIDTag Tag;
                ArrayList Tags = new ArrayList();
                UInt32[] ts;
          


                //Getting raw data from buffer
                while (IBuffer.position()<IBuffer.capacity())
                {
                    switch (AVPCase)
                    {
                        case 0: //logical source AVP
                                try
                                {
                                    // A source name that is missing, unreadable or different from
                                    // LSource's name sends the walk to the status step from the
                                    // saved position.
                                    oldIndex = IBuffer.position();
                                    SourceCur = this.getstringAVP((short)AVPCommands.AVP_SOURCE_NAME,MAX_CHAR_DESCRIPTION);
                                    if (!SourceCur.Equals(LSource.GetName())) { throw new CAENRFIDException("@ Communication Error"); }
                                    AVPCase=1; }
                                catch
                                {
                                    IBuffer.position(oldIndex);
                                    // The rewind lets step 6 reread the same AVP as the closing
                                    // status of the response.
                                    AVPCase=6;
                                }
                                break;

                        case 1: //source name AVP
                                try
                                {
                                    antID = this.getstringAVP((short)AVPCommands.AVP_READPOINT_NAME,5);
                                    AVPCase=2; }
                                catch (Exception e)
                                {throw new CAENRFIDException("@ Communication Error");}
                                break;

                        case 2://TIMESTAMP
                            try
                            {
                                // Same conversion as in the framed decode: whole seconds from
                                // ts[0], plus ts[1] divided by 1000 with integer division, added
                                // as milliseconds.
                                ts = this.getDateAVP((short)AVPCommands.AVP_TIMESTAMP);
                                dt = DateTimeHelperClass.FromUnixSec2DateTime((long)ts[0]);
                                dt = dt.AddMilliseconds((double)(ts[1] / 1000));
                                AVPCase = 3;
                            }
                            catch { throw new CAENRFIDException("@ Communication Error"); }
                            break;

                        case 4: //frame size AVP
                                try
                                { 
                                    // Reached from step 3; the length read here sizes the tag ID
                                    // read in step 5.
                                    FrameSize = this.getShortAVP((short)AVPCommands.AVP_TAGIDLENGTH);
                                    AVPCase=5;
                                }
                                catch{throw new CAENRFIDException("@ Communication Error");}
                                break;

                        case 3: //protocol
                                try
                                {
                                    // Unknown protocol codes leave ProtocolLib as the previous
                                    // tag's protocol, or as the multiprotocol default for the
                                    // first tag.
                                    ProtocolReceived = (Proto)this.getShortAVP((short)AVPCommands.AVP_TAGTYPE);
                                    switch (ProtocolReceived)
                                    {
                                        case Proto.PROTO_ISO180006B: ProtocolLib = CAENRFIDProtocol.CAENRFID_ISO18000_6b; break;
                                        case Proto.PROTO_EPCC1G1: ProtocolLib = CAENRFIDProtocol.CAENRFID_EPC_C1G1; break;
                                        case Proto.PROTO_ISO180006A: ProtocolLib = CAENRFIDProtocol.CAENRFID_ISO18000_6a; break;
                                        case Proto.PROTO_EPCC1G2: ProtocolLib = CAENRFIDProtocol.CAENRFID_EPC_C1G2; break;
                                        case Proto.PROTO_MULTI: ProtocolLib = CAENRFIDProtocol.CAENRFID_MULTYPROTOCOL; break;
                                        case Proto.PROTO_EPC119: ProtocolLib = CAENRFIDProtocol.CAENRFID_EPC119; break;
                                    }
                                    AVPCase=4;
                                }
                                catch{throw new CAENRFIDException("@ Communication Error");}
                                break;

                        case 5: //TAG AVP
                                try
                                {
                                    oldIndex = IBuffer.position();
                                    data = this.getDataAVP((short)AVPCommands.AVP_TAGID, FrameSize);

                                    // RSSI is handled before TID; with TID the tag is recorded by
                                    // the TID steps.
                                    if (rssi) { AVPCase = 7; }
                                    else if (TID) { AVPCase = 9; }
                                    else
                                    {
                                        // Tags without RSSI or TID are stored with RSSI 0 and no
                                        // TID.
                                        Tag = new CAENRFIDTag(data, ProtocolLib, (short)data.Length, LSource, antID, 0, dt);
                                        Tags.Add(Tag);
                                        AVPCase=0;
                                    }
                                }
                                catch { throw new CAENRFIDException("@ Communication Error"); }
                                break;

                        case 6: //Status
                                // Moving the position to the capacity ends the while loop. AVPCase
                                // stays 6, which has no effect because the loop does not run
                                // again.
                                Status = this.getAVPStatus();
                                IBuffer.position(IBuffer.capacity());
                                break;

                        case 7: //RSSI
                            try
                            {
                                RSSI = this.getShortAVP((short)AVPCommands.AVP_RSSI);
                                // With TID the tag is recorded by the TID steps, with this RSSI.
                                if (TID) { AVPCase = 9; }
                                else
                                {
                                    Tag = new CAENRFIDTag(data, ProtocolLib, (short)data.Length, LSource, antID, RSSI, dt);
                                    Tags.Add(Tag);
                                    AVPCase=0;
                                }
                            }
                            catch { throw new CAENRFIDException("@ Communication Error");}
                            break;

                        case 9://TID
                            try
                            {
                                // A zero TID length records the tag without a TID. The break
                                // inside the try leaves the switch directly, with AVPCase already
                                // 0 for the next group.
                                FrameSize = this.getShortAVP((short)AVPCommands.AVP_LENGTH);
                                //Test EPC 1.19
                                if (FrameSize == 0)
                                {
                                    Tag = new CAENRFIDTag(data, ProtocolLib, (short)data.Length, LSource, antID, RSSI, dt);
                                    Tags.Add(Tag);
                                    AVPCase = 0;
                                    break;            
                                }
                                AVPCase=10;
                            }
                            catch { throw new CAENRFIDException("@ Communication Error"); }
                            break;
                        case 10:
                            try
                            {
                                // The TID bytes, FrameSize long, are passed in the pc parameter of
                                // the tag constructor.
                                pc = this.getDataAVP((short)AVPCommands.AVP_TAG_VALUE, FrameSize);
                                Tag = new CAENRFIDTag(data, ProtocolLib, (short)data.Length, LSource, antID, RSSI, pc, dt);
                                Tags.Add(Tag);
                                AVPCase=0;
                            }
                            catch { throw new CAENRFIDException("@ Communication Error"); }
                            break;


                    }
                }

                //Checking if the response provide an error message
                if (Status.Equals("Status_OK"))
                {
                    // Only an exact Status_OK, which getAVPStatus returns for status code 0,
                    // counts as success. The default failure text and every error message give
                    // false.
                    rescod = true;
                }
                else
                {
                    rescod = false;
                }


                // Tags decoded before the status are returned even when rescod is false.
                return Tags;
            }


            /// <summary>
            /// Gets the status of the response from the buffer
            /// </summary>
            /// <returns>the status in string format</returns>
            protected internal string getAVPStatus()
            {
                // Reads a status AVP at the current position. Two bytes are skipped, then a total
                // length, a value length that must be 2, and a 16-bit status code are read. Any
                // failed read returns @ AVP_ERROR at once. Code 0 maps to Status_OK, and every
                // code without a case maps to @ Generic Error.
                string status="";
                int oldIndex=IBuffer.position();

                // Failing to move past the first two bytes is reported the same way as a failed
                // read.
                try { IBuffer.position(oldIndex+2); }
                catch
                {
                    status = "@ AVP_ERROR";
                    return status; 
                }
                short Length;
                try{ Length = IBuffer.getShort();}
                catch
                {
                    status = "@ AVP_ERROR";
                    return status; 
                }
                // Subtracting AVP_HEADERSIZE from the total gives the payload size that the header
                // implies.
                Length=(short) (Length-AVP_HEADERSIZE);

                short nlength;
                try{ nlength = IBuffer.getShort();}
                catch
                {
                    status = "@ AVP_ERROR";
                    return status; 
                }
                // A value length other than 2 returns Internal Error! without reading the code,
                // leaving the position just after the length field.
                if (nlength != 2)
                {
                    status = "Internal Error!";
                }
                else
                {
                    short StatusCode;
                    try { StatusCode = IBuffer.getShort(); }
                    catch
                    {
                        status = "@ AVP_ERROR";
                        return status; 
                    }
                    // Example: a code of 202 returns @ Tag not present, while 108 and 208 have no
                    // case and return @ Generic Error.
                    switch (StatusCode)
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
                            status = "@ Error reading Tag";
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
                        
                        case 209:
                            status = "@ Tag Locked Error";
                            break;

                        case 210:
                            status = "@ Unsupported";
                            break;

                        case 211:
                            status = "@ Power Error";
                            break;

                        case 212:
                            status = "@ Non Specific Error";
                            break;

                        case 213:
                            status = "@ Kill Tag Error";
                            break;

                        case 214:
                            status = "@ Channels Fulls";
                            break;

                        case 215:
                            status = "@ Error Matching ReadPoint";
                            break;

                        // Codes with no case fall here, including negative values from the signed
                        // short.
                        default:
                            status = "@ Generic Error";
                            break;
                    }
                }

                // Callers read the text differently: getNotFramedTags compares it with Status_OK,
                // while getFramedTag only checks that some status was read.
                return status;
            }

        }

        /// <summary>
        /// Provides basic functionality for communication with a reader
        /// Provides thread-synchronous access to packets (see PIDs)
        /// Provides asynchronous pooling for InventoryMulti
        /// </summary>
        private partial class DataProvider
        {
            /// <summary>
            /// Set only after a TCP or serial link is opened, and cleared by Disconnect. Choosing
            /// USB leaves it unchanged. ForceAbort throws while it is false.
            /// </summary>
            private bool m_is_connected;

            /// <summary>
            /// Decides whether SendPacket, ForceAbort and Disconnect use the serial port or the TCP
            /// client and stream.
            /// </summary>
            private CAENRFIDPort m_connection_type;
            private SerialPort m_serial_port;
            private TcpClient m_tcp_client;
            private NetworkStream m_tcp_stream;

            // support for PIDs
            static short m_pid;
            /// <summary>
            /// m_tx_mutex serializes writes to the link and also guards the packet ID counter read
            /// through NextPid. The counter is static, so all instances share one sequence, each
            /// under its own mutex.
            /// </summary>
            private Mutex m_tx_mutex = new Mutex();
            /// <summary>
            /// m_rx_mutex guards PacketCache while GetPacket reads and trims it.
            /// </summary>
            private Mutex m_rx_mutex = new Mutex();
            /// <summary>
            /// gb_rx_mutex guards global_rx_rowbuffer, the raw received bytes that UpdateRowBuffer
            /// appends to and clearGBuffer drops.
            /// </summary>
            private Mutex gb_rx_mutex = new Mutex();

            /// <summary>
            /// Maps a packet ID to a queue of reply buffers. GetPacket removes a key once its queue
            /// has been emptied.
            /// </summary>
            private Dictionary<int, Queue> PacketCache = new Dictionary<int, Queue>();
            private byte[] global_rx_rowbuffer;
            private Hashtable m_rx_packet_cache = new Hashtable();

            /// <summary>
            /// The inventory packet IDs for writing and reading. SetInventoryPID sets both to the
            /// same value, and getAVPPid returns the write one.
            /// </summary>
            private short InventoryWPID;
            private short InventoryRPID;
            private ByteBuffer tmp_ByteBuffer;


            #region Data provider's constructor
            /// <summary>
            /// Constructor , Initialize all member variable used by the class
            /// </summary>
            public DataProvider()
            {
            }

            #endregion

            #region Data procider private methods
            /// <summary>
            /// Returns the provider to its state after construction: empty caches, packet IDs
            /// restarting at 0, no raw bytes and fresh receive buffers. Because m_pid is static,
            /// the restart of the ID sequence affects every instance.
            /// </summary>
            private void ResetDataProvider()
            {
                PacketCache = new Dictionary<int, Queue>();
                m_rx_packet_cache = new Hashtable();
                m_pid = 0;
                global_rx_rowbuffer = null;
                m_in_array = new byte[HEADER_SIZE];
                m_in_tmp_buffer = new ByteBuffer();
                m_tcp_read_buffer = new byte[1024];
                this.InventoryWPID = 0;
                this.InventoryRPID = 0;
                tmp_ByteBuffer = null;
            }

            /// <summary>
            /// Reads the abort-match flag under its mutex without changing it.
            /// </summary>
            private Boolean isAbortMatch()
            {
                Boolean copy;
                m_abortMatchedMutex.WaitOne();
                copy = m_abortMatched;

                m_abortMatchedMutex.ReleaseMutex();
                return copy;
            }


            /// <summary>
            /// Read-and-clear: returns whether streaming was flagged since the last call and resets
            /// the flag, so each flag raise extends the abort deadline at most once.
            /// </summary>
            private Boolean isContinuosDataStreaming()
            {
                Boolean copy;
                m_abortMatchedMutex.WaitOne();
                copy = m_continuosDataStreaming;
                m_continuosDataStreaming = false;
                m_abortMatchedMutex.ReleaseMutex();
                return copy;
            }


            /// <summary>
            /// Sends a single abort byte and then waits for the abort-match flag. While data
            /// streaming keeps being flagged, the wait is extended. Returns true after a match,
            /// which also resets the provider, and false on timeout. Throws when not connected.
            /// </summary>
            public bool ForceAbort(long timeout)
            {
                if (m_is_connected == true)
                {
                    long startTime, currentTime;
                    byte[] forceAbort_byteStreamInput = new byte[1];
                    // The same byte is kept in a one-byte array because SerialPort.Write takes an
                    // array, while the TCP stream writes the byte directly.
                    forceAbort_byteStreamInput[0] = System.Convert.ToByte(0xAB);

                    //attivo la ricezione di un comando di abort
                    m_enableForcedAbortMutex.WaitOne();
                    // Abort mode is on before the byte is written, and it is switched off again on
                    // every exit from here on: write failure, match or timeout.
                    m_enableForceAbort = true;
                    m_enableForcedAbortMutex.ReleaseMutex();

                    m_abortMatchedMutex.WaitOne();
                    // A streaming flag left from earlier traffic is cleared, so it cannot extend
                    // the first deadline.
                    m_continuosDataStreaming = false;
                    m_abortMatchedMutex.ReleaseMutex();


                    m_tx_mutex.WaitOne();
                    // The abort byte is written under the transmit lock, so it can never land
                    // inside a packet being sent by another thread. A failed write releases the
                    // lock and turns abort mode off again before the error goes up.
                    try
                    {
                        if (m_connection_type == CAENRFIDPort.CAENRFID_TCP)
                        {
                            m_tcp_stream.WriteByte(0xAB);
                        }
                        else
                        {
                            m_serial_port.Write(forceAbort_byteStreamInput, 0, 1);
                        }
                    }
                    catch
                    {
                        m_enableForcedAbortMutex.WaitOne();
                        m_enableForceAbort = false;
                        m_enableForcedAbortMutex.ReleaseMutex();
                        throw;
                    }
                    finally
                    {
                        m_tx_mutex.ReleaseMutex();
                    }



                    //attesa di un avp di conferma
                    startTime = DateTimeHelper.DateTimeHelperClass.FromDateTime2UnixSec(DateTime.Now);
                    // The deadline is in whole Unix seconds, and the timeout in milliseconds is
                    // cut to seconds by integer division: 2500 ms gives 2 s. A timeout under 1000
                    // ms gives 0, so the loop runs only until the clock enters the next second,
                    // which may be almost at once.
                    currentTime = startTime + ((long)timeout / 1000);
                    while (DateTimeHelper.DateTimeHelperClass.FromDateTime2UnixSec(DateTime.Now) <= currentTime)
                    {
                        // A match ends abort mode, zeroes the abort match index and resets the
                        // provider's caches and buffers before reporting success.
                        if (this.isAbortMatch() == true)
                        {
                            //Disattivo la modalità di forceAbort della datachain
                            m_enableForcedAbortMutex.WaitOne();
                            m_enableForceAbort = false;
                            m_enableForcedAbortMutex.ReleaseMutex();
                            m_abort_avp_result_index = 0;
                            ResetDataProvider();
                            return true;
                        }

                        if (this.isContinuosDataStreaming() == true)
                        {
                            // Streaming still in progress restarts the full timeout from now, so
                            // the wait can last well beyond timeout while data keeps being
                            // flagged.
                            currentTime = DateTimeHelper.DateTimeHelperClass.FromDateTime2UnixSec(DateTime.Now) + ((long)timeout / 1000);
                        }
                        // Sleep(0) only gives up the rest of the time slice, so this loop polls
                        // continuously rather than sleeping.
                        Thread.Sleep(0);
                    }

                    //timeout scaduto --> uscita dalla routine di abort
                    m_abortMatchedMutex.WaitOne();
                    // On timeout the flags are cleared but ResetDataProvider is not called, so
                    // cached packets and the packet ID counter are kept.
                    m_continuosDataStreaming = false;
                    m_abortMatchedMutex.ReleaseMutex();

                    //Disattivo la modalità di forceAbort della datachain
                    m_enableForcedAbortMutex.WaitOne();
                    m_enableForceAbort = false;
                    m_enableForcedAbortMutex.ReleaseMutex();
                    m_abort_avp_result_index = 0;
                    return false;
                }
                else
                {
                    // When not connected, a CAENRFIDException is thrown with no message.
                    throw new CAENRFIDException();
                }
            }
            #endregion

            #region methods
            /// <summary>
            /// address is host[:port] for TCP and port[:baud[:parity[:databits[:stopbits]]]] for
            /// RS232. USB is accepted but opens nothing.
            /// </summary>
            public void Connect(CAENRFIDPort connection_type, string address)
            {
                m_connection_type = connection_type;

                switch (m_connection_type)
                {
                    case CAENRFIDPort.CAENRFID_TCP:
                        try
                        {
                            int port;
                            port = 1000;

                            try
                            {
                                // Only the text after the first colon is parsed, and with no colon
                                // the port is 1000. A non-numeric port prints a message and keeps
                                // 1000. A number outside 1 to 65535 throws and is caught by the
                                // outer handler as an open error.
                                if (address.Split(':').Length >= 2)
                                {
                                    port = Int32.Parse(address.Split(':')[1]);
                                }
                                else
                                {
                                    port = 1000;
                                }
                                if (port < 1 || port > 65535)
                                {
                                    throw new CAENRFIDException("Invalid TCP Port");
                                }
                            }
                            catch (FormatException e)
                            {
                                Console.WriteLine("Tcp port number format is invalid");
                            }
                            // The host is the text before the first colon.
                            this.m_tcp_client = new TcpClient(address.Split(':')[0], port);

                            // NoDelay turns off Nagle's algorithm, so small packets are sent
                            // immediately instead of being held to merge with later data.
                            m_tcp_client.NoDelay = true;
                            m_tcp_stream = m_tcp_client.GetStream();

                            // The flag is set before the first asynchronous read is started into
                            // m_tcp_read_buffer, and TcpStreamReadCallBack receives the provider
                            // as its state object.
                            m_is_connected = true;
                            m_tcp_stream.BeginRead(m_tcp_read_buffer, 0, m_tcp_read_buffer.Length, TcpStreamReadCallBack, this);
                        }
                        catch
                        {
                            // Errors while closing are swallowed, so every failure on this path
                            // surfaces as the same TCP open error.
                            try
                            {
                                m_tcp_client.Close();
                                m_tcp_stream.Close();
                            }
                            catch (Exception)
                            {
                            }
                            throw new CAENRFIDException("@ Error while opening TCP connection");
                        }
                        break;

                    case CAENRFIDPort.CAENRFID_RS232:
                        {
                            // Defaults are 115200 baud, 8 data bits, no parity and one stop bit.
                            // Each extra colon-separated field overrides the next of these in the
                            // order baud, parity, data bits, stop bits.
                            int baudRate = 115200;
                            StopBits stopBits = StopBits.One;
                            int dataBits = 8;
                            Parity parity = Parity.None;
                            string sPort;
                            string portName;
                            string[] parr = address.Split(':');

                            switch (parr.Length)
                            {
                                case 1: // COM1
                                    sPort = parr[0];
                                    break;
                                case 2: // COM1:115200
                                    sPort = parr[0];
                                    baudRate = Convert.ToInt32(parr[1]);
                                    break;
                                case 3: // COM1:115200:N
                                    sPort = parr[0];
                                    baudRate = Convert.ToInt32(parr[1]);
                                    // Parity letters are compared case-insensitively, and an
                                    // unrecognised letter keeps Parity.None.
                                    if (parr[2].ToUpper().Equals("N")) { parity = Parity.None; }
                                    if (parr[2].ToUpper().Equals("E")) { parity = Parity.Even; }
                                    if (parr[2].ToUpper().Equals("M")) { parity = Parity.Mark; }
                                    if (parr[2].ToUpper().Equals("O")) { parity = Parity.Odd; }
                                    if (parr[2].ToUpper().Equals("S")) { parity = Parity.Space; }
                                    break;
                                case 4: // COM1:115200:N:8
                                    sPort = parr[0];
                                    baudRate = Convert.ToInt32(parr[1]);
                                    if (parr[2].ToUpper().Equals("N")) { parity = Parity.None; }
                                    if (parr[2].ToUpper().Equals("E")) { parity = Parity.Even; }
                                    if (parr[2].ToUpper().Equals("M")) { parity = Parity.Mark; }
                                    if (parr[2].ToUpper().Equals("O")) { parity = Parity.Odd; }
                                    if (parr[2].ToUpper().Equals("S")) { parity = Parity.Space; }
                                    dataBits = Convert.ToInt32(parr[3]);
                                    break;
                                case 5: // COM1:115200:N:8:1
                                    sPort = parr[0];
                                    baudRate = Convert.ToInt32(parr[1]);
                                    if (parr[2].ToUpper().Equals("N")) { parity = Parity.None; }
                                    if (parr[2].ToUpper().Equals("E")) { parity = Parity.Even; }
                                    if (parr[2].ToUpper().Equals("M")) { parity = Parity.Mark; }
                                    if (parr[2].ToUpper().Equals("O")) { parity = Parity.Odd; }
                                    if (parr[2].ToUpper().Equals("S")) { parity = Parity.Space; }
                                    dataBits = Convert.ToInt32(parr[3]);
                                    // Stop bits of 1, 1.5 or 2 are recognised; any other number
                                    // keeps StopBits.One. The number parsing in this switch runs
                                    // outside the try below, so malformed numbers throw their own
                                    // exceptions rather than the RS232 open error.
                                    if ((double)Double.Parse(parr[4]) == 1.0) { stopBits = StopBits.One; }
                                    if ((double)Double.Parse(parr[4]) == 1.5) { stopBits = StopBits.OnePointFive; }
                                    if ((double)Double.Parse(parr[4]) == 2.0) { stopBits = StopBits.Two; }
                                    break;
                                // Six or more fields use only the port name and keep every
                                // default.
                                default:
                                    sPort = parr[0];
                                    break;
                            }
                            try
                            {
                                // The port name is trimmed and upper-cased, so " com3 " opens
                                // COM3.
                                portName = sPort.Trim().ToUpper();

                          
                                m_serial_port = new SerialPort(portName, baudRate, parity, dataBits, stopBits);
                                // With ReceivedBytesThreshold at 1, DataReceived is raised as soon
                                // as any byte arrives.
                                m_serial_port.DataReceived += new SerialDataReceivedEventHandler(OnSerialDataReceived);
                                m_serial_port.Open();
                                m_serial_port.ReceivedBytesThreshold = 1;
                                // Bytes already waiting in the driver, and raw bytes kept from an
                                // earlier link, are dropped before the link is used.
                                m_serial_port.DiscardInBuffer();
                                gb_rx_mutex.WaitOne();
                                this.global_rx_rowbuffer = null;
                                gb_rx_mutex.ReleaseMutex();
                            }
                            catch (Exception e)
                            {
                                throw new CAENRFIDException("@ Error while opening RS232 Port");
                            }
                            // Set only after every open step succeeded; a failure throws and
                            // leaves it unchanged.
                            m_is_connected = true;
                            break;
                        }
                    case CAENRFIDPort.CAENRFID_USB:
                        break;
                     }
            }

            /// <summary>
            /// Does nothing when not connected. A TCP close failure is reported as @ Reader Busy
            /// and leaves m_is_connected true.
            /// </summary>
            public void Disconnect()
            {
                if (m_is_connected == true)
                {
                    switch (m_connection_type)
                    {
                        case CAENRFIDPort.CAENRFID_TCP:
                            try
                            {
                                this.m_tcp_client.Close();
                                this.m_tcp_stream.Close();
                                this.m_is_connected = false;
                            }
                            catch
                            {
                                throw new CAENRFIDException("@ Reader Busy");
                            }
                            break;

                        case CAENRFIDPort.CAENRFID_RS232:
                            this.m_serial_port.Close();
                            this.m_is_connected = false;
                            break;

                        case CAENRFIDPort.CAENRFID_USB:

                            break;
                    }


                }
            }

            public void SetInventoryPID(short p)
            {
                // The same value serves as the write and the read inventory ID; getAVPPid later
                // returns it.
                this.InventoryWPID = p;
                this.InventoryRPID = p;
            }

            internal short getAVPPid()
            {
                return this.InventoryWPID;
            }

            /// <summary>
            /// Returns the current counter value and then increments it. Two threads using the same
            /// instance lock the same mutex, so they never get the same ID from it.
            /// </summary>
            public short NextPid
            {
                get
                {
                    short c;
                    this.m_tx_mutex.WaitOne();
                    c = DataProvider.m_pid++;
                    this.m_tx_mutex.ReleaseMutex();
                    return c;
                }
            }

            /// <summary>
            /// Writes the whole packet under the transmit mutex, so it cannot interleave with
            /// another thread's packet or with an abort byte. Write errors return false instead of
            /// throwing, and USB or any other port type also returns false.
            /// </summary>
            public bool SendPacket(ByteBuffer buff)
            {
                byte[] m_array;
                switch (this.m_connection_type)
                {
                    case CAENRFIDPort.CAENRFID_TCP:
                        buff.rewind();
                        try
                        {
                            //invio pacchetto
                            this.m_tx_mutex.WaitOne();
                            // TCP sends the first capacity() bytes of the backing array, after
                            // rewind.
                            this.m_tcp_stream.Write(buff.array(), 0, buff.capacity());
                        }
                        catch
                        {
                            return false;
                        }
                        finally
                        {
                            this.m_tx_mutex.ReleaseMutex();
                        }
                        return true;

                    case CAENRFIDPort.CAENRFID_RS232:
                        buff.rewind();
                        try
                        {
                            this.m_tx_mutex.WaitOne();
                            m_array = buff.array();
                            int len = m_array.Length;
                            // Before any packet longer than one byte, pending serial input is
                            // discarded; a single-byte write leaves the input buffer as it is.
                            if (len != 1) {this.m_serial_port.DiscardInBuffer();}
                            this.m_serial_port.Write(m_array, 0, len);
                        }
                        catch
                        {
                            return false;
                        }
                        finally { this.m_tx_mutex.ReleaseMutex(); }
                        return true;

                    case CAENRFIDPort.CAENRFID_USB:
                        return false;
                    default:
                        return false;
                }
            }

            /// <summary>
            /// Returns the oldest cached reply for pid and removes it, or null when none is cached;
            /// it never waits for data to arrive. A queue emptied here is removed from the map.
            /// </summary>
            public ByteBuffer GetPacket(short pid)
            {
                ByteBuffer buff = null;
                Queue tmpQueue = null;

                try
                {
                    Queue gets;
                    this.m_rx_mutex.WaitOne();
                    gets = tmpQueue;
                    Boolean IseExist = PacketCache.TryGetValue(pid, out gets);
                    if (IseExist)
                    {
                        buff = (ByteBuffer)gets.Dequeue();
                        if (gets.Count == 0)
                        {
                            PacketCache.Remove(pid);
                        }
                        else
                        {
                            PacketCache[pid] = gets;
                        }
                    }

                }
                catch
                {
                    return null;
                }
                finally
                {
                    this.m_rx_mutex.ReleaseMutex();
                }
                return buff;
            }

            /// <summary>
            /// Drops the accumulated raw bytes under the same lock that UpdateRowBuffer uses.
            /// </summary>
            internal void clearGBuffer() {
                this.gb_rx_mutex.WaitOne();
                this.global_rx_rowbuffer=null; 
                this.gb_rx_mutex.ReleaseMutex();
            }

            /// <summary>
            /// Appends the first rx_data_len bytes of rx_data to global_rx_rowbuffer, then calls
            /// UpdateCache on the combined buffer while the lock is still held. Example: 10 stored
            /// bytes plus 4 new ones give a 14-byte buffer, with the new bytes at offsets 10 to 13.
            /// </summary>
            private void UpdateRowBuffer(byte[] rx_data, int rx_data_len)
            {
                int gblen;
                int old_length = 0;
                this.gb_rx_mutex.WaitOne();
                // The lock is released even when UpdateCache throws, for example on a reply ID
                // that is already cached.
                try
                {
                    if (global_rx_rowbuffer == null) gblen = 0;
                    else gblen = global_rx_rowbuffer.Length;
                    gblen = gblen + rx_data_len;

                    byte[] joined = new byte[gblen];
                    // When nothing is stored, gblen equals rx_data_len and the copy of old data is
                    // skipped; an empty stored array takes the same path.
                    if (gblen != rx_data_len)
                    {
                        Array.Copy(this.global_rx_rowbuffer, joined, this.global_rx_rowbuffer.Length);
                        old_length = this.global_rx_rowbuffer.Length;
                    }
                    Array.Copy(rx_data, 0, joined, old_length, rx_data_len);
                    global_rx_rowbuffer = new byte[joined.Length];
                    Array.Copy(joined, global_rx_rowbuffer, joined.Length);
                    this.UpdateCache();
                }
                finally
                {
                    this.gb_rx_mutex.ReleaseMutex();
                }
            }

            #endregion


            /// <summary>
            /// Receive scratch buffers, recreated by ResetDataProvider. m_tcp_read_buffer is the
            /// 1024-byte target of the asynchronous TCP reads.
            /// </summary>
            byte[] m_in_array = new byte[HEADER_SIZE];
            ByteBuffer m_in_tmp_buffer = new ByteBuffer();               
            byte[] m_tcp_read_buffer = new byte[1024];



            #region Variables for forced abort executions
            byte[] m_abort_avp_result =
            {
                                            	0x00, 0x00,	
                                            	0x00, 0x08,
                                            	0x00, 0x02,
                                            	0x00, 0x00,
            };

            /// <summary>
            /// ForceAbort sets this index back to 0 whenever it stops waiting, whether by match or
            /// by timeout.
            /// </summary>
            int m_abort_avp_result_index = 0;
            /// <summary>
            /// m_enableForceAbort is guarded by m_enableForcedAbortMutex, while m_abortMatched and
            /// m_continuosDataStreaming are guarded by m_abortMatchedMutex.
            /// </summary>
            Boolean m_enableForceAbort = false;
            Boolean m_abortMatched = false;
            Boolean m_continuosDataStreaming = false;

            Mutex m_enableForcedAbortMutex = new Mutex();
            Mutex m_abortMatchedMutex = new Mutex();
            #endregion

        }


    }
}
