using System;
using System.Collections;
using System.Net.Sockets;
using System.Threading;

namespace com.renvolor.RFIDLibrary {
	/// <summary> This class implements all the functionalities of a RENVOLOR RFID Reader.
	/// <br><br> 
	/// The communication functions, as well as all the methods that are mapping
	/// AVP codes, are declared PROTECTED to limit their scope within the inheriting
	/// classes.
	/// 
	/// </summary>
	public partial class CAENRFIDReader : System.IDisposable {
		
		/*-------------------        Buffer management       -----------------------*/
		
		
		/// <summary> Get all RFID buffered data. After that data are not anymore available.
		/// </summary>
		/// <param name="Source">
		/// The source name
		/// </param>
		/// <returns>	The tag list
		/// </returns>
		/// <throws>  CAENRFIDException that wraps the occurred exception </throws>
		protected internal CAENRFIDTag[] GetBufferedData(System.String Source) {
			bool outcome;
			// Every AddXxx call returns the number of bytes it appended, and offset adds them up
			// from HEADER_SIZE to give the full packet length.
			short offset = HEADER_SIZE;
			int i, tags_num;
			short id;
			bool more_data = true;
			bool last;
			System.Collections.ArrayList v = new System.Collections.ArrayList();
			CAENRFIDTag[] framed;
			CAENRFIDReader.IOBuffer io_buffer = new CAENRFIDReader.IOBuffer(m_data_provider);

            // The id returned here is checked against the response by CheckHeader, so it must be
            // kept until the reply has been read.
            id = io_buffer.AddHeader();
            offset += io_buffer.AddCommand((short)Commands.GETBUFFEREDDATA_COMMAND);
            // The packet length is written only after every AVP has been added, because offset is
            // the running total of the header and all appended bytes.
            io_buffer.SetPacketLength(offset);

            // Send, receive, header check and command check must run in this order; each failure
            // ends the call with the same communication error, so the step that failed cannot be
            // told from the message.
            outcome = io_buffer.SendPacket();
            if (!outcome)
                throw new CAENRFIDException("@ Communication Error");

            outcome = io_buffer.GetPacket();
            if (!outcome)
                throw new CAENRFIDException("@ Communication Error");

            outcome = io_buffer.CheckHeader(id);
            if (!outcome)
                throw new CAENRFIDException("@ Communication Error");

            // The reply must carry the same command code as the request; the code is repeated here
            // and must be changed in both places together.
            outcome = io_buffer.CheckCommand((short)Commands.GETBUFFEREDDATA_COMMAND);
            if (!outcome)
                throw new CAENRFIDException("@ Communication Error");
			
			try
			{
				while (more_data)
				{
					try
					{
						// Each call takes the next framed tag from the same response buffer; the
						// flags passed as false and the source mapped by GetSource are the same
						// for every tag in the response.
						CAENRFIDTag tag = io_buffer.getFramedTag(GetSource(Source), false, false, false, false, false, out last);
						
						// A null tag is skipped, so the returned array can hold fewer entries than
						// the frames that were read.
						if (tag != null)
						{
							v.Add(tag);
						}
					}
					catch(System.Exception)
					{
						// Any failure while decoding a tag ends the loop without an error, and the
						// tags decoded before it are still returned.
						break;
					}
					
					// The loop ends only when a tag is flagged as the last one or when decoding
					// throws; a null tag is skipped but does not end the loop.
					if (last)
					{
						more_data = false;
					}
				}
				
				tags_num = v.Count;
				
				if (tags_num > 0)
				{
					framed = new CAENRFIDTag[tags_num];
					
					// Always taking index 0 and removing it copies the list in order, so the array
					// keeps the order in which the tags arrived.
					for (i = 0; i < tags_num; i++)
					{
						framed[i] = (CAENRFIDTag) v[0];
						v.RemoveAt(0);
					}
					
					return framed;
				}
				
				// With no tags this overload returns null, not an empty array, so callers must
				// check for null.
				return null;
			}
			catch (CAENRFIDException ex)
			{
				// Rewrapping keeps only the text of the inner exception; its type and stack trace
				// are lost.
				throw new CAENRFIDException(ex.ToString());
			}
		}
		
		/// <summary> 
		/// Get all RFID buffered data.
		/// After that data are not anymore available.
		/// Option to set the memories address (0x00 -> 0xFF for EPCglobal Class1 Gen1).
		/// </summary>
		/// <param name="Source">
		/// The source name
		/// </param>
		/// <param name="address">
		/// Memories address (0x00 -> 0xFF for EPCglobal Class1 Gen1).
		/// </param>
		/// <param name="length">
		/// Memories length to read
		/// </param>
		/// <returns>The Tag list</returns>
		/// <throws>  CAENRFIDException that wraps the occurred exception </throws>
		protected internal CAENRFIDTag[] GetBufferedData(System.String Source, int address, int length)
		{
			bool outcome;
			short offset = HEADER_SIZE;
			int i, tags_num;
			short id;
			bool more_data = true;
			bool last;
			System.Collections.ArrayList v = new System.Collections.ArrayList();
			// Starts as null so that an empty buffer also returns null here, the same as the
			// overload without an address.
			CAENRFIDTag[] framed = null;
			CAENRFIDReader.IOBuffer io_buffer = new CAENRFIDReader.IOBuffer(m_data_provider);
			
			id = io_buffer.AddHeader();
			offset += io_buffer.AddCommand((short)Commands.GETBUFFEREDDATA_COMMAND);
			// Address and length travel as int AVPs in this overload, unlike ReadTagData, which
			// sends them as short AVPs.
			offset += io_buffer.AddIntAVP((short)AVPCommands.AVP_LONG_ADDRESS, address);
			offset += io_buffer.AddIntAVP((short)AVPCommands.AVP_LONG_LENGTH, length);
			io_buffer.SetPacketLength(offset);
			
			outcome = io_buffer.SendPacket();
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.GetPacket();
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.CheckHeader(id);
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.CheckCommand((short)Commands.GETBUFFEREDDATA_COMMAND);
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			try
			{
				while (more_data)
				{
					try
					{
						CAENRFIDTag tag = io_buffer.getFramedTag(GetSource(Source), false, false, false, false, false, out last);
						
						if (tag != null)
						{
							v.Add(tag);
						}
					}
					catch(System.Exception)
					{
						break;
					}
					
					if (last)
					{
						more_data = false;
					}
				}
				
				tags_num = v.Count;
				
				if (tags_num > 0)
				{
					framed = new CAENRFIDTag[tags_num];
					
					for (i = 0; i < tags_num; i++)
					{
						framed[i] = (CAENRFIDTag) v[0];
						v.RemoveAt(0);
					}
				}
				
				// Returns null when no tag was decoded.
				return framed;
			}
			catch (CAENRFIDException ex)
			{
				throw new CAENRFIDException(ex.ToString());
			}
		}
		
