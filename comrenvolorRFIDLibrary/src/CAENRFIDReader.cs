using System;
using System.Threading;

namespace com.renvolor.RFIDLibrary
{
	/// <summary>
	/// CAENRFIDReader is the core class of the framework.<br></br>
	/// It provides all the methods necessary to communicate with a RFID Reader.<br></br>
	/// To deal with events it is <see cref="CAENRFIDEvent"/><br></br>
	/// @see CAENRFIDEvent
	/// </summary>
	public partial class CAENRFIDReader: IDisposable
	{
		private const int COMMAND_SIZE=8;
		private const int HEADER_SIZE=10;
		private const int AVP_HEADERSIZE=6;

		private const long TIMEOUT=10000;//msecs
		private const int SOURCES_X_READER=4;
		private const int MAX_CHAR_DESCRIPTION=256;
		private const int MAX_READPOINT_NAME=5;
		private const int MAX_FIRMWARE_STRING=200;
		private const int HEADER_PID_BYTE_OFFSET=2;
		private const short AVPPIDOFFSET=28672;
		private const int XPC_LENGTH = 4;
		private const int PC_LENGTH = 2;
		private CAENRFIDLogicalSource[] Sources;
		private Mutex InventoryMutex = new Mutex();//necessario per gestire concorrenza
		private DataProvider m_data_provider;
		private bool InventoryInProgress;
		
		private Thread ThreadInventoryListener;


		private InventoryListener InventoryListenerFunction;

		/// <value>The version of the GalriDor</value>
		public const string Version = "4.7.0";
		/// <value>Maximum length of the ID</value>
		internal const int MAX_ID_LENGTH = 2048;

		/// <summary>
		/// Event raised when the <see cref="CAENRFIDReader"/> detects an external event (like Presence/Absence of a Tag).<br></br>
		/// It must be subscribed in the follow manner:<br></br>
		/// <code>
		/// public class MyClass
		/// {
		///		// your code
		///		public void MyEventHandler(object Sender, CAENRFIDEventArgs e)
		///		{
		///		}
		/// }
		/// public class main
		/// {
		///		// here is not so importan...
		///		MyClass mc = new MyClass();
		///		CAENRFIDReader Reader = new CAENRFIDReader();
		///		
		///		// the subscription is here...
		///		Reader.CAENRFIDEvent += new CAENRFIDEventHandler(mc.MyEventHandler);
		/// }
		/// </code>
		///<seealso cref="CAENRFIDEventHandler"/>
		/// </summary>
		public event CAENRFIDEventHandler CAENRFIDEvent;

		private EventDelegate fireEventDelegate;
		private void fireCAENRFIDEvent(CAENRFIDEventArgs e)
		{
			// The event fires only when someone has subscribed and the arguments are not null.
			if(CAENRFIDEvent != null && e != null)
			{
				fireEventDelegate(e);
			}
		}
		private void sendCAENRFIDEvent(CAENRFIDEventArgs e)
		{
			// The handlers are read once, so a last one leaving on another thread after
			// fireCAENRFIDEvent's check leaves nothing to call.
			CAENRFIDEventHandler handlers = CAENRFIDEvent;
			if (handlers != null)
				handlers(this, e);
		}
		
		/// <summary>
		/// This is the time-out for every reader communication.
		/// </summary>
		/// <value>time to wait for a command response (milliseconds)</value>
		public static long CommunicationTimeout
		{
			set
			{
				// This setter and getter work on a static field, so changing the timeout affects
				// every reader instance in the process, not just one.
				Timeout = value;
			}
			get
			{
				return Timeout;
			}
		}

		/// <summary>
		/// CAENRFIDReader constructor<br></br>
		/// </summary>
		public CAENRFIDReader()
		{
			// Exactly SOURCES_X_READER (4) logical sources are created, once per reader, and their
			// names must match the strings GetSource compares against.
			Sources = new CAENRFIDLogicalSource[SOURCES_X_READER];
			Sources[0] = new CAENRFIDLogicalSource(this, "Source_0");
			Sources[1] = new CAENRFIDLogicalSource(this, "Source_1");
			Sources[2] = new CAENRFIDLogicalSource(this, "Source_2");
			Sources[3] = new CAENRFIDLogicalSource(this, "Source_3");
			// Events are raised through this delegate rather than directly, so the delegate must
			// be bound before any event can fire.
			fireEventDelegate = sendCAENRFIDEvent;
		}
		
		/// <summary>
		/// Share Sources Names with SpecificReader.
		/// </summary>
		public static string[] GetSourceNames()
		{
			return SourceNames;
		}

