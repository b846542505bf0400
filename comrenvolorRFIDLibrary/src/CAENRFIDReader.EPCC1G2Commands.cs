using System;
using System.Threading;
using System.Reflection;

namespace com.renvolor.RFIDLibrary
{
    /// <summary>
    /// CAENRFIDReader definition, base class of all RENVOLOR RFID readers objects
    /// </summary>
    public partial class CAENRFIDReader : IDisposable
    {
        /// <summary>
        /// Internal read function for gen2 standard.
        /// </summary>
        /// <param name="Source">the Source XPath of the EPC to read</param>
        /// <param name="tag">The CAENRFIDTag for reading</param>
        /// <param name="membank">membank to be read</param>
        /// <param name="address">starting address in bytes</param>
        /// <param name="nbyte">number of byte to be read</param>
        /// <returns>an array of bytes contening the data read</returns>
        protected internal byte[] ReadTagData_EPC_C1G2(string Source, CAENRFIDTag tag, short membank, short address, short nbyte)
        {
            // Reads nbyte bytes from one bank of the tag chosen by its full ID. Every request in
            // this class follows the same sequence: header, command, attributes, length, send,
            // receive, then the checks.
            bool returnCode;
            // commandLength starts at the header size and grows by the size each Add call returns,
            // so it must be set on the packet only after the last attribute is added.
            short commandLength = HEADER_SIZE;
            byte[] readData;
            String Status;

            IOBuffer IOB = new IOBuffer(m_data_provider);
            short header = IOB.AddHeader();
            commandLength += IOB.AddCommand((short)Command_EPC_C1G2.COMMAND_READ);
            commandLength += IOB.AddStringAVP((short)AVP_EPC_C1G2.ATTRIBUTE_SOURCE, Source);
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_LENGTH, tag.GetLength());
            commandLength += IOB.AddDataAVP((short)AVP_EPC_C1G2.ATTRIBUTE_EPC, tag.GetId());
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_MEMBANK, membank);
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_ADDRESS, address);
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_NBYTE, nbyte);
            // The packet length is written after all attributes are added. Adding an attribute
            // after this line would send a packet whose declared length is too short.
            IOB.SetPacketLength(commandLength);
            returnCode = IOB.SendPacket();
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.GetPacket();
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            // The reply must carry the same header that was sent, so a reply that belongs to
            // another request is rejected as a communication error.
            returnCode = IOB.CheckHeader(header);
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            // The reply must also echo the same command code, otherwise its attributes would be
            // parsed as the wrong reply.
            returnCode = IOB.CheckCommand((short)Command_EPC_C1G2.COMMAND_READ);
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            try
            {
                // The data attribute is read before the status. A failure in either is rethrown
                // with the text of the original exception, including its stack trace, and the
                // inner exception is not kept.
                readData = IOB.getDataAVP((short)AVP_EPC_C1G2.ATTRIBUTE_TAGARRAY, nbyte);
                Status = IOB.getAVPStatus();
            }
            catch (CAENRFIDException e)
            {
                throw new CAENRFIDException(e.ToString());
            }
            // Any status other than "Status_OK" is thrown with the status text as its message, so
            // data is returned only on success.
            if (Status.Equals("Status_OK"))
                return readData;
            throw new CAENRFIDException(Status);
        }

        /// <summary>
        /// Internal read function for gen2 standard.
        /// </summary>
        /// <param name="Source">the Source XPath of the EPC to read</param>
        /// <param name="tag">The CAENRFIDTag for reading</param>
        /// <param name="membank">membank to be read</param>
        /// <param name="address">starting address in bytes</param>
        /// <param name="nbyte">number of byte to be read</param>
        /// <param name="SecurePassword">Secure Secure32 Password</param>
        /// <returns>an array of bytes contening the data read</returns>
        protected internal byte[] ReadTagData_EPC_C1G2(string Source, CAENRFIDTag tag, short membank, short address, short nbyte, int SecurePassword)
        {
            // Same as the unprotected read, with the Secure32 password added as the last
            // attribute.
            bool returnCode;
            short commandLength = HEADER_SIZE;
            byte[] readData;
            String Status;

            IOBuffer IOB = new IOBuffer(m_data_provider);
            short header = IOB.AddHeader();
            commandLength += IOB.AddCommand((short)Command_EPC_C1G2.COMMAND_READ);
            commandLength += IOB.AddStringAVP((short)AVP_EPC_C1G2.ATTRIBUTE_SOURCE, Source);
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_LENGTH, tag.GetLength());
            commandLength += IOB.AddDataAVP((short)AVP_EPC_C1G2.ATTRIBUTE_EPC, tag.GetId());
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_MEMBANK, membank);
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_ADDRESS, address);
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_NBYTE, nbyte);
            // The password is the last attribute, after the read range.
            commandLength += IOB.AddIntAVP((short)AVP_EPC_C1G2.ATTRIBUTE_PASSWORD, SecurePassword);
            IOB.SetPacketLength(commandLength);
            returnCode = IOB.SendPacket();
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.GetPacket();
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.CheckHeader(header);
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.CheckCommand((short)Command_EPC_C1G2.COMMAND_READ);
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            try
            {
                readData = IOB.getDataAVP((short)AVP_EPC_C1G2.ATTRIBUTE_TAGARRAY, nbyte);
                Status = IOB.getAVPStatus();
            }
            catch (CAENRFIDException e)
            {
                throw new CAENRFIDException(e.ToString());
            }
            if (Status.Equals("Status_OK"))
                return readData;
            throw new CAENRFIDException(Status);
        }

        /// <summary>
        /// Allowes the user to read from a specific tag memory bank and address, specifing the mask.
        /// </summary>
        /// <param name="Source">the Source XPath of the EPC to read</param>
        /// <param name="BankMask">the bank where the mask is</param>
        /// <param name="PositionMask">the position of the mask NOTE: length % 8 MUST EQUAL 0</param>
        /// <param name="LengthMask">the lenght of the mask NOTE: 32 <= length <= 96</param>
        /// <param name="Mask">the name of the buffer where the mask is</param>
        /// <param name="membank">membank to be read</param>
        /// <param name="address">starting address in bytes</param>
        /// <param name="nbyte">number of byte to be read</param>
        /// <returns>an array of bytes contening the data read</returns>
        protected internal byte[] ReadTagData_EPC_C1G2(string Source, short BankMask, short PositionMask, short LengthMask, byte[] Mask, short membank, short address, short nbyte)
        {
            // Selects the tag by a mask over one of its banks instead of by its full ID. The
            // doc-comment limits on mask length and alignment are not checked here and are passed
            // to the reader as given.
            bool returnCode;
            short commandLength = HEADER_SIZE;
            byte[] readData;
            String Status;

            IOBuffer IOB = new IOBuffer(m_data_provider);
            short header = IOB.AddHeader();
            commandLength += IOB.AddCommand((short)Command_EPC_C1G2.COMMAND_READ);
            commandLength += IOB.AddStringAVP((short)AVP_EPC_C1G2.ATTRIBUTE_SOURCE, Source);
            // In the masked variants MEMBANK and ADDRESS appear twice. The first pair, together
            // with LENGTH and EPC, describes the selecting mask, and the second pair addresses the
            // data to read. Swapping the order would make the reader treat the mask as the target.
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_MEMBANK, BankMask);
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_ADDRESS, PositionMask);
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_LENGTH, LengthMask);
            commandLength += IOB.AddDataAVP((short)AVP_EPC_C1G2.ATTRIBUTE_EPC, Mask);
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_MEMBANK, membank);
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_ADDRESS, address);
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_NBYTE, nbyte);
            IOB.SetPacketLength(commandLength);
            returnCode = IOB.SendPacket();
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.GetPacket();
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.CheckHeader(header);
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.CheckCommand((short)Command_EPC_C1G2.COMMAND_READ);
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            try
            {
                readData = IOB.getDataAVP((short)AVP_EPC_C1G2.ATTRIBUTE_TAGARRAY, nbyte);
                Status = IOB.getAVPStatus();
            }
            catch (CAENRFIDException e)
            {
                throw new CAENRFIDException(e.ToString());
            }
            if (Status.Equals("Status_OK"))
                return readData;
            throw new CAENRFIDException(Status);
        }

        /// <summary>
        /// Allowes the user to read from a specific tag memory bank and address, specifing the mask.
        /// </summary>
        /// <param name="Source">the Source XPath of the EPC to read</param>
        /// <param name="BankMask">the bank where the mask is</param>
        /// <param name="PositionMask">the position of the mask NOTE: length % 8 MUST EQUAL 0</param>
        /// <param name="LengthMask">the lenght of the mask NOTE: 32 <= length <= 96</param>
        /// <param name="Mask">the name of the buffer where the mask is</param>
        /// <param name="membank">membank to be read</param>
        /// <param name="address">starting address in bytes</param>
        /// <param name="nbyte">number of byte to be read</param>
        /// <param name="SecurePassword">Secure Secure32 Password</param>
        /// <returns>an array of bytes contening the data read</returns>
        protected internal byte[] ReadTagData_EPC_C1G2(string Source, short BankMask, short PositionMask, short LengthMask, byte[] Mask, short membank, short address, short nbyte, int SecurePassword)
        {
            // Masked read with the Secure32 password appended after the read range.
            bool returnCode;
            short commandLength = HEADER_SIZE;
            byte[] readData;
            String Status;

            IOBuffer IOB = new IOBuffer(m_data_provider);
            short header = IOB.AddHeader();
            commandLength += IOB.AddCommand((short)Command_EPC_C1G2.COMMAND_READ);
            commandLength += IOB.AddStringAVP((short)AVP_EPC_C1G2.ATTRIBUTE_SOURCE, Source);
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_MEMBANK, BankMask);
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_ADDRESS, PositionMask);
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_LENGTH, LengthMask);
            commandLength += IOB.AddDataAVP((short)AVP_EPC_C1G2.ATTRIBUTE_EPC, Mask);
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_MEMBANK, membank);
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_ADDRESS, address);
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_NBYTE, nbyte);
            commandLength += IOB.AddIntAVP((short)AVP_EPC_C1G2.ATTRIBUTE_PASSWORD, SecurePassword);
            IOB.SetPacketLength(commandLength);
            returnCode = IOB.SendPacket();
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.GetPacket();
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.CheckHeader(header);
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.CheckCommand((short)Command_EPC_C1G2.COMMAND_READ);
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            try
            {
                readData = IOB.getDataAVP((short)AVP_EPC_C1G2.ATTRIBUTE_TAGARRAY, nbyte);
                Status = IOB.getAVPStatus();
            }
            catch (CAENRFIDException e)
            {
                throw new CAENRFIDException(e.ToString());
            }
            if (Status.Equals("Status_OK"))
                return readData;
            throw new CAENRFIDException(Status);
        }

        /// <summary>
        /// Relevant for Tags that support Block Permalock functionality. Retrieves the Permalock status\r\nof a «virtual tag group», which is specified by the described Mask.
        /// </summary>
        /// <param name="Source">the Source XPath of the EPC to write</param>
        /// <param name="tag">The CAENRFIDTag with the memory to be read</param>
        /// <param name="membank">metabank to be read</param>
        /// <param name="Blockptr">the Block Pointer</param>
        /// <param name="BlockRange">the Block Range</param>
        /// <param name="SecurePassword">secure Secure32 password</param>
        /// <returns>R/W status and lockstate flag for each block</returns>
        protected internal byte[] ReadBlockPermalock_EPC_C1G2(string Source, CAENRFIDTag tag, short membank, short Blockptr, short BlockRange, int SecurePassword)
        {
            // Reads the permalock status of BlockRange blocks starting at Blockptr. The block
            // pointer and range travel in the ADDRESS and NBYTE attributes.
            bool returnCode;
            short commandLength = HEADER_SIZE;
            byte[] readData;
            String Status;

            IOBuffer IOB = new IOBuffer(m_data_provider);
            short header = IOB.AddHeader();
            commandLength += IOB.AddCommand((short)Command_EPC_C1G2.COMMAND_BLOCK_PERMALOCK_READ);
            commandLength += IOB.AddStringAVP((short)AVP_EPC_C1G2.ATTRIBUTE_SOURCE, Source);
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_LENGTH, tag.GetLength());
            commandLength += IOB.AddDataAVP((short)AVP_EPC_C1G2.ATTRIBUTE_EPC, tag.GetId());
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_MEMBANK, membank);
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_ADDRESS, Blockptr);
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_NBYTE, BlockRange);
            commandLength += IOB.AddIntAVP((short)AVP_EPC_C1G2.ATTRIBUTE_PASSWORD, SecurePassword);
            IOB.SetPacketLength(commandLength);
            returnCode = IOB.SendPacket();
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.GetPacket();
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.CheckHeader(header);
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.CheckCommand((short)Command_EPC_C1G2.COMMAND_BLOCK_PERMALOCK_READ);
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            try
            {
                // The expected reply size is two bytes per block. For example, BlockRange=3 asks
                // for 6 bytes of status and lockstate data.
                readData = IOB.getDataAVP((short)AVP_EPC_C1G2.ATTRIBUTE_TAGARRAY, BlockRange * 2);
                Status = IOB.getAVPStatus();
            }
            catch (CAENRFIDException e)
            {
                throw new CAENRFIDException(e.ToString());
            }
            if (Status.Equals("Status_OK"))
                return readData;
            throw new CAENRFIDException(Status);
        }

        /// <summary>
        /// Internal write function for gen2 standard.
        /// </summary>
        /// <param name="Source">the Source XPath of the EPC to write</param>
        /// <param name="tag">The CAENRFIDTag with the memory to be read</param>
        /// <param name="membank">membank to be write</param>
        /// <param name="address">starting address in bytes</param>
        /// <param name="nbyte">number of byte to be write</param>
        /// <param name="twrite">array of bytes to write in the memory bank</param>
        protected internal void WriteTagData_EPC_C1G2(string Source, CAENRFIDTag tag, short membank, short address, short nbyte, byte[] twrite)
        {
            // Writes twrite to the tag chosen by its ID. nbyte is sent separately from the array,
            // so the two values are not reconciled here.
            bool returnCode;
            short commandLength = HEADER_SIZE;
            String Status;

            IOBuffer IOB = new IOBuffer(m_data_provider);
            short header = IOB.AddHeader();
            commandLength += IOB.AddCommand((short)Command_EPC_C1G2.COMMAND_WRITE);
            commandLength += IOB.AddStringAVP((short)AVP_EPC_C1G2.ATTRIBUTE_SOURCE, Source);
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_LENGTH, tag.GetLength());
            commandLength += IOB.AddDataAVP((short)AVP_EPC_C1G2.ATTRIBUTE_EPC, tag.GetId());
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_MEMBANK, membank);
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_ADDRESS, address);
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_NBYTE, nbyte);
            // The data to write travels in TAGARRAY, the same attribute that carries data back in
            // read replies.
            commandLength += IOB.AddDataAVP((short)AVP_EPC_C1G2.ATTRIBUTE_TAGARRAY, twrite);
            IOB.SetPacketLength(commandLength);
            returnCode = IOB.SendPacket();
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.GetPacket();
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.CheckHeader(header);
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.CheckCommand((short)Command_EPC_C1G2.COMMAND_WRITE);
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");

            // A write reply carries no data, only a status, and any status other than "Status_OK"
            // is thrown.
            Status = IOB.getAVPStatus();
            if (Status.Equals("Status_OK"))
                return;
            throw new CAENRFIDException(Status);
        }

        /// <summary>
        /// Internal write function for gen2 standard.
        /// </summary>
        /// <param name="Source">the Source XPath of the EPC to write</param>
        /// <param name="BankMask">the bank where the mask is</param>
        /// <param name="PositionMask">the position of the mask NOTE: length % 8 MUST EQUAL 0</param>
        /// <param name="LengthMask">the lenght of the mask NOTE: 32 <= length <= 96</param>
        /// <param name="Mask">the name of the buffer where the mask is</param>
        /// <param name="membank">membank to be write</param>
        /// <param name="address">starting address in bytes</param>
        /// <param name="nbyte">number of byte to be write</param>
        /// <param name="twrite">array of bytes to write in the memory bank</param>
        protected internal void WriteTagData_EPC_C1G2(string Source, short BankMask, short PositionMask, short LengthMask, byte[] Mask, short membank, short address, short nbyte, byte[] twrite)
        {
            // Masked write. Any tag matching the mask may be the one the reader writes to.
            bool returnCode;
            short commandLength = HEADER_SIZE;
            String Status;

            IOBuffer IOB = new IOBuffer(m_data_provider);
            short header = IOB.AddHeader();
            commandLength += IOB.AddCommand((short)Command_EPC_C1G2.COMMAND_WRITE);
            commandLength += IOB.AddStringAVP((short)AVP_EPC_C1G2.ATTRIBUTE_SOURCE, Source);
            // The first MEMBANK/ADDRESS pair together with LENGTH and the EPC attribute form the
            // mask that picks the tag. The second pair after them addresses the bytes to write.
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_MEMBANK, BankMask);
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_ADDRESS, PositionMask);
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_LENGTH, LengthMask);
            commandLength += IOB.AddDataAVP((short)AVP_EPC_C1G2.ATTRIBUTE_EPC, Mask);
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_MEMBANK, membank);
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_ADDRESS, address);
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_NBYTE, nbyte);
            commandLength += IOB.AddDataAVP((short)AVP_EPC_C1G2.ATTRIBUTE_TAGARRAY, twrite);
            IOB.SetPacketLength(commandLength);
            returnCode = IOB.SendPacket();
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.GetPacket();
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.CheckHeader(header);
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.CheckCommand((short)Command_EPC_C1G2.COMMAND_WRITE);
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            Status = IOB.getAVPStatus();
            if (Status.Equals("Status_OK"))
                return;
            throw new CAENRFIDException(Status);
        }

        /// <summary>
        /// Internal write function for gen2 standard.
        /// </summary>
        /// <param name="Source">the Source XPath of the EPC to write</param>
        /// <param name="tag">the location of the tag to be identified in case of multiple tags during writing operation.</param>
        /// <param name="membank">membank to be write</param>
        /// <param name="address">starting address in bytes</param>
        /// <param name="nbyte">number of byte to be write</param>
        /// <param name="twrite">array of bytes to write in the memory bank</param>
        /// <param name="SecurePassword">Secure Secure32 Password</param>
        protected internal void WriteTagData_EPC_C1G2(string Source, CAENRFIDTag tag, short membank, short address, short nbyte, byte[] twrite, int SecurePassword)
        {
            // Write by tag ID with the Secure32 password sent after the data.
            bool returnCode;
            short commandLength = HEADER_SIZE;
            String Status;

            IOBuffer IOB = new IOBuffer(m_data_provider);
            short header = IOB.AddHeader();
            commandLength += IOB.AddCommand((short)Command_EPC_C1G2.COMMAND_WRITE);
            commandLength += IOB.AddStringAVP((short)AVP_EPC_C1G2.ATTRIBUTE_SOURCE, Source);
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_LENGTH, tag.GetLength());
            commandLength += IOB.AddDataAVP((short)AVP_EPC_C1G2.ATTRIBUTE_EPC, tag.GetId());
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_MEMBANK, membank);
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_ADDRESS, address);
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_NBYTE, nbyte);
            commandLength += IOB.AddDataAVP((short)AVP_EPC_C1G2.ATTRIBUTE_TAGARRAY, twrite);
            commandLength += IOB.AddIntAVP((short)AVP_EPC_C1G2.ATTRIBUTE_PASSWORD, SecurePassword);
            IOB.SetPacketLength(commandLength);
            returnCode = IOB.SendPacket();
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.GetPacket();
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.CheckHeader(header);
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.CheckCommand((short)Command_EPC_C1G2.COMMAND_WRITE);
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            Status = IOB.getAVPStatus();
            if (Status.Equals("Status_OK"))
                return;
            throw new CAENRFIDException(Status);
        }

        /// <summary>
        /// Internal write function for gen2 standard.
        /// </summary>
        /// <param name="Source">the Source XPath of the EPC to write</param>
        /// <param name="BankMask">the bank where the mask is</param>
        /// <param name="PositionMask">the position of the mask NOTE: length % 8 MUST EQUAL 0</param>
        /// <param name="LengthMask">the lenght of the mask NOTE: 32 <= length <= 96</param>
        /// <param name="Mask">the name of the buffer where the mask is</param>
        /// <param name="membank">membank to be write</param>
        /// <param name="address">starting address in bytes</param>
        /// <param name="nbyte">number of byte to be write</param>
        /// <param name="twrite">array of bytes to write in the memory bank</param>
        /// <param name="SecurePassword">Secure Secure32 Password</param>
        protected internal void WriteTagData_EPC_C1G2(string Source, short BankMask, short PositionMask, short LengthMask, byte[] Mask, short membank, short address, short nbyte, byte[] twrite, int SecurePassword)
        {
            // Masked write with the Secure32 password sent after the data.
            bool returnCode;
            short commandLength = HEADER_SIZE;
            String Status;

            IOBuffer IOB = new IOBuffer(m_data_provider);
            short header = IOB.AddHeader();
            commandLength += IOB.AddCommand((short)Command_EPC_C1G2.COMMAND_WRITE);
            commandLength += IOB.AddStringAVP((short)AVP_EPC_C1G2.ATTRIBUTE_SOURCE, Source);
            // The mask attributes must come before the target MEMBANK/ADDRESS pair, because both
            // groups use the same attribute codes and are told apart only by position.
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_MEMBANK, BankMask);
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_ADDRESS, PositionMask);
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_LENGTH, LengthMask);
            commandLength += IOB.AddDataAVP((short)AVP_EPC_C1G2.ATTRIBUTE_EPC, Mask);
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_MEMBANK, membank);
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_ADDRESS, address);
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_NBYTE, nbyte);
            commandLength += IOB.AddDataAVP((short)AVP_EPC_C1G2.ATTRIBUTE_TAGARRAY, twrite);
            commandLength += IOB.AddIntAVP((short)AVP_EPC_C1G2.ATTRIBUTE_PASSWORD, SecurePassword);
            IOB.SetPacketLength(commandLength);
            returnCode = IOB.SendPacket();
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.GetPacket();
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.CheckHeader(header);
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.CheckCommand((short)Command_EPC_C1G2.COMMAND_WRITE);
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            Status = IOB.getAVPStatus();
            if (Status.Equals("Status_OK"))
                return;
            throw new CAENRFIDException(Status);
        }

        /// <summary>
        /// Relevant for Tags that support Block Permalock functionality. Locks or Unlocks the lock bit of a «virtual tag group», which is specified by the described Mask.
        /// </summary>
        /// <param name="Source">the Source XPath of the EPC to Lock</param>
        /// <param name="tag">The CAENRFIDTag to be locked or unlocked</param>
        /// <param name="membank">metabank to be locked or unlocked</param>
        /// <param name="BlockPtr">the Block Pointer</param>
        /// <param name="Blockrange">the Block Range</param>
        /// <param name="Mask">the Mask</param>
        /// <param name="SecurePassword">Secure Password for Tag</param>
        protected internal void LockBlockPermalock_EPC_C1G2(string Source, CAENRFIDTag tag, short membank, short BlockPtr, short Blockrange, byte[] Mask, int SecurePassword)
        {
            // Sets or clears permalock bits for BlockRange blocks from BlockPtr. Mask carries the
            // per-block bits and goes in TAGARRAY.
            bool returnCode;
            short commandLength = HEADER_SIZE;
            String Status;

            IOBuffer IOB = new IOBuffer(m_data_provider);
            short header = IOB.AddHeader();
            commandLength += IOB.AddCommand((short)Command_EPC_C1G2.COMMAND_BLOCK_PERMALOCK);
            commandLength += IOB.AddStringAVP((short)AVP_EPC_C1G2.ATTRIBUTE_SOURCE, Source);
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_LENGTH, tag.GetLength());
            commandLength += IOB.AddDataAVP((short)AVP_EPC_C1G2.ATTRIBUTE_EPC, tag.GetId());
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_MEMBANK, membank);
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_ADDRESS, BlockPtr);
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_NBYTE, Blockrange);
            // Mask here is the block bit pattern, not a tag-selection mask. The tag is selected by
            // its ID above.
            commandLength += IOB.AddDataAVP((short)AVP_EPC_C1G2.ATTRIBUTE_TAGARRAY, Mask);
            commandLength += IOB.AddIntAVP((short)AVP_EPC_C1G2.ATTRIBUTE_PASSWORD, SecurePassword);

            IOB.SetPacketLength(commandLength);
            returnCode = IOB.SendPacket();
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.GetPacket();
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.CheckHeader(header);
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.CheckCommand((short)Command_EPC_C1G2.COMMAND_BLOCK_PERMALOCK);
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            Status = IOB.getAVPStatus();
            if (Status.Equals("Status_OK"))
                return;
            throw new CAENRFIDException(Status);
        }

        /// <summary>
        /// Allowes to Lock/Permalock Tag's memory banks.
        /// </summary>
        /// <param name="Source">the Source XPath of the EPC to write</param>
        /// <param name="BankMask">the bank where the mask is</param>
        /// <param name="PositionMask">the position of the mask NOTE: length % 8 MUST EQUAL 0</param>
        /// <param name="LengthMask">the lenght of the mask NOTE: 32 <= length <= 96</param>
        /// <param name="Mask">the name of the buffer where the mask is</param>
        /// <param name="payload">the 20 bits of the acces password</param>
        protected internal void LockTag_EPC_C1G2(string Source, short BankMask, short PositionMask, short LengthMask, byte[] Mask, int payload)
        {
            // Sends the lock payload to the tag matching the mask. payload is sent as a full
            // 32-bit int.
            bool returnCode;
            short commandLength = HEADER_SIZE;
            String Status;

            IOBuffer IOB = new IOBuffer(m_data_provider);
            short header = IOB.AddHeader();
            commandLength += IOB.AddCommand((short)Command_EPC_C1G2.COMMAND_LOCK);
            commandLength += IOB.AddStringAVP((short)AVP_EPC_C1G2.ATTRIBUTE_SOURCE, Source);
            // The mask is sent in the bank, position, length and data order shared by every masked
            // command in this class.
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_MEMBANK, BankMask);
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_ADDRESS, PositionMask);
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_LENGTH, LengthMask);
            commandLength += IOB.AddDataAVP((short)AVP_EPC_C1G2.ATTRIBUTE_EPC, Mask);
            // The payload is the last attribute of the unprotected masked lock.
            commandLength += IOB.AddIntAVP((short)AVP_EPC_C1G2.ATTRIBUTE_LOCK_PAYLOAD, payload);
            IOB.SetPacketLength(commandLength);
            returnCode = IOB.SendPacket();
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.GetPacket();
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.CheckHeader(header);
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.CheckCommand((short)Command_EPC_C1G2.COMMAND_LOCK);
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            Status = IOB.getAVPStatus();
            if (Status.Equals("Status_OK"))
                return;
            throw new CAENRFIDException(Status);
        }

        /// <summary>
        /// Allowes to Lock/Permalock Tag's memory banks.
        /// </summary>
        /// <param name="Source">the Source XPath of the EPC to write</param>
        /// <param name="tag">the tag to be locked specified by tid or epc mask</param>
        /// <param name="payload">the 20 bits of the acces password</param>
        protected internal void LockTag_EPC_C1G2(string Source, CAENRFIDTag tag, int payload)
        {
            // Lock of the tag chosen by its ID, without a password.
            bool returnCode;
            short commandLength = HEADER_SIZE;
            String Status;

            IOBuffer IOB = new IOBuffer(m_data_provider);
            short header = IOB.AddHeader();
            commandLength += IOB.AddCommand((short)Command_EPC_C1G2.COMMAND_LOCK);
            commandLength += IOB.AddStringAVP((short)AVP_EPC_C1G2.ATTRIBUTE_SOURCE, Source);
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_LENGTH, tag.GetLength());
            commandLength += IOB.AddDataAVP((short)AVP_EPC_C1G2.ATTRIBUTE_EPC, tag.GetId());
            commandLength += IOB.AddIntAVP((short)AVP_EPC_C1G2.ATTRIBUTE_LOCK_PAYLOAD, payload);
            IOB.SetPacketLength(commandLength);
            returnCode = IOB.SendPacket();
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.GetPacket();
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.CheckHeader(header);
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.CheckCommand((short)Command_EPC_C1G2.COMMAND_LOCK);
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            Status = IOB.getAVPStatus();
            if (Status.Equals("Status_OK"))
                return;
            throw new CAENRFIDException(Status);
        }

        /// <summary>
        /// Allowes to Lock/Permalock Tag's memory banks.
        /// </summary>
        /// <param name="Source">the Source XPath of the EPC to write</param>
        /// <param name="BankMask">the bank where the mask is</param>
        /// <param name="PositionMask">the position of the mask NOTE: length % 8 MUST EQUAL 0</param>
        /// <param name="LengthMask">the lenght of the mask NOTE: 32 <= length <= 96</param>
        /// <param name="Mask">the name of the buffer where the mask is</param>
        /// <param name="payload">the 20 bits of the acces password</param>
        /// <param name="SecurePassword">Secure Secure32 Password</param>
        protected internal void LockTag_EPC_C1G2(string Source, short BankMask, short PositionMask, short LengthMask, byte[] Mask, int payload, int SecurePassword)
        {
            // Masked lock with the access password.
            bool returnCode;
            short commandLength = HEADER_SIZE;
            String Status;

            IOBuffer IOB = new IOBuffer(m_data_provider);
            short header = IOB.AddHeader();
            commandLength += IOB.AddCommand((short)Command_EPC_C1G2.COMMAND_LOCK);
            commandLength += IOB.AddStringAVP((short)AVP_EPC_C1G2.ATTRIBUTE_SOURCE, Source);
            // Same mask layout as the unprotected lock, with the access password appended after
            // the payload.
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_MEMBANK, BankMask);
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_ADDRESS, PositionMask);
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_LENGTH, LengthMask);
            commandLength += IOB.AddDataAVP((short)AVP_EPC_C1G2.ATTRIBUTE_EPC, Mask);
            commandLength += IOB.AddIntAVP((short)AVP_EPC_C1G2.ATTRIBUTE_LOCK_PAYLOAD, payload);
            commandLength += IOB.AddIntAVP((short)AVP_EPC_C1G2.ATTRIBUTE_PASSWORD, SecurePassword);
            IOB.SetPacketLength(commandLength);
            returnCode = IOB.SendPacket();
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.GetPacket();
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.CheckHeader(header);
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.CheckCommand((short)Command_EPC_C1G2.COMMAND_LOCK);
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            Status = IOB.getAVPStatus();
            if (Status.Equals("Status_OK"))
                return;
            throw new CAENRFIDException(Status);
        }

        /// <summary>
        /// Allowes to Lock/Permalock Tag's memory banks.
        /// </summary>
        /// <param name="Source">the Source XPath of the EPC to write</param>
        /// <param name="tag">the tag to be locked specified by tid or epc mask</param>
        /// <param name="payload">the 20 bits of the acces password</param>
        /// <param name="SecurePassword">Secure Secure32 Password</param>
        protected internal void LockTag_EPC_C1G2(string Source, CAENRFIDTag tag, int payload, int SecurePassword)
        {
            // Lock by tag ID with the Secure32 password after the payload.
            bool returnCode;
            short commandLength = HEADER_SIZE;
            String Status;

            IOBuffer IOB = new IOBuffer(m_data_provider);
            short header = IOB.AddHeader();
            commandLength += IOB.AddCommand((short)Command_EPC_C1G2.COMMAND_LOCK);
            commandLength += IOB.AddStringAVP((short)AVP_EPC_C1G2.ATTRIBUTE_SOURCE, Source);
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_LENGTH, tag.GetLength());
            commandLength += IOB.AddDataAVP((short)AVP_EPC_C1G2.ATTRIBUTE_EPC, tag.GetId());
            commandLength += IOB.AddIntAVP((short)AVP_EPC_C1G2.ATTRIBUTE_LOCK_PAYLOAD, payload);
            commandLength += IOB.AddIntAVP((short)AVP_EPC_C1G2.ATTRIBUTE_PASSWORD, SecurePassword);
            IOB.SetPacketLength(commandLength);
            returnCode = IOB.SendPacket();
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.GetPacket();
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.CheckHeader(header);
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.CheckCommand((short)Command_EPC_C1G2.COMMAND_LOCK);
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            Status = IOB.getAVPStatus();
            if (Status.Equals("Status_OK"))
                return;
            throw new CAENRFIDException(Status);
        }

        /// <summary>
        /// Allowes to kill a gen2 tag.
        /// </summary>
        /// <param name="Source">the Source XPath of the EPC to write</param>
        /// <param name="tag">the tag to be killed</param>
        /// <param name="passwd">passwd of the tag to be killed</param>
        protected internal void KillTag_EPC_C1G2(string Source, CAENRFIDTag tag, int passwd)
        {
            // Kills the tag chosen by its ID using passwd.
            bool returnCode;
            short commandLength = HEADER_SIZE;
            String Status;

            IOBuffer IOB = new IOBuffer(m_data_provider);
            short header = IOB.AddHeader();
            commandLength += IOB.AddCommand((short)Command_EPC_C1G2.COMMAND_KILL);
            commandLength += IOB.AddStringAVP((short)AVP_EPC_C1G2.ATTRIBUTE_SOURCE, Source);
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_LENGTH, tag.GetLength());
            commandLength += IOB.AddDataAVP((short)AVP_EPC_C1G2.ATTRIBUTE_EPC, tag.GetId());
            // The kill password goes in the same PASSWORD attribute used for Secure32 passwords in
            // the other commands.
            commandLength += IOB.AddIntAVP((short)AVP_EPC_C1G2.ATTRIBUTE_PASSWORD, passwd);
            IOB.SetPacketLength(commandLength);
            returnCode = IOB.SendPacket();
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.GetPacket();
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.CheckHeader(header);
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.CheckCommand((short)Command_EPC_C1G2.COMMAND_KILL);
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            Status = IOB.getAVPStatus();
            if (Status.Equals("Status_OK"))
                return;
            throw new CAENRFIDException(Status);
        }

        /// <summary>
        /// Allowes to kill a gen2 tag.
        /// </summary>
        /// <param name="Source">the Source XPath of the EPC to write</param>
        /// <param name="BankMask">the bank where the mask is</param>
        /// <param name="PositionMask">the position of the mask NOTE: length % 8 MUST EQUAL 0</param>
        /// <param name="LengthMask">the lenght of the mask NOTE: 32 <= length <= 96</param>
        /// <param name="Mask">the name of the buffer where the mask is</param>
        /// <param name="passwd">passwd of the tag to be killed</param>
        protected internal void KillTag_EPC_C1G2(string Source, short BankMask, short PositionMask, short LengthMask, byte[] Mask, int passwd)
        {
            // Masked kill. The password is the only attribute after the mask.
            bool returnCode;
            short commandLength = HEADER_SIZE;
            String Status;

            IOBuffer IOB = new IOBuffer(m_data_provider);
            short header = IOB.AddHeader();
            commandLength += IOB.AddCommand((short)Command_EPC_C1G2.COMMAND_KILL);
            commandLength += IOB.AddStringAVP((short)AVP_EPC_C1G2.ATTRIBUTE_SOURCE, Source);
            // The mask replaces the tag ID, so any tag matching the mask bits is the one the
            // reader tries to kill.
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_MEMBANK, BankMask);
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_ADDRESS, PositionMask);
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_LENGTH, LengthMask);
            commandLength += IOB.AddDataAVP((short)AVP_EPC_C1G2.ATTRIBUTE_EPC, Mask);
            commandLength += IOB.AddIntAVP((short)AVP_EPC_C1G2.ATTRIBUTE_PASSWORD, passwd);

            IOB.SetPacketLength(commandLength);
            returnCode = IOB.SendPacket();
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.GetPacket();
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.CheckHeader(header);
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.CheckCommand((short)Command_EPC_C1G2.COMMAND_KILL);
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            Status = IOB.getAVPStatus();
            if (Status.Equals("Status_OK"))
                return;
            throw new CAENRFIDException(Status);
        }

        /// <summary>
        /// Allowes to program a gen2 tag ID.
        /// </summary>
        /// <param name="Source">the Source XPath of the EPC to write</param>
        /// <param name="tag">The CAENRFIDTag to be identified and renamed</param>
        /// <param name="nsi">the new tag ID</param>
        protected internal void ProgramID_EPC_C1G2(string Source, CAENRFIDTag tag, short nsi)
        {
            // Writes nsi to the tag chosen by its ID, using the PROGRAM_NSI command.
            bool returnCode;
            short commandLength = HEADER_SIZE;
            String Status;

            IOBuffer IOB = new IOBuffer(m_data_provider);
            short header = IOB.AddHeader();
            commandLength += IOB.AddCommand((short)Command_EPC_C1G2.COMMAND_PROGRAM_NSI);
            commandLength += IOB.AddStringAVP((short)AVP_EPC_C1G2.ATTRIBUTE_SOURCE, Source);
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_LENGTH, tag.GetLength());
            commandLength += IOB.AddDataAVP((short)AVP_EPC_C1G2.ATTRIBUTE_EPC, tag.GetId());
            // nsi is a 16-bit value sent in its own attribute.
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_NSI, nsi);
            IOB.SetPacketLength(commandLength);
            returnCode = IOB.SendPacket();
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.GetPacket();
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.CheckHeader(header);
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.CheckCommand((short)Command_EPC_C1G2.COMMAND_PROGRAM_NSI);
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            Status = IOB.getAVPStatus();
            if (Status.Equals("Status_OK"))
                return;
            throw new CAENRFIDException(Status);
        }

        /// <summary>
        /// Allowes to program a gen2 tag ID.
        /// </summary>
        /// <param name="Source">the Source XPath of the EPC to write</param>
        /// <param name="tag">The CAENRFIDTag to be identified and renamed</param>
        /// <param name="nsi">the new tag ID</param>
        /// <param name="SecurePassword">Secure Secure32 Password</param>
        protected internal void ProgramID_EPC_C1G2(string Source, CAENRFIDTag tag, short nsi, int SecurePassword)
        {
            // Same as the unprotected version, with the Secure32 password after the nsi value.
            bool returnCode;
            short commandLength = HEADER_SIZE;
            String Status;

            IOBuffer IOB = new IOBuffer(m_data_provider);
            short header = IOB.AddHeader();
            commandLength += IOB.AddCommand((short)Command_EPC_C1G2.COMMAND_PROGRAM_NSI);
            commandLength += IOB.AddStringAVP((short)AVP_EPC_C1G2.ATTRIBUTE_SOURCE, Source);
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_LENGTH, tag.GetLength());
            commandLength += IOB.AddDataAVP((short)AVP_EPC_C1G2.ATTRIBUTE_EPC, tag.GetId());
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_NSI, nsi);
            commandLength += IOB.AddIntAVP((short)AVP_EPC_C1G2.ATTRIBUTE_PASSWORD, SecurePassword);
            IOB.SetPacketLength(commandLength);
            returnCode = IOB.SendPacket();
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.GetPacket();
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.CheckHeader(header);
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.CheckCommand((short)Command_EPC_C1G2.COMMAND_PROGRAM_NSI);
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            Status = IOB.getAVPStatus();
            if (Status.Equals("Status_OK"))
                return;
            throw new CAENRFIDException(Status);
        }

        /// <summary>
        /// Allowes to check if a gen2 tag is in the device antenna range.
        /// </summary>
        /// <param name="Source">the Source XPath of the EPC to write</param>
        /// <returns>true if tag found, else false.</returns>
        protected internal bool Query_EPC_C1G2(string Source)
        {
            // Only the source is sent, so whichever tag answers on that source counts.
            bool returnCode;
            short commandLength = HEADER_SIZE;
            String Status;

            IOBuffer IOB = new IOBuffer(m_data_provider);
            short header = IOB.AddHeader();
            commandLength += IOB.AddCommand((short)Command_EPC_C1G2.COMMAND_QUERY);
            commandLength += IOB.AddStringAVP((short)AVP_EPC_C1G2.ATTRIBUTE_SOURCE, Source);
            IOB.SetPacketLength(commandLength);
            returnCode = IOB.SendPacket();
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.GetPacket();
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.CheckHeader(header);
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.CheckCommand((short)Command_EPC_C1G2.COMMAND_QUERY);
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            // Unlike the other commands, a non-OK status returns false instead of throwing.
            // Transport, header and command mismatches still throw.
            Status = IOB.getAVPStatus();
            if (Status.Equals("Status_OK"))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Allowes to acknowledge a gen2 tag.
        /// </summary>
        /// <param name="Source">the Source XPath of the EPC to write</param>
        /// <returns>the EPC of the acknowledged tag.</returns>
        protected internal byte[] QueryAck_EPC_C1G2(string Source)
        {
            // Returns the ID of the tag acknowledged on the source. tmp starts empty but is always
            // replaced or an exception is thrown.
            bool returnCode;
            short commandLength = HEADER_SIZE;
            String Status;
            byte[] tmp = new byte[0];

            IOBuffer IOB = new IOBuffer(m_data_provider);
            short header = IOB.AddHeader();
            commandLength += IOB.AddCommand((short)Command_EPC_C1G2.COMMAND_QUERY_ACK);
            commandLength += IOB.AddStringAVP((short)AVP_EPC_C1G2.ATTRIBUTE_SOURCE, Source);
            IOB.SetPacketLength(commandLength);
            returnCode = IOB.SendPacket();
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.GetPacket();
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.CheckHeader(header);
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.CheckCommand((short)Command_EPC_C1G2.COMMAND_QUERY_ACK);
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            try
            {
                // A length of 0 is passed because the ID length is not known in advance and comes
                // from the reply.
                tmp = IOB.getDataAVP((short)AVP_EPC_C1G2.ATTRIBUTE_EPC, (short)0);
                Status = IOB.getAVPStatus();
            }
            catch (CAENRFIDException e)
            {
                throw new CAENRFIDException(e.ToString());
            }
            // The ID is returned only on "Status_OK". Any other status is thrown with its text.
            if (Status.Equals("Status_OK"))
            {
                return tmp;
            }
            throw new CAENRFIDException(Status);
        }

        /// <summary>
        /// Allows to set secure mode for a single tag. If the procedure is successfull, the tag will remain in secure mode until
        /// hide bits are set to 00b and the new_epc_len is not reset (that means that tag will be still visible for readers after power off)
        /// </summary>
        /// <param name="Source">the Source XPath of the EPC to write</param>
        /// <param name="Tag">the Tag for untraceable command</param>
        /// <param name="u">if true, this command changes the tag to secure mode</param>
        /// <param name="hideEPC">if true, forces EPC (membank 01) to backscatter '0' for all command and inventory (except for this command)</param>
        /// <param name="hideTID">values from 00b to 11b (defines the hide of the 3 semibanks of the TID). For detailed info look at the AN of the DENSO
        /// tags</param>
        /// <param name="hideUser">if true, force User (membank 11) to backscatter '0' for all commands and inventory (except for this command)</param>
        /// <param name="range">if equal to 0 (00b), this command has no effect on the EPC length field; if different from 0, the
        /// reader-specified minimum EPC length to read the tag is a fraction of the EPC length field.
        /// (i.e 11b means that the minimum EPC length that reader can specify to select the tag is 3/4 of the EPC length)</param>
        /// <param name="newEPCLen">defines the new EPC length field value</param>
        /// <param name="password">password of the tag to be inventoried. This parameter will be ignored if at least one of the "hide"
        /// fields is non-zero</param>
        protected internal void Untraceable_EPC_C1G2(string Source, CAENRFIDTag Tag, bool u, bool hideEPC, byte hideTID, bool hideUser,
            ushort range, ushort newEPCLen, uint password)
        {
            // Both two-bit fields are checked before any packet is built, so an out-of-range value
            // throws without anything being sent to the reader. Each field must fit in two bits
            // because it is packed next to other flags in controlData.
            bool returnCode;
            short commandLength = HEADER_SIZE;
            if (range > 3)
            {
                throw new CAENRFIDException("Invalid parameter");
            }
            if (hideTID > 3)
            {
                throw new CAENRFIDException("Invalid parameter");
            }
            String Status;
            short controlData = 0;
            // Bits of controlData are range in bits 0-1, hideUser in bit 2, hideTID in bits 3-4,
            // hideEPC in bit 5 and u in bit 6. For example, range=2, hideUser=true, hideTID=1,
            // hideEPC=false and u=true give 0x02|0x04|0x08|0x40 = 0x4E.
            controlData =(short) range;
            if(hideUser)
            {
                controlData |= 0x0004;
            }
            // hideTID is already limited to 0..3, so shifting it by 3 only touches bits 3 and 4
            // and cannot overwrite the hideEPC or u flags.
            controlData |=(short) (hideTID << 3);
            if(hideEPC)
            {
                controlData |= 0x0020;
            }
            if(u)
            {
                controlData |= 0x0040;
            }
            IOBuffer IOB = new IOBuffer(m_data_provider);
            short header = IOB.AddHeader();
            commandLength += IOB.AddCommand((short)Command_EPC_C1G2.COMMAND_UNTRACEABLE);
            commandLength += IOB.AddStringAVP((short)AVP_EPC_C1G2.ATTRIBUTE_SOURCE, Source);
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_LENGTH, Tag.GetLength());
            commandLength += IOB.AddDataAVP((short)AVP_EPC_C1G2.ATTRIBUTE_EPC, Tag.GetId());
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_CONTROLDATA, controlData);
            // ATTRIBUTE_LENGTH is sent a second time here. The first one carries the current tag
            // ID length and this one carries the new EPC length, so the reader depends on their
            // order. A newEPCLen above 32767 is sent with the same 16 bits but read back as a
            // negative short.
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_LENGTH, (short)newEPCLen);
            // The unchecked cast keeps the 32-bit pattern, so 0xFFFFFFFF goes out as -1 with
            // identical bits.
            commandLength += IOB.AddIntAVP((short)AVP_EPC_C1G2.ATTRIBUTE_PASSWORD, (int)password);
            IOB.SetPacketLength(commandLength);
            returnCode = IOB.SendPacket();
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.GetPacket();
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.CheckHeader(header);
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.CheckCommand((short)Command_EPC_C1G2.COMMAND_UNTRACEABLE);
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            // The untraceable reply carries only a status, and a failure to read it is rethrown
            // with the original exception text.
            try
            {
                Status = IOB.getAVPStatus();
            }
            catch (CAENRFIDException e)
            {
                throw new CAENRFIDException(e.ToString());
            }
            if (Status.Equals("Status_OK"))
            {
                return;
            }
            throw new CAENRFIDException(Status);
        }

        /// <summary>
        /// Allows to acknowledge a secure mode tag.
        /// </summary>
        /// <param name="Source">the Source XPath of the EPC to write</param>
        /// <param name="Tag">the Tag for authentication command</param>
        /// <param name="senRep">if true, sensor information in state payload is sent in the backscatter reply</param>
        /// <param name="incRepLen">if true, RepLen field be interpretted as an offset from 32 bits (e.g. if RepLen is set to 000001, the bac kscatter reply will be 33 bits long)</param>
        /// <param name="csi">defines the cryptosuite to be used in authentication. Valid values are from 0 to 127</param>
        /// <param name="challenge">challenge as defined in ISO 18000-63</param>
        /// <param name="repLen">defines the length of tag reply excluding header and PC fields</param>
        /// <param name="password">password of the tag</param>
        /// <returns>the data replied by the tag</returns>
        protected internal byte[] Authenticate_EPC_C1G2(string Source, CAENRFIDTag Tag, bool senRep, bool incRepLen, char csi,
            byte[] challenge, short repLen, uint password)
        {
            // Sends an authenticate command to the tag chosen by its ID and returns the tag's
            // reply bytes.
            bool returnCode;
            short commandLength = HEADER_SIZE;
            String Status;
            short controlData = 0;
            // The cryptosuite ID goes in the low byte. senRep sets bit 9 (0x0200) and incRepLen
            // sets bit 8 (0x0100), so csi values 0..127 never touch the flags. For example, csi=5
            // with senRep=true and incRepLen=false gives 0x0205.
            controlData =(short)csi;
            if (senRep)
            {
                controlData |= 0x0200;
            }
            if (incRepLen)
            {
                controlData |= 0x0100;
            }
            // data stays null only if reading the reply throws, in which case the method throws as
            // well.
            byte[] data = null;
            IOBuffer IOB = new IOBuffer(m_data_provider);
            short header = IOB.AddHeader();
            commandLength += IOB.AddCommand((short)Command_EPC_C1G2.COMMAND_AUTHENTICATE);
            commandLength += IOB.AddStringAVP((short)AVP_EPC_C1G2.ATTRIBUTE_SOURCE, Source);
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_LENGTH, Tag.GetLength());
            commandLength += IOB.AddDataAVP((short)AVP_EPC_C1G2.ATTRIBUTE_EPC, Tag.GetId());
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_CONTROLDATA, controlData);
            // challenge.Length is read before anything is sent, so a null challenge fails here
            // with no traffic to the reader.
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_NBYTE, (short)challenge.Length);
            commandLength += IOB.AddDataAVP((short)AVP_EPC_C1G2.ATTRIBUTE_TAGARRAY, challenge);

            // ATTRIBUTE_NBYTE is sent twice: first the challenge length, then the expected reply
            // length. Their order tells the reader which is which.
            commandLength += IOB.AddShortAVP((short)AVP_EPC_C1G2.ATTRIBUTE_NBYTE, repLen);
            commandLength += IOB.AddIntAVP((short)AVP_EPC_C1G2.ATTRIBUTE_PASSWORD, (int)password);
            IOB.SetPacketLength(commandLength);
            returnCode = IOB.SendPacket();
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.GetPacket();
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.CheckHeader(header);
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            returnCode = IOB.CheckCommand((short)Command_EPC_C1G2.COMMAND_AUTHENTICATE);
            if (returnCode == false)
                throw new CAENRFIDException("@ Communication Error");
            try
            {
                // The reply is read with repLen as its expected size, the same value sent in the
                // second NBYTE attribute.
                data = IOB.getDataAVP((short)AVP_EPC_C1G2.ATTRIBUTE_TAGARRAY, (short)repLen);
                Status = IOB.getAVPStatus();
            }
            catch (CAENRFIDException e)
            {
                throw new CAENRFIDException(e.ToString());
            }
            // The reply data is returned only on "Status_OK". Any other status is thrown with its
            // text.
            if (Status.Equals("Status_OK"))
            {
                return data;
            }
            throw new CAENRFIDException(Status);
        }
    }
}