		/// <summary> Return the buffered data size</summary>
		/// <param name="source">
		/// The source name
		/// </param>
		/// <returns>The buffered data size</returns>
		/// <throws>  CAENRFIDException that wraps the occurred exception </throws>
		protected internal int GetBufferSize(System.String source)
		{
			// The source argument is not put into the packet, so the size reported does not depend
			// on it.
			bool outcome;
			short offset = HEADER_SIZE;
			int buffer_size;
			System.String status;
			short id;
			
			CAENRFIDReader.IOBuffer io_buffer = new CAENRFIDReader.IOBuffer(m_data_provider);
			
			id = io_buffer.AddHeader();
			offset += io_buffer.AddCommand((short)Commands.GET_BUFFERSIZE_COMMAND);
			io_buffer.SetPacketLength(offset);
			
			outcome = io_buffer.SendPacket();
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.GetPacket();
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.CheckHeader(id);
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.CheckCommand((short)Commands.GET_BUFFERSIZE_COMMAND);
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			try
			{
				// The size AVP is read before the status AVP; a response without it throws from
				// the getter and is rewrapped below.
				buffer_size = io_buffer.getIntAVP((short)AVPCommands.AVP_LONG_LENGTH);
				status = io_buffer.getAVPStatus();
			}
			catch (CAENRFIDException ex)
			{
				throw new CAENRFIDException(ex.ToString());
			}
			
			// Only the exact text "Status_OK" counts as success; any other status text becomes the
			// message of the exception.
			if (status.Equals("Status_OK"))
				//No error occurred.
				return buffer_size;
			else
				//Error occurred.
				throw new CAENRFIDException(status);
		}
		
		/// <summary> Clear all buffered data</summary>
		/// <param name="Source">
		/// The source name
		/// </param>
		/// <throws>  CAENRFIDException that wraps the occurred exception </throws>
		protected internal void  ClearBuffer(System.String Source)
		{
			// The Source argument is not put into the packet; the clear command is sent with only
			// a header and the command code.
			bool outcome;
			short offset = HEADER_SIZE;
			System.String status;
			short id;
			
			CAENRFIDReader.IOBuffer io_buffer = new CAENRFIDReader.IOBuffer(m_data_provider);
			
			id = io_buffer.AddHeader();
			offset += io_buffer.AddCommand((short)Commands.CLEARBUFFER_COMMAND);
			io_buffer.SetPacketLength(offset);
			
			outcome = io_buffer.SendPacket();
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.GetPacket();
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.CheckHeader(id);
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.CheckCommand((short)Commands.CLEARBUFFER_COMMAND);
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			status = io_buffer.getAVPStatus();
			
			if (status.Equals("Status_OK"))
				//No error occurred
				return ;
			
			//Error occurred
			throw new CAENRFIDException(status);
		}
		
		
		/*-------------------           Inventory            ------------------------*/
		
		
		/// <summary>Force next reading cycle to terminate.
		/// </summary>
		/// <returns>void
		/// </returns>
		/// <throws>  CAENRFIDException that wraps the occurred exception </throws>
		/// <seealso cref="ForceAbort">
		/// </seealso>
		public void  InventoryAbort()
		{
			bool outcome;
			bool inProgress;
			
			CAENRFIDReader.IOBuffer io_buffer = new CAENRFIDReader.IOBuffer(m_data_provider);
			
			// The abort packet is built without AddHeader or a packet id, and no response is read
			// here; the outcome is observed only through InventoryInProgress.
			io_buffer.addAbort();
			
			outcome = io_buffer.SendPacket();
			if (!outcome)
				throw new CAENRFIDException("Abort has not been sent, due to connection error.");
			
			// The abort packet is sent before the in-progress flag is read, so an inventory that
			// finishes in between is seen as already stopped and the method returns at once.
			InventoryMutex.WaitOne();
			inProgress = this.InventoryInProgress;
			InventoryMutex.ReleaseMutex();
			
			bool timeout = false;
			// Environment.TickCount is in milliseconds and can wrap; the subtraction is done in
			// int, so the elapsed value stays correct across one wrap as long as less than about
			// 24 days pass.
			int tick = System.Environment.TickCount;
			
			// The loop has no sleep and ends only when another thread clears InventoryInProgress
			// under InventoryMutex, so this call blocks until the running inventory reports that
			// it has stopped.
			while (inProgress)
			{
				InventoryMutex.WaitOne();
				inProgress = this.InventoryInProgress;
				InventoryMutex.ReleaseMutex();
				
				if (!timeout && (System.Environment.TickCount - tick) > TIMEOUT)
				{
					// Only the first expiry of TIMEOUT triggers the emulated abort; the flag keeps
					// the loop from emulating again while it keeps polling until
					// InventoryInProgress turns false.
					m_data_provider.EmulateAbort();
					timeout = true;
				}
			}
			
			// Reaching here with timeout set means the reader never answered within TIMEOUT and
			// the stop was forced locally, so the caller still gets an error even though the loop
			// has ended.
			if (timeout)
				throw new CAENRFIDException("Abort response Timeout");
		}
		
		/// <summary>
		/// Passes the timeout straight to the data provider and returns its result unchanged.
		/// </summary>
		public bool ForceAbort(long timeout)
		{
			return m_data_provider.ForceAbort(timeout);
		}
		
		
		/*-------------------           Tag management          --------------------*/
		
		
		/// <summary> Read data from a specified address on a tag.</summary>
		/// <param name="Source">
		/// The source name.
		/// </param>
		/// <param name="tag">
		/// The tag to read.
		/// </param>
		/// <param name="address">
		/// Memories address (0x00 -> 0xFF for EPCglobal Class1 Gen1).
		/// </param>
		/// <param name="nbyte">
		/// Memories length to read
		/// </param>
		/// <returns>The tag list
		/// </returns>
		/// <throws>  CAENRFIDException that wraps the occurred exception </throws>
		protected internal byte[] ReadTagData(System.String Source, CAENRFIDTag tag, short address, short nbyte)
		{
			bool outcome;
			short offset = HEADER_SIZE;
			byte[] data;
			System.String status;
			short id;
			
			CAENRFIDReader.IOBuffer io_buffer = new CAENRFIDReader.IOBuffer(m_data_provider);
			
			id = io_buffer.AddHeader();
			offset += io_buffer.AddCommand((short)Commands.READTAG_COMMAND);
			offset += io_buffer.AddStringAVP((short)AVPCommands.AVP_SOURCE_NAME, Source);
			// The tag is identified by its length and id; both come from the CAENRFIDTag passed
			// in, so the tag must be one that was already read.
			offset += io_buffer.AddShortAVP((short)AVPCommands.AVP_TAGIDLENGTH, tag.GetLength());
			offset += io_buffer.AddDataAVP((short)AVPCommands.AVP_TAGID, tag.GetId());
			offset += io_buffer.AddShortAVP((short)AVPCommands.AVP_TAGADDRESS, address);
			offset += io_buffer.AddShortAVP((short)AVPCommands.AVP_LENGTH, nbyte);
			io_buffer.SetPacketLength(offset);
			
			outcome = io_buffer.SendPacket();
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.GetPacket();
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.CheckHeader(id);
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.CheckCommand((short)Commands.READTAG_COMMAND);
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			try
			{
				// nbyte is passed again so the data AVP is read back with the same length that was
				// requested.
				data = io_buffer.getDataAVP((short)AVPCommands.AVP_TAG_VALUE, nbyte);
				status = io_buffer.getAVPStatus();
			}
			catch (CAENRFIDException ex)
			{
				throw new CAENRFIDException(ex.ToString());
			}
			
			if (status.Equals("Status_OK"))
				//No error occurred data have been returned
				return data;
			
			//Error occurred
			throw new CAENRFIDException(status);
		}
		