		/// <summary>
		/// Gets the allocated <see cref="CAENRFIDTrigger"/> on the <see cref="CAENRFIDReader"/><br></br>
		/// </summary>
		/// <returns>Array of <see cref="CAENRFIDTrigger"/> currently allocated</returns>
		/// <exception cref="CAENRFIDException">If communication error appears</exception>
		[Obsolete("This method is obsolete. No longer support", false)]
		public CAENRFIDTrigger[] GetAllocatedTriggers()
		{
			bool ret;
			// The packet length starts at HEADER_SIZE, and each Add call returns the bytes it
			// appended, so the sum must be complete before SetPacketLength. For example, a header
			// plus a command alone is 10 plus whatever AddCommand returns.
			short packetSize=HEADER_SIZE;
			CAENRFIDTrigger[] Triggers;
			String Status;
			String Content;
			short nTriggers;
			short HeaderPID;
			IOBuffer buffer = new IOBuffer(this.m_data_provider);
					
			// Every request follows the same steps: add the header, add the command, set the total
			// length, send, receive, then check the header PID and the command code. The PID
			// returned here is what ties the reply to this request.
			HeaderPID=buffer.AddHeader();
			packetSize+=buffer.AddCommand((short)Commands.GETTRIGGERS_COMMAND);
			buffer.SetPacketLength(packetSize);
			ret = buffer.SendPacket();
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			ret = buffer.GetPacket();
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			ret=buffer.CheckHeader(HeaderPID);
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			// The reply must echo the same command code that was sent. Any mismatch is reported as
			// a generic communication error.
			ret=buffer.CheckCommand((short)Commands.GETTRIGGERS_COMMAND);
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			try
			{
				// The count AVP is read first, and then that many string AVPs follow in sequence.
				// A count of zero or less falls through to the empty-array branch.
				nTriggers = buffer.getShortAVP((short)AVPCommands.AVP_NUMBEROFTRIGGERS);

				if (nTriggers > 0)
				{
					Triggers = new CAENRFIDTrigger[nTriggers];

					for (int k = 0; k < nTriggers; k++)
					{
						Content = buffer.getstringAVP((short)AVPCommands.AVP_TRIGGER_NAME, MAX_CHAR_DESCRIPTION);

						// Triggers rebuilt from the reader's list always get a timer of 1000,
						// because the reply carries only names.
						Triggers[k] = new CAENRFIDTrigger(this, Content, 1000);
					}
					// The status AVP is read after all the content AVPs, because AVPs are consumed
					// in order from the reply.
					Status = buffer.getAVPStatus();
					
					if (Status.Equals("Status_OK"))
					{
						return Triggers; 
					}
					else
						throw new CAENRFIDException(Status);
				}
				else
				{
					Status = buffer.getAVPStatus();
					
					if (Status.Equals("Status_OK"))
					{
						Triggers = new CAENRFIDTrigger[0];
						return Triggers; 
					}
					else
						throw new CAENRFIDException(Status);
				}
			}
			catch(CAENRFIDException e)
			{
				// The inner exception is rewrapped using its ToString text, so the original stack
				// trace ends up inside the message.
				throw new CAENRFIDException(e.ToString());
			}
		}
		
		
		/// <summary>
		/// Gets the allocated <see cref="CAENRFIDChannel"/> on the <see cref="CAENRFIDReader"/><br></br>
		/// </summary>
		/// <returns>Array of <see cref="CAENRFIDChannel"/> currently allocated</returns>
		/// <exception cref="CAENRFIDException">If communication error appears</exception>
		[Obsolete("This method is obsolete. No longer support", false)]
		public CAENRFIDChannel[] GetAllocatedChannels()
		{
			bool ret;
			short packetSize=HEADER_SIZE;
			CAENRFIDChannel[] Channels;
			String Status;
			String Content;
			short nChannels;
			short HeaderPID;
			IOBuffer buffer = new IOBuffer(m_data_provider);
					
			HeaderPID=buffer.AddHeader();
			packetSize+=buffer.AddCommand((short)Commands.GETCHANNELS_COMMAND);
			buffer.SetPacketLength(packetSize);
			ret = buffer.SendPacket();
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			ret = buffer.GetPacket();
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			ret=buffer.CheckHeader(HeaderPID);
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			ret=buffer.CheckCommand((short)Commands.GETCHANNELS_COMMAND);
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			try
			{
				// This works the same way as the trigger list: a count AVP, then one name AVP per
				// channel, then the status.
				nChannels = buffer.getShortAVP((short)AVPCommands.AVP_NUMBEROFCHANNELS);
				
				if (nChannels > 0)
				{
					Channels = new CAENRFIDChannel[nChannels];

					for (int k = 0; k < nChannels; k++)
					{
						Content = buffer.getstringAVP((short)AVPCommands.AVP_CHANNEL_NAME, MAX_CHAR_DESCRIPTION);

						// Channels from this list get placeholder connection details, since the
						// reply carries only their names.
						Channels[k] = new CAENRFIDChannel(this, Content, "Not Implemented", 1);
					}
					Status = buffer.getAVPStatus();					
					if (Status.Equals("Status_OK"))
					{
						return Channels; 
					}
					else
						throw new CAENRFIDException(Status);
				}
				else
				{
					Status = buffer.getAVPStatus();
					
					if (Status.Equals("Status_OK"))
					{
						Channels = new CAENRFIDChannel[0];
						return Channels; 
					}
					else
						throw new CAENRFIDException(Status);
				}
			}
			catch(CAENRFIDException e)
			{
				throw new CAENRFIDException(e.ToString());
			}
		}

		
		/// <summary>
		/// Gets the available ReadPoints on the <see cref="CAENRFIDReader"/>.<br></br>
		/// This method returns an array of the actual ReadPoints enabled on the
		/// <see cref="CAENRFIDReader"/>
		/// </summary>
		/// <returns>Array of the current ReadPoints available</returns>
		public String[] GetReadPoints()
		{
			return Antenne;
		}

		/// <summary>
		/// Gets the firmware release.
		/// </summary>
		/// <returns>
		/// The firmware release
		/// </returns>
		/// <exception cref="CAENRFIDException">If communication error appears</exception>
		public String GetFirmwareRelease()
		{
			bool ret;
			short packetSize=HEADER_SIZE;
			String Status;
			String Version;
			short HeaderPID;
			IOBuffer buffer = new IOBuffer(m_data_provider);

			HeaderPID=buffer.AddHeader();
			packetSize+=buffer.AddCommand((short)Commands.GETFWRELEASE_COMMAND);
			buffer.SetPacketLength(packetSize);
			ret = buffer.SendPacket();
			
			if(ret==false)
			{
				throw new CAENRFIDException("@ Communication Error");
			}

			ret = buffer.GetPacket();
			
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			ret=buffer.CheckHeader(HeaderPID);
			
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}
			