		/// <summary> Write data on a tag.</summary>
		/// <param name="Source">
		/// The source name
		/// </param>
		/// <param name="tag">
		/// The tag to read
		/// </param>
		/// <param name="address">
		/// Memories address (0x00 -> 0xFF for EPCglobal Class1 Gen1).
		/// </param>
		/// <param name="nbyte">
		/// Memories length.
		/// </param>
		/// <param name="twrite">
		/// Data to write.
		/// </param>
		/// <returns> void </returns>
		/// <throws>  CAENRFIDException that wraps the occurred exception </throws>
		protected internal void  WriteTagData(System.String Source, CAENRFIDTag tag, short address, short nbyte, byte[] twrite)
		{
			bool outcome;
			short offset = HEADER_SIZE;
			System.String status;
			short id;
			
			CAENRFIDReader.IOBuffer io_buffer = new CAENRFIDReader.IOBuffer(m_data_provider);
			
			id = io_buffer.AddHeader();
			offset += io_buffer.AddCommand((short)Commands.WRITETAG_COMMAND);
			offset += io_buffer.AddStringAVP((short)AVPCommands.AVP_SOURCE_NAME, Source);
			offset += io_buffer.AddShortAVP((short)AVPCommands.AVP_TAGIDLENGTH, tag.GetLength());
			offset += io_buffer.AddDataAVP((short)AVPCommands.AVP_TAGID, tag.GetId());
			offset += io_buffer.AddShortAVP((short)AVPCommands.AVP_TAGADDRESS, address);
			offset += io_buffer.AddShortAVP((short)AVPCommands.AVP_LENGTH, nbyte);
			// The data AVP goes after the length AVP; nbyte is sent as given and is not checked
			// against the length of twrite.
			offset += io_buffer.AddDataAVP((short)AVPCommands.AVP_TAG_VALUE, twrite);
			io_buffer.SetPacketLength(offset);
			
			outcome = io_buffer.SendPacket();
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.GetPacket();
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.CheckHeader(id);
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.CheckCommand((short)Commands.WRITETAG_COMMAND);
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			status = io_buffer.getAVPStatus();
			
			if (status.Equals("Status_OK"))
				//No error occurred
				return ;
			
			//Error occurred
			throw new CAENRFIDException(status);
		}
		
		/// <summary> Lock a tag.</summary>
		/// <param name="Source">
		/// The source name.
		/// </param>
		/// <param name="tag">
		/// The tag to lock.
		/// </param>
		/// <param name="address">
		/// Lock Mask. (for EPCglobal Class1 Gen1)
		/// </param>
		/// <returns> void </returns>
		/// <throws>  CAENRFIDException that wraps the occurred exception </throws>
		protected internal void  LockTag(System.String Source, CAENRFIDTag tag, short address)
		{
			bool outcome;
			short offset = HEADER_SIZE;
			System.String status;
			short id;
			
			CAENRFIDReader.IOBuffer io_buffer = new CAENRFIDReader.IOBuffer(m_data_provider);
			
			id = io_buffer.AddHeader();
			offset += io_buffer.AddCommand((short)Commands.LOCKTAG_COMMAND);
			offset += io_buffer.AddStringAVP((short)AVPCommands.AVP_SOURCE_NAME, Source);
			offset += io_buffer.AddShortAVP((short)AVPCommands.AVP_TAGIDLENGTH, tag.GetLength());
			offset += io_buffer.AddDataAVP((short)AVPCommands.AVP_TAGID, tag.GetId());
			// The lock mask is sent in the same AVP code that the read and write calls use for the
			// address.
			offset += io_buffer.AddShortAVP((short)AVPCommands.AVP_TAGADDRESS, address);
			io_buffer.SetPacketLength(offset);
			
			outcome = io_buffer.SendPacket();
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.GetPacket();
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.CheckHeader(id);
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.CheckCommand((short)Commands.LOCKTAG_COMMAND);
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			status = io_buffer.getAVPStatus();
			
			if (status.Equals("Status_OK"))
				//No error occurred
				return ;
			
			//Error occurred
			throw new CAENRFIDException(status);
		}
		
		/// <summary> Write data on a tag.</summary>
		/// <param name="Source">
		/// The source name.
		/// </param>
		/// <param name="tag">
		/// The tag to read.
		/// </param>
		/// <param name="address">
		/// Memories address (0x00 -> 0xFF for EPCglobal Class1 Gen1).
		/// </param>
		/// <param name="mask">
		/// Bit mask.
		/// </param>
		/// <param name="nbyte">
		/// Memories length to read.
		/// </param>
		/// <param name="twrite">
		/// Data to write
		/// </param>
		/// <returns> void </returns>
		/// <throws>  CAENRFIDException that wraps the occurred exception </throws>
		protected internal void  BlockWriteTagData(System.String Source, CAENRFIDTag tag, short address, short mask, short nbyte, byte[] twrite)
		{
			bool outcome;
			short offset = HEADER_SIZE;
			System.String status;
			short id;
			
			CAENRFIDReader.IOBuffer io_buffer = new CAENRFIDReader.IOBuffer(m_data_provider);
			
			id = io_buffer.AddHeader();
			offset += io_buffer.AddCommand((short)Commands.BLOCKWRITETAG_COMMAND);
			offset += io_buffer.AddStringAVP((short)AVPCommands.AVP_SOURCE_NAME, Source);
			offset += io_buffer.AddShortAVP((short)AVPCommands.AVP_TAGIDLENGTH, tag.GetLength());
			offset += io_buffer.AddDataAVP((short)AVPCommands.AVP_TAGID, tag.GetId());
			offset += io_buffer.AddShortAVP((short)AVPCommands.AVP_TAGADDRESS, address);
			// A mask of 255 is sent as 240; every other value is sent unchanged, so callers cannot
			// put 255 itself on the wire.
			if (mask == 255)
			    mask = 240;
			offset += io_buffer.AddShortAVP((short)AVPCommands.AVP_BYTEMASK, mask);
			offset += io_buffer.AddShortAVP((short)AVPCommands.AVP_LENGTH, nbyte);
			offset += io_buffer.AddDataAVP((short)AVPCommands.AVP_TAG_VALUE, twrite);
			io_buffer.SetPacketLength(offset);
			
			outcome = io_buffer.SendPacket();
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.GetPacket();
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.CheckHeader(id);
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.CheckCommand((short)Commands.BLOCKWRITETAG_COMMAND);
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			status = io_buffer.getAVPStatus();
			
			if (status.Equals("Status_OK"))
				//No error occurred
				return ;
			
			//Error occurred
			throw new CAENRFIDException(status);
		}
		
		/// <summary> Set a new EPC value for a tag (for EPCglobal Class1 Gen1)</summary>
		/// <param name="Source">
		/// The Source name.
		/// </param>
		/// <param name="tag">
		/// The tag to operate on.
		/// </param>
		/// <param name="passwd">
		/// Password for this transaction.
		/// </param>
		/// <param name="block">
		/// Addressing mode (true-->block, false-->word). In normal conditions,
		/// this parameter is "true"
		/// </param>
		/// <returns>	void
		/// </returns>
		/// <throws>  CAENRFIDException that wraps the occurred exception </throws>
		protected internal void  ProgramID_EPC_C1G1(System.String Source, CAENRFIDTag tag, short passwd, bool block)
		{
			bool outcome;
			short offset = HEADER_SIZE;
			short mode;
			// The block flag becomes 1 for block addressing and 0 for word addressing before it is
			// sent.
			if (block)
			    mode = 1;
			else
			    mode = 0;
			System.String status;
			short id;
			
			CAENRFIDReader.IOBuffer io_buffer = new CAENRFIDReader.IOBuffer(m_data_provider);
			
			id = io_buffer.AddHeader();
			offset += io_buffer.AddCommand((short)Commands.PROGRAMID_COMMAND);
			offset += io_buffer.AddStringAVP((short)AVPCommands.AVP_SOURCE_NAME, Source);
			offset += io_buffer.AddShortAVP((short)AVPCommands.AVP_TAGIDLENGTH, tag.GetLength());
			offset += io_buffer.AddDataAVP((short)AVPCommands.AVP_TAGID, tag.GetId());
			// The password is sent as a short AVP, so only 16-bit values can be passed.
			offset += io_buffer.AddShortAVP((short)AVPCommands.AVP_EPCPWD, passwd);
			offset += io_buffer.AddShortAVP((short)AVPCommands.AVP_BOOLEAN, mode);
			io_buffer.SetPacketLength(offset);
			
			outcome = io_buffer.SendPacket();
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.GetPacket();
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.CheckHeader(id);
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.CheckCommand((short)Commands.PROGRAMID_COMMAND);
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			status = io_buffer.getAVPStatus();
			
			if (status.Equals("Status_OK"))
				//No error occurred
				return ;
			
			//Error occurred
			throw new CAENRFIDException(status);
		}
		
		/// <summary> Set a new EPC value to a tag (for EPCglobal Class1 Gen2 19xx)</summary>
		/// <param name="Source">
		/// The Source name.
		/// </param>
		/// <param name="tag">
		/// The tag to operate on.
		/// </param>
		/// <param name="newID">
		/// The new EPC value
		/// </param>
		/// <returns> void </returns>
		/// <throws>  CAENRFIDException that wraps the occurred exception </throws>
		protected internal void  ProgramID_EPC119(System.String Source, CAENRFIDTag tag, byte[] newID)
		{
			bool outcome;
			short offset = HEADER_SIZE;
			
			System.String status;
			short id;
			
			CAENRFIDReader.IOBuffer io_buffer = new CAENRFIDReader.IOBuffer(m_data_provider);
			
			id = io_buffer.AddHeader();
			offset += io_buffer.AddCommand((short)Commands.EPC119PROGRAMID_COMMAND);
			offset += io_buffer.AddStringAVP((short)AVPCommands.AVP_SOURCE_NAME, Source);
			// Unlike the Gen1 commands, the tag length is not sent; only the current id and the
			// new id go in the packet.
			offset += io_buffer.AddDataAVP((short)AVPCommands.AVP_TAGID, tag.GetId());
			// The new id is sent in the same AVP code that the write calls use for tag data.
			offset += io_buffer.AddDataAVP((short)AVPCommands.AVP_TAG_VALUE, newID);
			io_buffer.SetPacketLength(offset);
			
			outcome = io_buffer.SendPacket();
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.GetPacket();
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.CheckHeader(id);
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.CheckCommand((short)Commands.EPC119PROGRAMID_COMMAND);
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			status = io_buffer.getAVPStatus();
			
			if (status.Equals("Status_OK"))
				//No error occurred
				return ;
			
			//Error occurred
			throw new CAENRFIDException(status);
		}
		