			ret=buffer.CheckCommand((short)Commands.GETFWRELEASE_COMMAND);
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			try
			{
				Version = buffer.getstringAVP((short)AVPCommands.AVP_GETFWRELEASE, MAX_FIRMWARE_STRING);
				Status=buffer.getAVPStatus();		
			}
			catch(CAENRFIDException e)
			{
				throw new CAENRFIDException(e.ToString());
			}
			
			if(Status.Equals("Status_OK"))
			{
				return Version;
			}
			else
				throw new CAENRFIDException(Status);				
		}


		/// <summary>
		/// Gets the reader info (model and serial number).
		/// </summary>
		/// <returns>
		/// The reader info obtained from the CAENRFIDReader
		/// </returns>
		public  CAENRFIDReaderInfo GetReaderInfo()
		{
			bool ret;
			short packetSize=HEADER_SIZE;
			string[] Version;
			String Temp;
			String Status;
			short HeaderPID;
			CAENRFIDReaderInfo Infos;

			IOBuffer buffer = new IOBuffer(m_data_provider);

			HeaderPID=buffer.AddHeader();
			packetSize+=buffer.AddCommand((short)Commands.GETREADERINFO_COMMAND);
			buffer.SetPacketLength(packetSize);
			ret = buffer.SendPacket();
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			ret = buffer.GetPacket();
			
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			ret=buffer.CheckHeader(HeaderPID);
			
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			ret=buffer.CheckCommand((short)Commands.GETREADERINFO_COMMAND);
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			try
			{
				Temp = buffer.getstringAVP((short)AVPCommands.AVP_READERINFO, MAX_CHAR_DESCRIPTION);
				// The reply text is expected to be "model serial" separated by a space. With no
				// space, the serial number is empty.
				Version = Temp.Split(new char[] { ' ' });

				Status=buffer.getAVPStatus();
				// The info object is built before the status is checked; an error status still
				// ends in its own exception below.
				Infos= new CAENRFIDReaderInfo(Version[0], Version.Length > 1 ? Version[1] : "");
			}
			catch(CAENRFIDException e)
			{
				throw new CAENRFIDException(e.ToString());
			}
			
			if(Status.Equals("Status_OK"))
			{
				return Infos;
			}
			else
			{
				throw new CAENRFIDException(Status);
			}
		}

		/// <summary>
		/// Gets the array of <see cref="CAENRFIDLogicalSource"/> of the <see cref="CAENRFIDReader"/>.<br></br>
		/// </summary>
		/// <returns>Reference to the <see cref="CAENRFIDLogicalSource"/> array</returns>
		public CAENRFIDLogicalSource[] GetSources()
		{
			return Sources;
		}

		/// <summary>
		/// Gets the specific <see cref="CAENRFIDLogicalSource"/> of the <see cref="CAENRFIDReader"/>.<br></br>
		/// </summary>
		/// <returns>Reference to the <see cref="CAENRFIDLogicalSource"/></returns>
		/// <exception cref="CAENRFIDException">If Invalid Source Name</exception>
		public CAENRFIDLogicalSource GetSource(String Source)
		{
			// Names are compared exactly and are case-sensitive. A null Source throws
			// NullReferenceException, not CAENRFIDException.
			if(Source.Equals("Source_0")) return Sources[0];
			else if(Source.Equals("Source_1")) return Sources[1];
			else if(Source.Equals("Source_2")) return Sources[2];
			else if(Source.Equals("Source_3")) return Sources[3];
			else	throw new CAENRFIDException("@ Invalid Source Name");
		}
		
		/// <summary>
		/// Connects the <see cref="CAENRFIDReader"/> to the relative Reader.<br></br>
		/// After that all prior operations can be executed
		/// </summary>
		/// <exception cref="CAENRFIDException">If Already Connected</exception>
		public void Connect(CAENRFIDPort ConType, String Address)
		{
			// Only one live connection per reader object is allowed. A second Connect throws
			// instead of replacing the provider, so the open link is never orphaned.
			if (m_data_provider != null)
			{
				throw new CAENRFIDException("@ Already Connected");
			}
			// The provider is kept only once its Connect has succeeded, so a failed attempt
			// leaves the reader free for the next Connect.
			DataProvider provider = new DataProvider();
			provider.Connect(ConType, Address);
			m_data_provider = provider;
		}
		
		/// <summary>
		/// Connects the <see cref="CAENRFIDReader"/> to the relative Reader.<br></br>
		/// After that all prior operations can be executed
		/// </summary>
		[Obsolete("This method is obsolete. No longer support", false)]
		public void ConnectRS232(String ComId, int BaudRate)
		{
			// As in Connect, an open provider is never overwritten, and a failed attempt keeps none.
			if (m_data_provider != null)
			{
				throw new CAENRFIDException("@ Already Connected");
			}
			DataProvider provider = new DataProvider();
			string baudRate =  BaudRate.ToString();
			// The serial address is passed as "port:baud". For example, ComId "COM3" with BaudRate
			// 115200 gives "COM3:115200".
			string sConnectionString = ComId+ ":" + baudRate; 
			provider.Connect(CAENRFIDPort.CAENRFID_RS232, sConnectionString);
			m_data_provider = provider;
		}

		/// <summary>
		/// Disconnects the <see cref="CAENRFIDReader"/> to the relative Reader.
		/// </summary>
		public void Disconnect()
		{
			// Disconnect is a no-op when no provider is set, so calling it twice is harmless. The
			// order matters: the inventory is aborted and the listener thread stopped while the
			// provider is still alive, and only then is the link closed and the field cleared.
			if (m_data_provider != null)
			{
				this.InventoryAbort();
				if (ThreadInventoryListener != null)
				{
					ThreadInventoryListener.Abort();
				}
				m_data_provider.Disconnect();
				// Clearing the provider is what lets Connect run again, because Connect refuses to
				// run while this field is non-null.
				m_data_provider = null;
			}
		}