		/// <summary> Deactivate a tag (for EPCglobal Class1 Gen1 only)</summary>
		/// <param name="Source">
		/// The Source name.
		/// </param>
		/// <param name="tag">
		/// Tag to deactivate.
		/// </param>
		/// <param name="passwd">
		/// Password for this transaction.
		/// </param>
		/// <returns> void </returns>
		/// <throws>  CAENRFIDException that wraps the occurred exception </throws>
		protected internal void  KillTag_EPC_C1G1(System.String Source, CAENRFIDTag tag, short passwd)
		{
			bool outcome;
			short offset = HEADER_SIZE;
			System.String status;
			short id;
			
			CAENRFIDReader.IOBuffer io_buffer = new CAENRFIDReader.IOBuffer(m_data_provider);
			
			id = io_buffer.AddHeader();
			offset += io_buffer.AddCommand((short)Commands.KILLTAG_COMMAND);
			offset += io_buffer.AddStringAVP((short)AVPCommands.AVP_SOURCE_NAME, Source);
			offset += io_buffer.AddShortAVP((short)AVPCommands.AVP_TAGIDLENGTH, tag.GetLength());
			offset += io_buffer.AddDataAVP((short)AVPCommands.AVP_TAGID, tag.GetId());
			// The password is sent the same way as in ProgramID_EPC_C1G1.
			offset += io_buffer.AddShortAVP((short)AVPCommands.AVP_EPCPWD, passwd);
			io_buffer.SetPacketLength(offset);
			
			outcome = io_buffer.SendPacket();
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.GetPacket();
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.CheckHeader(id);
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.CheckCommand((short)Commands.KILLTAG_COMMAND);
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			status = io_buffer.getAVPStatus();
			
			if (status.Equals("Status_OK"))
				//No error occurred
				return ;
			
			//Error occurred
			throw new CAENRFIDException(status);
		}
		
		
		/*-------------------          ReadPointers         ----------------------*/
		
		
		/// <summary> Add a ReadPoint to a reader</summary>
		/// <param name="Source">
		/// The Source name.
		/// </param>
		/// <param name="Antenna">
		/// ReadPoint name.
		/// </param>
		/// <returns>	void
		/// </returns>
		/// <throws>  CAENRFIDException that wraps the occurred exception </throws>
		/// <seealso cref="RemoveReadPoint(String, String)">
		/// </seealso>
		protected internal void  AddReadPoint(System.String Source, System.String Antenna)
		{
			bool outcome;
			short offset = HEADER_SIZE;
			System.String status;
			short id;
			
			CAENRFIDReader.IOBuffer io_buffer = new CAENRFIDReader.IOBuffer(m_data_provider);
			
			id = io_buffer.AddHeader();
			offset += io_buffer.AddCommand((short)Commands.ADDREADPOINT_COMMAND);
			offset += io_buffer.AddStringAVP((short)AVPCommands.AVP_SOURCE_NAME, Source);
			offset += io_buffer.AddStringAVP((short)AVPCommands.AVP_READPOINT_NAME, Antenna);
			io_buffer.SetPacketLength(offset);
			
			outcome = io_buffer.SendPacket();
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.GetPacket();
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.CheckHeader(id);
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.CheckCommand((short)Commands.ADDREADPOINT_COMMAND);
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			status = io_buffer.getAVPStatus();
			
			if (status.Equals("Status_OK"))
				//No error occurred
				return ;
			
			//Error occurred
			throw new CAENRFIDException(status);
		}
		
		/// <summary> Remove a read point from a reader.</summary>
		/// <param name="Source">	The Source name.</param>
		/// <param name="Antenna">	The read point (antenna) name.
		/// </param>
		/// <returns>	void
		/// </returns>
		/// <throws>  CAENRFIDException that wraps the occurred exception </throws>
		/// <seealso cref="AddReadPoint(String, String)">
		/// </seealso>
		protected internal void  RemoveReadPoint(System.String Source, System.String Antenna)
		{
			bool outcome;
			short offset = HEADER_SIZE;
			System.String status;
			short id;
			
			CAENRFIDReader.IOBuffer io_buffer = new CAENRFIDReader.IOBuffer(m_data_provider);
			
			id = io_buffer.AddHeader();
			offset += io_buffer.AddCommand((short)Commands.REMOVEREADPOINT_COMMAND);
			offset += io_buffer.AddStringAVP((short)AVPCommands.AVP_SOURCE_NAME, Source);
			offset += io_buffer.AddStringAVP((short)AVPCommands.AVP_READPOINT_NAME, Antenna);
			io_buffer.SetPacketLength(offset);
			
			outcome = io_buffer.SendPacket();
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.GetPacket();
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.CheckHeader(id);
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.CheckCommand((short)Commands.REMOVEREADPOINT_COMMAND);
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			status = io_buffer.getAVPStatus();
			
			if (status.Equals("Status_OK"))
				//No error occurred
				return ;
			
			//Error occurred
			throw new CAENRFIDException(status);
		}
		
		/// <summary> Get the channel list of a source.</summary>
		/// <param name="Source">
		/// The Source name.
		/// </param>
		/// <param name="Antenna">
		/// The antenna name.
		/// </param>
		/// <returns>The channels number.
		/// </returns>
		/// <throws>  CAENRFIDException that wraps the occurred exception </throws>
		protected internal short  GetReadPointInSource(System.String Source, System.String Antenna)
		{
			bool outcome;
			short offset = HEADER_SIZE;
			short res;
			System.String status;
			short id;
			
			CAENRFIDReader.IOBuffer io_buffer = new CAENRFIDReader.IOBuffer(m_data_provider);
			
			id = io_buffer.AddHeader();
			// The antenna AVP is added before the source AVP here, the reverse of AddReadPoint and
			// RemoveReadPoint.
			offset += io_buffer.AddCommand((short)Commands.CHECKREADPOINTINSOURCE_COMMAND);
			offset += io_buffer.AddStringAVP((short)AVPCommands.AVP_READPOINT_NAME, Antenna);
			offset += io_buffer.AddStringAVP((short)AVPCommands.AVP_SOURCE_NAME, Source);
			io_buffer.SetPacketLength(offset);
			
			outcome = io_buffer.SendPacket();
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.GetPacket();
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.CheckHeader(id);
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.CheckCommand((short)Commands.CHECKREADPOINTINSOURCE_COMMAND);
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			try
			{
				// The count is returned in AVP 87 and is read before the status, as in the other
				// Check queries.
				res = io_buffer.getShortAVP((short)AVPCommands.AVP_BOOLEAN);
				status = io_buffer.getAVPStatus();
			}
			catch (CAENRFIDException ex)
			{
				throw new CAENRFIDException(ex.ToString());
			}
			
			if (status.Equals("Status_OK"))
				//No error occurred
				return res;
			
			//Error occurred
			throw new CAENRFIDException(status);
		}
		
		
		/*-------------------         Source Management         -------------------*/
		
		
		/// <summary> Set a source configuration parameter.</summary>
		/// <param name="Source">
		/// The Source name.
		/// </param>
		/// <param name="ParType">
		/// Parameter ID.
		/// </param>
		/// <param name="ParValue">
		/// Parameter value.
		/// </param>
		/// <returns> void </returns>
		/// <throws>  CAENRFIDException that wraps the occurred exception </throws>
		/// <seealso cref="GetSourceConfiguration(String, int)">
		/// </seealso>
		protected internal void  SetSourceConfiguration(System.String Source, int ParType, int ParValue)
		{
			bool outcome;
			short offset = HEADER_SIZE;
			System.String status;
			short id;
			
			CAENRFIDReader.IOBuffer io_buffer = new CAENRFIDReader.IOBuffer(m_data_provider);
			
			id = io_buffer.AddHeader();
			offset += io_buffer.AddCommand((short)Commands.SETSOURCECONFIG_COMMAND);
			offset += io_buffer.AddStringAVP((short)AVPCommands.AVP_SOURCE_NAME, Source);
			// The parameter id and its value are sent as separate int AVPs, in this order.
			offset += io_buffer.AddIntAVP((short)AVPCommands.AVP_CONFIGPARAMETER, ParType);
			offset += io_buffer.AddIntAVP((short)AVPCommands.AVP_CONFIGVALUE, ParValue);
			io_buffer.SetPacketLength(offset);
			
			outcome = io_buffer.SendPacket();
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.GetPacket();
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.CheckHeader(id);
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.CheckCommand((short)Commands.SETSOURCECONFIG_COMMAND);
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			status = io_buffer.getAVPStatus();
			
			if (status.Equals("Status_OK"))
				//No error occurred
				return ;
			
			//Error occurred
			throw new CAENRFIDException(status);
		}
		
		/// <summary> Get a source configuration parameter.</summary>
		/// <param name="Source">
		/// The Source name.
		/// </param>
		/// <param name="ParType">
		/// Parameter ID.
		/// </param>
		/// <returns> The source parameter.
		/// </returns>
		/// <throws>  CAENRFIDException that wraps the occurred exception </throws>
		/// <seealso cref="SetSourceConfiguration(String, int, int)">
		/// </seealso>
		protected internal int GetSourceConfiguration(System.String Source, int ParType)
		{
			bool outcome;
			short offset = HEADER_SIZE;
			int value;
			System.String status;
			short id;
			
			CAENRFIDReader.IOBuffer io_buffer = new CAENRFIDReader.IOBuffer(m_data_provider);
			
			id = io_buffer.AddHeader();
			offset += io_buffer.AddCommand((short)Commands.GETSOURCECONFIG_COMMAND);
			offset += io_buffer.AddStringAVP((short)AVPCommands.AVP_SOURCE_NAME, Source);
			offset += io_buffer.AddIntAVP((short)AVPCommands.AVP_CONFIGPARAMETER, ParType);
			io_buffer.SetPacketLength(offset);
			
			outcome = io_buffer.SendPacket();
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.GetPacket();
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.CheckHeader(id);
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.CheckCommand((short)Commands.GETSOURCECONFIG_COMMAND);
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			try
			{
				// The value is read from the same AVP code that SetSourceConfiguration uses for
				// the value it sends.
				value = io_buffer.getIntAVP((short)AVPCommands.AVP_CONFIGVALUE);
				status = io_buffer.getAVPStatus();
			}
			catch (CAENRFIDException ex)
			{
				throw new CAENRFIDException(ex.ToString());
			}
			
			if (status.Equals("Status_OK"))
				//No error occurred
				return value;
			
			//Error occurred
			throw new CAENRFIDException(status);
		}
		
		
		/*-------------------        Notify Management        -------------------*/
		
		/// <summary> Add a Trigger to a notify channel.</summary>
		/// <param name="Channel">
		/// Notify channel name.
		/// </param>
		/// <param name="Trigger">
		/// Trigger name.
		/// </param>
		/// <returns> void </returns>
		/// <throws>  CAENRFIDException that wraps the occurred exception </throws>
		/// <seealso cref="RemoveNotifyTrigger(String, String)">
		/// </seealso>
		protected internal void  AddNotifyTrigger(System.String Channel, System.String Trigger)
		{
			bool outcome;
			short offset = HEADER_SIZE;
			System.String status;
			short id;
			
			CAENRFIDReader.IOBuffer io_buffer = new CAENRFIDReader.IOBuffer(m_data_provider);
			
			id = io_buffer.AddHeader();
			// Add and remove of a notify trigger use different command codes but the same two
			// string AVPs.
			offset += io_buffer.AddCommand((short)Commands.ADDNOTIFYTRIGGER_COMMAND);
			offset += io_buffer.AddStringAVP((short)AVPCommands.AVP_CHANNEL_NAME, Channel);
			offset += io_buffer.AddStringAVP((short)AVPCommands.AVP_TRIGGER_NAME, Trigger);
			io_buffer.SetPacketLength(offset);
			
			outcome = io_buffer.SendPacket();
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.GetPacket();
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.CheckHeader(id);
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.CheckCommand((short)Commands.ADDNOTIFYTRIGGER_COMMAND);
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			status = io_buffer.getAVPStatus();
			
			if (status.Equals("Status_OK"))
				//No error occurred
				return ;
			
			//Error occurred
			throw new CAENRFIDException(status);
		}
		
		/// <summary> Remove a Trigger from a notify channel.</summary>
		/// <param name="Channel">
		/// Notify channel name.
		/// </param>
		/// <param name="Trigger">
		/// Trigger name.
		/// </param>
		/// <returns> void
		/// </returns>
		/// <throws>  CAENRFIDException that wraps the occurred exception </throws>
		/// <seealso cref="AddNotifyTrigger(String, String)">
		/// </seealso>
		protected internal void  RemoveNotifyTrigger(System.String Channel, System.String Trigger)
		{
			bool outcome;
			short offset = HEADER_SIZE;
			System.String status;
			short id;
			
			CAENRFIDReader.IOBuffer io_buffer = new CAENRFIDReader.IOBuffer(m_data_provider);
			
			id = io_buffer.AddHeader();
			offset += io_buffer.AddCommand((short)Commands.REMOVENOTIFYTRIGGER_COMMAND);
			offset += io_buffer.AddStringAVP((short)AVPCommands.AVP_CHANNEL_NAME, Channel);
			offset += io_buffer.AddStringAVP((short)AVPCommands.AVP_TRIGGER_NAME, Trigger);
			io_buffer.SetPacketLength(offset);
			
			outcome = io_buffer.SendPacket();
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.GetPacket();
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.CheckHeader(id);
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.CheckCommand((short)Commands.REMOVENOTIFYTRIGGER_COMMAND);
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			status = io_buffer.getAVPStatus();
			
			if (status.Equals("Status_OK"))
				//No error occurred
				return ;
			
			//Error occurred
			throw new CAENRFIDException(status);
		}
		
		
		/*-------------------        Channel Management        -------------------*/
		
		
		/// <summary> Add a Source to a Channel.</summary>
		/// <param name="Source">
		/// The Source name.
		/// </param>
		/// <param name="Channel">
		/// Notify channel name.
		/// </param>
		/// <returns> void
		/// </returns>
		/// <throws>  CAENRFIDException that wraps the occurred exception </throws>
		/// <seealso cref="RemoveSourceFromChannel(String, String)">
		/// </seealso>
		protected internal void  AddSourceToChannel(System.String Channel, System.String Source)
		{
			bool outcome;
			short offset = HEADER_SIZE;
			System.String status;
			short id;
			
			CAENRFIDReader.IOBuffer io_buffer = new CAENRFIDReader.IOBuffer(m_data_provider);
			
			id = io_buffer.AddHeader();
			offset += io_buffer.AddCommand((short)Commands.ADDSOURCETOCHANNEL_COMMAND);
			// The source AVP is written before the channel AVP, although Channel is the first
			// parameter.
			offset += io_buffer.AddStringAVP((short)AVPCommands.AVP_SOURCE_NAME, Source);
			offset += io_buffer.AddStringAVP((short)AVPCommands.AVP_CHANNEL_NAME, Channel);
			io_buffer.SetPacketLength(offset);
			
			outcome = io_buffer.SendPacket();
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.GetPacket();
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.CheckHeader(id);
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.CheckCommand((short)Commands.ADDSOURCETOCHANNEL_COMMAND);
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			status = io_buffer.getAVPStatus();
			
			if (status.Equals("Status_OK"))
				//No error occurred
				return ;
			
			//Error occurred
			throw new CAENRFIDException(status);
		}
		