		/// <summary>
		/// Gets the output power on the <see cref="CAENRFIDReader"/>.<br></br>
		/// invoke this method to get the power level in dBm.
		/// </summary>
		///
		/// <returns>Reads the current power level</returns>
		///
		/// <exception cref="CAENRFIDException">If Communication error appear</exception>
		public int GetPower()
		{
			bool ret;
			short packetSize=HEADER_SIZE;
			int Power;
			String Status;
			short HeaderPID;
			IOBuffer buffer = new IOBuffer(m_data_provider);

			HeaderPID=buffer.AddHeader();
			packetSize+=buffer.AddCommand((short)Commands.GETPOWER_COMMAND);
			buffer.SetPacketLength(packetSize);
			ret = buffer.SendPacket();
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			ret = buffer.GetPacket();
			
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			ret=buffer.CheckHeader(HeaderPID);
			
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			ret=buffer.CheckCommand((short)Commands.GETPOWER_COMMAND);
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			try
			{
				Power = buffer.getIntAVP((short)AVPCommands.AVP_GETPOWER);
				Status=buffer.getAVPStatus();		
			}
			catch(CAENRFIDException e)
			{
				throw new CAENRFIDException(e.ToString());
			}
			
			if(Status.Equals("Status_OK"))
			{
				return Power;
			}
			else
				throw new CAENRFIDException(Status);

		}
		
		/// <summary>
		/// Gets the battery Level.<br></br>
		/// Available only for the Hand Held Readers (e.g. ST600xxxxx)
		/// </summary>
		///
		/// <returns>Battery Level between 0 and 100 (%)</returns>
		///
		/// <exception cref="CAENRFIDException">If an error appear in the communication</exception>
		public int GetBatteryLevel()
		{
			bool ret;
			short packetSize=HEADER_SIZE;
			int BatteryLevel;
			String Status;
			short HeaderPID;
			IOBuffer buffer = new IOBuffer(m_data_provider);
					
			HeaderPID=buffer.AddHeader();
			packetSize+=buffer.AddCommand((short)Commands.GET_BATTERY_LEVEL_COMMAND);
			buffer.SetPacketLength(packetSize);
			ret = buffer.SendPacket();
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			ret = buffer.GetPacket();
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			ret=buffer.CheckHeader(HeaderPID);
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			ret=buffer.CheckCommand((short)Commands.GET_BATTERY_LEVEL_COMMAND);
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			try
			{
				BatteryLevel = buffer.getIntAVP((short)AVPCommands.AVP_BATTERY_LEVEL);

				Status=buffer.getAVPStatus();		
			}
			catch(CAENRFIDException e)
			{
				throw new CAENRFIDException(e.ToString());
			}
			
			if(Status.Equals("Status_OK"))
			{
				return BatteryLevel;
			}
			else
				throw new CAENRFIDException(Status);				
		}

		/// <summary>
		/// Get the IO Status of the <see cref="CAENRFIDReader"/><br></br>
		/// </summary>
		///
		/// <returns>State of the IO</returns>
		///
		/// <exception cref="CAENRFIDException">If an error appear in the communication</exception>
		public int GetIO()
		{
			bool ret;
			short packetSize=HEADER_SIZE;
			int IOValue;
			String Status;
			short HeaderPID;
			IOBuffer buffer = new IOBuffer(m_data_provider);
					

			HeaderPID=buffer.AddHeader();
			packetSize+=buffer.AddCommand((short)Commands.GETIO_COMMAND);
			buffer.SetPacketLength(packetSize);
			ret = buffer.SendPacket();
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			ret = buffer.GetPacket();
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			ret=buffer.CheckHeader(HeaderPID);
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			ret=buffer.CheckCommand((short)Commands.GETIO_COMMAND);
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			try
			{
				IOValue = buffer.getIntAVP((short)AVPCommands.AVP_IOREGISTER);
				Status=buffer.getAVPStatus();		
			}
			catch(CAENRFIDException e)
			{
				throw new CAENRFIDException(e.ToString());
			}
			
			if(Status.Equals("Status_OK"))
			{
				return IOValue;
			}
			else
				throw new CAENRFIDException(Status);		
		}
		
		/// <summary>
		/// Set the IO of the <see cref="CAENRFIDReader"/><br></br>
		/// </summary>
		
		/// <exception cref="CAENRFIDException">If an error appear in the communication</exception>
		public void SetIO(int IOValue)
		{
			bool ret;
			short packetSize=HEADER_SIZE;
			String Status;
			short HeaderPID;
			IOBuffer buffer = new IOBuffer(m_data_provider);

			HeaderPID=buffer.AddHeader();
			packetSize+=buffer.AddCommand((short)Commands.SETIO_COMMAND);
			// The same AVP code, 105, carries the IO value both here and in GetIO's reply.
			packetSize+=buffer.AddIntAVP((short)AVPCommands.AVP_IOREGISTER, IOValue);
			buffer.SetPacketLength(packetSize);
			ret = buffer.SendPacket();
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}
			
			ret = buffer.GetPacket();
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			ret=buffer.CheckHeader(HeaderPID);
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			ret=buffer.CheckCommand((short)Commands.SETIO_COMMAND);
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			Status=buffer.getAVPStatus();		
			