		/// <summary> Remove a Source from a Channel.</summary>
		/// <param name="Channel">
		/// Notify channel name.
		/// </param>
		/// <param name="Source">
		/// The Source name.
		/// </param>
		/// <returns> void
		/// </returns>
		/// <throws>  CAENRFIDException that wraps the occurred exception </throws>
		/// <seealso cref="AddSourceToChannel(String, String)">
		/// </seealso>
		protected internal void  RemoveSourceFromChannel(System.String Channel, System.String Source)
		{
			bool outcome;
			short offset = HEADER_SIZE;
			System.String status;
			short id;
			
			CAENRFIDReader.IOBuffer io_buffer = new CAENRFIDReader.IOBuffer(m_data_provider);
			
			id = io_buffer.AddHeader();
			offset += io_buffer.AddCommand((short)Commands.REMOVESOURCEFROMCHANNEL_COMMAND);
			// The AVP order is the same as in AddSourceToChannel.
			offset += io_buffer.AddStringAVP((short)AVPCommands.AVP_SOURCE_NAME, Source);
			offset += io_buffer.AddStringAVP((short)AVPCommands.AVP_CHANNEL_NAME, Channel);
			io_buffer.SetPacketLength(offset);
			
			outcome = io_buffer.SendPacket();
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.GetPacket();
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.CheckHeader(id);
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.CheckCommand((short)Commands.REMOVESOURCEFROMCHANNEL_COMMAND);
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			status = io_buffer.getAVPStatus();
			
			if (status.Equals("Status_OK"))
				//No error occurred
				return ;
			
			//Error occurred
			throw new CAENRFIDException(status);
		}
		
		
		
		/*-------------------     Tag operations management     -------------------*/
		
		
		/// <summary> Add a Trigger to a reading source.</summary>
		/// <param name="Source">
		/// The Source name
		/// </param>
		/// <param name="Trigger">
		/// Trigger name
		/// </param>
		/// <returns> void
		/// </returns>
		/// <throws>  CAENRFIDException that wraps the occurred exception </throws>
		/// <seealso cref="RemoveReadTrigger(String, String)">
		/// </seealso>
		protected internal void  AddReadTrigger(System.String Source, System.String Trigger)
		{
			bool outcome;
			short offset = HEADER_SIZE;
			System.String status;
			short id;
			
			CAENRFIDReader.IOBuffer io_buffer = new CAENRFIDReader.IOBuffer(m_data_provider);
			
			id = io_buffer.AddHeader();
			// The source AVP is written before the trigger AVP.
			offset += io_buffer.AddCommand((short)Commands.ADDREADTRIGGER_COMMAND);
			offset += io_buffer.AddStringAVP((short)AVPCommands.AVP_SOURCE_NAME, Source);
			offset += io_buffer.AddStringAVP((short)AVPCommands.AVP_TRIGGER_NAME, Trigger);
			io_buffer.SetPacketLength(offset);
			
			outcome = io_buffer.SendPacket();
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.GetPacket();
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.CheckHeader(id);
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.CheckCommand((short)Commands.ADDREADTRIGGER_COMMAND);
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			status = io_buffer.getAVPStatus();
			
			if (status.Equals("Status_OK"))
				//No error occurred
				return ;
			
			//Error occurred
			throw new CAENRFIDException(status);
		}
		
		/// <summary> Remove a Trigger from a reading source.</summary>
		/// <param name="Source">
		/// The Source name
		/// </param>
		/// <param name="Trigger">
		/// Trigger name
		/// </param>
		/// <returns> void
		/// </returns>
		/// <throws>  CAENRFIDException that wraps the occurred exception </throws>
		/// <seealso cref="AddReadTrigger(String, String)">
		/// </seealso>
		protected internal void  RemoveReadTrigger(System.String Source, System.String Trigger)
		{
			bool outcome;
			short offset = HEADER_SIZE;
			System.String status;
			short id;
			
			CAENRFIDReader.IOBuffer io_buffer = new CAENRFIDReader.IOBuffer(m_data_provider);
			id = io_buffer.AddHeader();
			
			// The header is added before any AVP, so its id must be read before this line.
			offset += io_buffer.AddCommand((short)Commands.REMOVEREADTRIGGER_COMMAND);
			offset += io_buffer.AddStringAVP((short)AVPCommands.AVP_SOURCE_NAME, Source);
			offset += io_buffer.AddStringAVP((short)AVPCommands.AVP_TRIGGER_NAME, Trigger);
			io_buffer.SetPacketLength(offset);
			
			outcome = io_buffer.SendPacket();
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.GetPacket();
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.CheckHeader(id);
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.CheckCommand((short)Commands.REMOVEREADTRIGGER_COMMAND);
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			status = io_buffer.getAVPStatus();
			
			if (status.Equals("Status_OK"))
				//No error occurred
				return ;
			
			//Error occurred
			throw new CAENRFIDException(status);
		}
		
		
		/*-------------------       Query  Management        -------------------*/
		
		
		/// <summary> Query a source for the existence of a Channel.</summary>
		/// <param name="Channel">
		/// The Channel name.
		/// </param>
		/// <param name="Source">
		/// The Source name
		/// </param>
		/// <returns>	The number of occurrences of Channel
		/// </returns>
		/// <throws>  CAENRFIDException that wraps the occurred exception </throws>
		protected internal short CheckSourceInChannel(System.String Channel, System.String Source)
		{
			bool outcome;
			short offset = HEADER_SIZE;
			short res;
			System.String status;
			short id;
			
			CAENRFIDReader.IOBuffer io_buffer = new CAENRFIDReader.IOBuffer(m_data_provider);
			
			id = io_buffer.AddHeader();
			offset += io_buffer.AddCommand((short)Commands.CHECKSOURCEINCHANNEL_COMMAND);
			// The source is written before the channel, the reverse of the parameter order.
			offset += io_buffer.AddStringAVP((short)AVPCommands.AVP_SOURCE_NAME, Source);
			offset += io_buffer.AddStringAVP((short)AVPCommands.AVP_CHANNEL_NAME, Channel);
			io_buffer.SetPacketLength(offset);
			
			outcome = io_buffer.SendPacket();
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.GetPacket();
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.CheckHeader(id);
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.CheckCommand((short)Commands.CHECKSOURCEINCHANNEL_COMMAND);
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			try
			{
				// A count of zero means the channel was not found for this source; errors are
				// reported only through the status text.
				res = io_buffer.getShortAVP((short)AVPCommands.AVP_BOOLEAN);
				status = io_buffer.getAVPStatus();
			}
			catch (CAENRFIDException ex)
			{
				throw new CAENRFIDException(ex.ToString());
			}
			
			if (status.Equals("Status_OK"))
				//No error occurred
				return res;
			
			//Error occurred
			throw new CAENRFIDException(status);
		}
		
		/// <summary> Query a channel for the existence of a trigger.</summary>
		/// <param name="Channel">
		/// The Channel name
		/// </param>
		/// <param name="Trigger">
		/// The Trigger name
		/// </param>
		/// <returns>	The number of occurrences of Trigger
		/// </returns>
		/// <throws>  CAENRFIDException that wraps the occurred exception </throws>
		protected internal short CheckTriggerInChannel(System.String Channel, System.String Trigger)
		{
			bool outcome;
			short offset = HEADER_SIZE;
			short res;
			System.String status;
			short id;
			
			CAENRFIDReader.IOBuffer io_buffer = new CAENRFIDReader.IOBuffer(m_data_provider);
			
			id = io_buffer.AddHeader();
			offset += io_buffer.AddCommand((short)Commands.CHECKTRIGGERINCHANNEL_COMMAND);
			// The trigger AVP comes before the channel AVP in this query.
			offset += io_buffer.AddStringAVP((short)AVPCommands.AVP_TRIGGER_NAME, Trigger);
			offset += io_buffer.AddStringAVP((short)AVPCommands.AVP_CHANNEL_NAME, Channel);
			io_buffer.SetPacketLength(offset);
			
			outcome = io_buffer.SendPacket();
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.GetPacket();
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.CheckHeader(id);
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.CheckCommand((short)Commands.CHECKTRIGGERINCHANNEL_COMMAND);
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			try
			{
				res = io_buffer.getShortAVP((short)AVPCommands.AVP_BOOLEAN);
				status = io_buffer.getAVPStatus();
			}
			catch (CAENRFIDException ex)
			{
				throw new CAENRFIDException(ex.ToString());
			}
			
			if (status.Equals("Status_OK"))
				//No error occurred
				return res;
			
			//Error occurred
			throw new CAENRFIDException(status);
		}
		
		/// <summary> Query a source for the existence of a trigger.</summary>
		/// <param name="Source">
		/// The Source name
		/// </param>
		/// <param name="Trigger">
		/// The Trigger name
		/// </param>
		/// <returns>	The number of occurrences of Trigger
		/// </returns>
		/// <throws>  CAENRFIDException that wraps the occurred exception </throws>
		protected internal short CheckSourceInTrigger(System.String Trigger, System.String Source)
		{
			bool outcome;
			short offset = HEADER_SIZE;
			short res;
			System.String status;
			short id;
			
			CAENRFIDReader.IOBuffer io_buffer = new CAENRFIDReader.IOBuffer(m_data_provider);
			
			id = io_buffer.AddHeader();
			offset += io_buffer.AddCommand((short)Commands.CHECKSOURCEINTRIGGER_COMMAND);
			// The source AVP comes before the trigger AVP, the reverse of the parameter order.
			offset += io_buffer.AddStringAVP((short)AVPCommands.AVP_SOURCE_NAME, Source);
			offset += io_buffer.AddStringAVP((short)AVPCommands.AVP_TRIGGER_NAME, Trigger);
			io_buffer.SetPacketLength(offset);
			
			outcome = io_buffer.SendPacket();
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.GetPacket();
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.CheckHeader(id);
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.CheckCommand((short)Commands.CHECKSOURCEINTRIGGER_COMMAND);
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			try
			{
				res = io_buffer.getShortAVP((short)AVPCommands.AVP_BOOLEAN);
				status = io_buffer.getAVPStatus();
			}
			catch (CAENRFIDException ex)
			{
				throw new CAENRFIDException(ex.ToString());
			}
			
			if (status.Equals("Status_OK"))
				//No error occurred
				return res;
			
			//Error occurred
			throw new CAENRFIDException(status);
		}
		
		/// <summary> Query a trigger for the existence of a channel.</summary>
		/// <param name="Channel">
		/// The Channel name
		/// </param>
		/// <param name="Trigger">
		/// The Trigger name
		/// </param>
		/// <returns>	The number of occurrences of Channel
		/// </returns>
		/// <throws>  CAENRFIDException that wraps the occurred exception </throws>
		protected internal short CheckChannelInTrigger(System.String Trigger, System.String Channel)
		{
			bool outcome;
			short offset = HEADER_SIZE;
			short res;
			System.String status;
			short id;
			
			CAENRFIDReader.IOBuffer io_buffer = new CAENRFIDReader.IOBuffer(m_data_provider);
			
			id = io_buffer.AddHeader();
			offset += io_buffer.AddCommand((short)Commands.CHECKCHANNELINTRIGGER_COMMAND);
			// The channel AVP comes before the trigger AVP, the reverse of the parameter order.
			offset += io_buffer.AddStringAVP((short)AVPCommands.AVP_CHANNEL_NAME, Channel);
			offset += io_buffer.AddStringAVP((short)AVPCommands.AVP_TRIGGER_NAME, Trigger);
			io_buffer.SetPacketLength(offset);
			
			outcome = io_buffer.SendPacket();
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.GetPacket();
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.CheckHeader(id);
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			outcome = io_buffer.CheckCommand((short)Commands.CHECKCHANNELINTRIGGER_COMMAND);
			if (!outcome)
				throw new CAENRFIDException("@ Communication Error");
			
			try
			{
				res = io_buffer.getShortAVP((short)AVPCommands.AVP_BOOLEAN);
				status = io_buffer.getAVPStatus();
			}
			catch (CAENRFIDException ex)
			{
				throw new CAENRFIDException(ex.ToString());
			}
			
			if (status.Equals("Status_OK"))
				//No error occurred
				return res;
			
			//Error occurred
			throw new CAENRFIDException(status);
		}
	}
}