			if(Status.Equals("Status_OK"))
			{
				return;
			}
			else
				throw new CAENRFIDException(Status);		
		}

		/// <summary>
		/// Prints text on the display
		/// </summary>
		///
		/// <exception cref="CAENRFIDException">If Connection error appears</exception>
		///
		/// <param name="Text">Text to print on the display</param>
		/// <param name="TerminalType">Terminal Type, i.e. Embedded Display or Hand Held Display</param>
		///
		public void PrintScreen(String Text, short TerminalType)
		{
			bool ret;
			short packetSize=HEADER_SIZE;
			string Status;
			short HeaderPID;
			IOBuffer buffer = new IOBuffer(m_data_provider);

			HeaderPID=buffer.AddHeader();
			packetSize+=buffer.AddCommand((short)Commands.PRINTSCREEEN_COMMAND);
			packetSize+=buffer.AddShortAVP((short)AVPCommands.AVP_TERMINAL_TYPE, TerminalType);
			// The length AVP counts characters, while the data AVP carries ASCII bytes. These are
			// equal only because ASCII encodes one byte per character; non-ASCII characters become
			// '?'. Text longer than 32767 characters overflows the short cast.
			packetSize+=buffer.AddShortAVP((short)AVPCommands.AVP_LENGTH, (short)Text.Length);
			packetSize+=buffer.AddDataAVP((short)AVPCommands.AVP_TAG_VALUE, System.Text.Encoding.ASCII.GetBytes(Text));
			buffer.SetPacketLength(packetSize);
			ret = buffer.SendPacket();
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			ret = buffer.GetPacket();
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			ret=buffer.CheckHeader(HeaderPID);
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			ret=buffer.CheckCommand((short)Commands.PRINTSCREEEN_COMMAND);
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			Status=buffer.getAVPStatus();		
			
			if(Status.Equals("Status_OK"))
			{
				return;
			}
			else
				throw new CAENRFIDException(Status);						
		}
		
		/// <summary>
		/// Gets the link profile used on the <see cref="CAENRFIDReader"/>
		/// </summary>
		///
		/// <returns>Link profile used by the reader</returns>
		///
		/// <exception cref="CAENRFIDException">If Connection error appears</exception>
		public CAENRFIDBitRate GetBitRate()
		{
			bool ret;
			short packetSize=HEADER_SIZE;
			short BitRate;
			String Status;
			short HeaderPID;
			IOBuffer buffer = new IOBuffer(m_data_provider);

			HeaderPID=buffer.AddHeader();
			packetSize+=buffer.AddCommand((short)Commands.GETMODULATION_COMMAND);
			buffer.SetPacketLength(packetSize);
			ret = buffer.SendPacket();
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			ret = buffer.GetPacket();
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			ret=buffer.CheckHeader(HeaderPID);
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			ret=buffer.CheckCommand((short)Commands.GETMODULATION_COMMAND);
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			try
			{
				BitRate = buffer.getShortAVP((short)AVPCommands.AVP_MODULATION);

				Status=buffer.getAVPStatus();		
			}
			catch(CAENRFIDException e)
			{
				throw new CAENRFIDException(e.ToString());
			}
			
			if(Status.Equals("Status_OK"))
			{
				// The reader's numeric link-profile code is mapped to the enum. Code 9 and any
				// unknown code fall back to DSB_ASK_FM0_TX10RX40, so an unrecognised value is
				// indistinguishable from code 1.
				switch(BitRate)
				{
					case 1:
						return CAENRFIDBitRate.DSB_ASK_FM0_TX10RX40;
					case 2:
						return CAENRFIDBitRate.DSB_ASK_FM0_TX40RX40;
					case 3:
						return CAENRFIDBitRate.DSB_ASK_FM0_TX40RX160;
					case 4:
						return CAENRFIDBitRate.DSB_ASK_FM0_TX160RX400;
					case 5:
						return CAENRFIDBitRate.DSB_ASK_M2_TX40RX160;
					case 6:
						return CAENRFIDBitRate.PR_ASK_M4_TX40RX250;
					case 7:
						return CAENRFIDBitRate.PR_ASK_M4_TX40RX300;
					case 8:
						return CAENRFIDBitRate.PR_ASK_M2_TX40RX250;
					case 10:
						return CAENRFIDBitRate.DSB_ASK_M4_TX40RX256;
					case 11:
						return CAENRFIDBitRate.PR_ASK_M4_TX40RX320;
					case 12:
						return CAENRFIDBitRate.PR_ASK_FM0_TX40RX640;
					case 13:
						return CAENRFIDBitRate.PR_ASK_M4_TX80RX320;
					case 14:
						return CAENRFIDBitRate.PR_ASK_M4_TX40RX256;
					case 15:
						return CAENRFIDBitRate.DSB_ASK_M8_TX40RX256;
					default:
						return CAENRFIDBitRate.DSB_ASK_FM0_TX10RX40;
				}
					
			}
			else
				throw new CAENRFIDException(Status);
		}

		/// <summary>
		/// Firmware update via TFTP server
		/// </summary>
		///
		/// <exception cref="CAENRFIDException">If Communication error appears</exception>
		[Obsolete("This method is obsolete. No longer support", false)]
		public void FWUpgradeTFTP(String Server, String Filename)
		{
			bool ret;
			short packetSize=HEADER_SIZE;
			String Val ="";
			Val = Server+":"+Filename;
			IOBuffer buffer = new IOBuffer(m_data_provider);

			// This command is only sent. No reply is read or checked, so a return without an
			// exception means only that the packet went out.
			buffer.AddHeader();
			packetSize+=buffer.AddCommand((short)Commands.FIRMWAREUPGRADE_COMMAND);

			packetSize+=buffer.AddShortAVP((short)AVPCommands.AVP_UPGRADETYPE, 1);
			packetSize+=buffer.AddStringAVP((short)AVPCommands.AVP_UPGRADEARG, Val);
			buffer.SetPacketLength(packetSize);
			ret = buffer.SendPacket();
			
			if(ret==false)
			{
				throw new CAENRFIDException("@ Communication Error");
			}
		}
	
		/// <summary>
		/// Gets the actual used protocol on the <see cref="CAENRFIDReader"/><br></br>
		/// </summary>
		///
		/// <returns>Actual Protocol</returns>
		///
		/// <exception cref="CAENRFIDException">If communication error appear</exception>
		public CAENRFIDProtocol GetProtocol()
		{
			bool ret;
			short packetSize=HEADER_SIZE;
			int Protocol;
			String Status;
			short HeaderPID;
			IOBuffer buffer = new IOBuffer(m_data_provider);

			HeaderPID=buffer.AddHeader();
			packetSize+=buffer.AddCommand((short)Commands.GETPROTOCOL_COMMAND);
			buffer.SetPacketLength(packetSize);
			ret = buffer.SendPacket();
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			ret = buffer.GetPacket();
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			ret=buffer.CheckHeader(HeaderPID);
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			ret=buffer.CheckCommand((short)Commands.GETPROTOCOL_COMMAND);
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			try
			{
				Protocol = buffer.getIntAVP((short)AVPCommands.AVP_PROTOCOL_NAME);
				Status=buffer.getAVPStatus();		
			}
			catch(CAENRFIDException e)
			{
				throw new CAENRFIDException(e.ToString());
			}
			
			if(Status.Equals("Status_OK"))
			{
				// Unknown protocol codes map to ISO18000_6b, the same result as code 0.
				switch(Protocol)
				{
					case 0:
						return CAENRFIDProtocol.CAENRFID_ISO18000_6b;
					case 1:
						return CAENRFIDProtocol.CAENRFID_EPC_C1G1;
					case 2: 
						return CAENRFIDProtocol.CAENRFID_ISO18000_6a;
					case 3: 
						return CAENRFIDProtocol.CAENRFID_EPC_C1G2;
					case 4: 
						return CAENRFIDProtocol.CAENRFID_MULTYPROTOCOL;
					default:
						return CAENRFIDProtocol.CAENRFID_ISO18000_6b;
				}
					
			}
			else
				throw new CAENRFIDException(Status);
		}
		
		/// <summary>
		/// Gets the actual <see cref="CAENRFIDEvent"/> handling mode<br></br>
		/// </summary>
		///
		/// <returns>Actual Mode</returns>
		///
		/// <exception cref="CAENRFIDException">If communication error appear</exception>
		[Obsolete("This method is obsolete. No longer support", false)]
		public CAENRFIDEventMode GetEventMode()
		{
			bool ret;
			short packetSize=HEADER_SIZE;
			short EventMode;
			String Status;
			short HeaderPID;
			IOBuffer buffer = new IOBuffer(m_data_provider);


			HeaderPID=buffer.AddHeader();
			packetSize+=buffer.AddCommand((short)Commands.GETEVENTMODE_COMMAND);
			buffer.SetPacketLength(packetSize);
			ret = buffer.SendPacket();
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			ret = buffer.GetPacket();
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			ret=buffer.CheckHeader(HeaderPID);
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			ret=buffer.CheckCommand((short)Commands.GETEVENTMODE_COMMAND);
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			try
			{
				EventMode = buffer.getShortAVP((short)AVPCommands.AVP_EVENTMODE);
				Status=buffer.getAVPStatus();		
			}
			catch(CAENRFIDException e)
			{
				throw new CAENRFIDException(e.ToString());
			}
			
			if(Status.Equals("Status_OK"))
			{
				// Unknown event-mode codes map to READCYCLE_MODE, the same result as code 0.
				switch(EventMode)
				{
					case 0:
						return CAENRFIDEventMode.READCYCLE_MODE;
					case 1:
						return CAENRFIDEventMode.TIME_MODE;
					case 2: 
						return CAENRFIDEventMode.NOEVENT_MODE;
					default:
						return CAENRFIDEventMode.READCYCLE_MODE;
				}
					
			}
			else
				throw new CAENRFIDException(Status);
		}

		/// <summary>
		/// This method allocates a new timeout <see cref="CAENRFIDTrigger"/>
		/// </summary>
		///
		/// <exception cref="CAENRFIDException">If the setup is invalid
		/// or if Communication error appears</exception>
		///
		/// <param name="Name">Name of the <see cref="CAENRFIDTrigger"/>, it
		/// can't be a system reserved name</param>
		/// <param name="timer">Timeout after that the <see cref="CAENRFIDEvent"/>
		/// will be busted</param>
		///
		/// <returns>Reference to the created <see cref="CAENRFIDTrigger"/></returns>
		[Obsolete("This method is obsolete. No longer support", false)]
		public CAENRFIDTrigger CreateTrigger(String Name, int timer)
		{
			bool ret;
			short packetSize=HEADER_SIZE;
			String Status;
			short HeaderPID;
			CAENRFIDTrigger Trigger;
			String Val = "";
			// The timeout trigger definition is "Timer:<ms>". For example, 500 gives "Timer:500".
			Val = "Timer:" + timer.ToString();
			IOBuffer buffer = new IOBuffer(m_data_provider);

			HeaderPID=buffer.AddHeader();
			packetSize+=buffer.AddCommand((short)Commands.ALLOCATETRIGGER_COMMAND);

			packetSize+=buffer.AddStringAVP((short)AVPCommands.AVP_TRIGGER_NAME, Name);
			packetSize+=buffer.AddStringAVP((short)AVPCommands.AVP_TRIGGER_TYPE, Val);
			buffer.SetPacketLength(packetSize);
			ret = buffer.SendPacket();
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			ret = buffer.GetPacket();
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			ret=buffer.CheckHeader(HeaderPID);
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			ret=buffer.CheckCommand((short)Commands.ALLOCATETRIGGER_COMMAND);
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			Status=buffer.getAVPStatus();		
			
			if(!Status.Equals("Status_OK"))
			{
				throw new CAENRFIDException(Status);
			}
				
			// The local trigger object is created only after the reader reports Status_OK, so a
			// failed allocation never yields a trigger object.
			Trigger = new CAENRFIDTrigger(this, Name, timer);

			return Trigger;
		}

		/// <summary>
		/// This method allocates a new input <see cref="CAENRFIDTrigger"/>
		/// </summary>
		///
		/// <exception cref="CAENRFIDException">If the Input Line is invalid
		/// or if Communication error appears</exception>
		///
		/// <param name="Name">Name of the <see cref="CAENRFIDTrigger"/>, it
		/// can't be a system reserved name</param>
		/// <param name="IOLine">Number of the input line to activate the
		/// <see cref="CAENRFIDEvent"/></param>
		/// <param name="timer">Debouncing of the input line in milliseconds</param>
		///
		/// <returns>Reference to the created <see cref="CAENRFIDTrigger"/></returns>
		public CAENRFIDTrigger CreateTrigger(String Name, int IOLine, int timer)
		{
			bool ret;
			short packetSize=HEADER_SIZE;
			String Status;
			short HeaderPID;
			CAENRFIDTrigger Trigger;
			String Val = "";
			// The input trigger definition is "IOValue:<line>:<debounce ms>". For example, line 2
			// with 50 ms gives "IOValue:2:50".
			Val = "IOValue:" + IOLine.ToString() +":"+ timer.ToString();
			IOBuffer buffer = new IOBuffer(m_data_provider);

			HeaderPID=buffer.AddHeader();
			packetSize+=buffer.AddCommand((short)Commands.ALLOCATETRIGGER_COMMAND);

			packetSize+=buffer.AddStringAVP((short)AVPCommands.AVP_TRIGGER_NAME, Name);
			packetSize+=buffer.AddStringAVP((short)AVPCommands.AVP_TRIGGER_TYPE, Val);
			buffer.SetPacketLength(packetSize);
			ret = buffer.SendPacket();
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			ret = buffer.GetPacket();
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			ret=buffer.CheckHeader(HeaderPID);
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			ret=buffer.CheckCommand((short)Commands.ALLOCATETRIGGER_COMMAND);
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			Status=buffer.getAVPStatus();		
			
			if(!Status.Equals("Status_OK"))
			{
				throw new CAENRFIDException(Status);
			}
				
			Trigger = new CAENRFIDTrigger(this, Name, IOLine, timer);

			return Trigger;
		}

		/// <summary>
		/// This method allocates a new TCP <see cref="CAENRFIDChannel"/>
		/// </summary>
		[Obsolete("This method is obsolete. No longer support", false)]
		public CAENRFIDChannel CreateChannel(String Name, String Host, int Port)
		{
			bool ret;
			short packetSize=HEADER_SIZE;
			String Status;
			short HeaderPID;
			CAENRFIDChannel Channel;
			String Val = "";
			Val = "TCP://" + Host + ":" + Port.ToString();
			IOBuffer buffer = new IOBuffer(m_data_provider);

			HeaderPID=buffer.AddHeader();
			packetSize+=buffer.AddCommand((short)Commands.ALLOCATECHANNEL_COMMAND);

			packetSize+=buffer.AddStringAVP((short)AVPCommands.AVP_CHANNEL_NAME, Name);
			packetSize+=buffer.AddStringAVP((short)AVPCommands.AVP_CHANNEL_ADDRESS, Val);
			buffer.SetPacketLength(packetSize);
			ret = buffer.SendPacket();
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			ret = buffer.GetPacket();
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			ret=buffer.CheckHeader(HeaderPID);
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			ret=buffer.CheckCommand((short)Commands.ALLOCATECHANNEL_COMMAND);
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			Status=buffer.getAVPStatus();		
			
			if(!Status.Equals("Status_OK"))
			{
				throw new CAENRFIDException(Status);
			}
				
			Channel = new CAENRFIDChannel(this, Name, Host, Port);

			return Channel;
		}

		/// <summary>
		/// This method allocates a new reserved <see cref="CAENRFIDChannel"/>
		/// </summary>
		///
		/// <exception cref="CAENRFIDException">If the reserved name is the same
		/// of an existing channel or if Communication error appears</exception>
		///
		/// <param name="Name">Name of the <see cref="CAENRFIDChannel"/>, it
		/// can't be a system reserved name</param>
		/// <param name="Type">Type of the reserved <see cref="CAENRFIDChannel"/></param>
		/// <param name="MaxBuffer">Number of entries in the buffer</param>
		///
		/// <returns>Reference to the created <see cref="CAENRFIDChannel"/></returns>
		public CAENRFIDChannel CreateChannel(String Name,
			CAENRFIDChannelReservedType Type, int MaxBuffer)
		{
			bool ret;
			short packetSize=HEADER_SIZE;
			String Status;
			short HeaderPID;
			CAENRFIDChannel Channel;
			String Val = "";
			// Type.GetType() is the reserved type's own method and gives its code, "T0" or "T1",
			// followed here by ":" and MaxBuffer.
			Val = Type.GetType() + ":" + MaxBuffer.ToString();
			IOBuffer buffer = new IOBuffer(m_data_provider);

			HeaderPID=buffer.AddHeader();
			packetSize+=buffer.AddCommand((short)Commands.ALLOCATECHANNEL_COMMAND);

			packetSize+=buffer.AddStringAVP((short)AVPCommands.AVP_CHANNEL_NAME, Name);
			packetSize+=buffer.AddStringAVP((short)AVPCommands.AVP_CHANNEL_ADDRESS, Val);
			buffer.SetPacketLength(packetSize);
			ret = buffer.SendPacket();
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			ret = buffer.GetPacket();
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			ret=buffer.CheckHeader(HeaderPID);
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			ret=buffer.CheckCommand((short)Commands.ALLOCATECHANNEL_COMMAND);
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			Status=buffer.getAVPStatus();		
			
			if(!Status.Equals("Status_OK"))
			{
				throw new CAENRFIDException(Status);
			}
				
			Channel = new CAENRFIDChannel(this, Name, Type, MaxBuffer);

			return Channel;
		}

		/// <summary>
		/// This method deallocates a prior allocated <see cref="CAENRFIDTrigger"/>
		/// </summary>
		///
		/// <exception cref="CAENRFIDException">If the <see cref="CAENRFIDTrigger"/> doesn't
		/// exist or if a communication error appears</exception>
		///
		/// <param name="Trigger"><see cref="CAENRFIDTrigger"/> to remove</param>
		[Obsolete("This method is obsolete. No longer support", false)]
		public void RemoveTrigger(CAENRFIDTrigger Trigger)
		{
			bool ret;
			short packetSize=HEADER_SIZE;
			String Status;
			short HeaderPID;
			String TriggerName;

			try
			{
				// Any failure reading the name, including a null Trigger, is reported as "@
				// Invalid Object" before anything is sent.
				TriggerName = Trigger.GetName();
			}
			catch
			{
				throw new CAENRFIDException("@ Invalid Object");
			}

			IOBuffer buffer = new IOBuffer(m_data_provider);

			HeaderPID=buffer.AddHeader();
			packetSize+=buffer.AddCommand((short)Commands.DEALLOCATETRIGGER_COMMAND);
			packetSize+=buffer.AddStringAVP((short)AVPCommands.AVP_TRIGGER_NAME, TriggerName);
			buffer.SetPacketLength(packetSize);
			ret = buffer.SendPacket();
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			ret = buffer.GetPacket();
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			ret=buffer.CheckHeader(HeaderPID);
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			ret=buffer.CheckCommand((short)Commands.DEALLOCATETRIGGER_COMMAND);
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			Status=buffer.getAVPStatus();		
			
			if(!Status.Equals("Status_OK"))
			{
				throw new CAENRFIDException(Status);
			}
			else
			{
				// The local object is deallocated only after the reader confirms the removal. On
				// failure it keeps its allocated state.
				Trigger.Deallocate();
			}
		}
		
		/// <summary>
		/// This method deallocates a prior allocated <see cref="CAENRFIDChannel"/>
		/// </summary>
		///
		/// <exception cref="CAENRFIDException">If the <see cref="CAENRFIDChannel"/> doesn't
		/// exist or if a communication error appears</exception>
		///
		/// <param name="Channel"><see cref="CAENRFIDChannel"/> to remove</param>
		[Obsolete("This method is obsolete. No longer support", false)]
		public void RemoveChannel(CAENRFIDChannel Channel)
		{
			bool ret;
			short packetSize=HEADER_SIZE;
			String Status;
			short HeaderPID;
			String ChannelName;

			try
			{
				// A null or unusable Channel is rejected before any traffic is sent.
				ChannelName = Channel.GetName();
			}
			catch
			{
				throw new CAENRFIDException("@ Invalid Object");
			}

			IOBuffer buffer = new IOBuffer(m_data_provider);

			HeaderPID=buffer.AddHeader();
			packetSize+=buffer.AddCommand((short)Commands.DEALLOCATECHANNEL_COMMAND);
			packetSize+=buffer.AddStringAVP((short)AVPCommands.AVP_CHANNEL_NAME, ChannelName);
			buffer.SetPacketLength(packetSize);
			ret = buffer.SendPacket();
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			ret = buffer.GetPacket();
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			ret=buffer.CheckHeader(HeaderPID);
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			ret=buffer.CheckCommand((short)Commands.DEALLOCATECHANNEL_COMMAND);
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}
			
			Status=buffer.getAVPStatus();		
			
			if(!Status.Equals("Status_OK"))
			{
				throw new CAENRFIDException(Status);
			}
			else
			{
				// Local deallocation happens only after the reader returns Status_OK.
				Channel.Deallocate();
			}
		}
		
		/// <summary>
		/// Set the output power on the <see cref="CAENRFIDReader"/><br></br>
		/// </summary>
		/// <param name="power">The taget output power</param>
		public void SetPower(int power)
		{
			bool ret;
			short packetSize=HEADER_SIZE;
			string Status;
			short HeaderPID;
			IOBuffer buffer = new IOBuffer(m_data_provider);

			HeaderPID=buffer.AddHeader();
			packetSize+=buffer.AddCommand((short)Commands.SETPOWER_COMMAND);
			// The power value is sent unchecked as an int AVP. Any range check is left to the
			// reader, which reports it through the status string.
			packetSize+=buffer.AddIntAVP((short)AVPCommands.AVP_SETPOWER, power);
			buffer.SetPacketLength(packetSize);
			ret = buffer.SendPacket();
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			ret = buffer.GetPacket();
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			ret=buffer.CheckHeader(HeaderPID);
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			ret=buffer.CheckCommand((short)Commands.SETPOWER_COMMAND);
			if(ret==false){throw new CAENRFIDException("@ Communication Error");}

			Status=buffer.getAVPStatus();		
			
			if(Status.Equals("Status_OK"))
			{
				return;
			}
			else
				throw new CAENRFIDException(Status);				
		}

		/// <value>This implements of the <see cref="IDisposable"/> interface</value>
		public void Dispose()
		{
			// Dispose does no more than Disconnect, so disposing a reader that was never
			// connected, or was already disconnected, does nothing and throws nothing.
			this.Disconnect();
		}

	}
}
