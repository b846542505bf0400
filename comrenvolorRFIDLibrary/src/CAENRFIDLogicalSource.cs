/*
 * Exposes one named logical source of a reader as an object: each public method forwards its
 * arguments, together with the stored source name, to the matching method of the CAENRFIDReader
 * held since construction. Configuration getters and setters all go through the reader's
 * SetSourceConfiguration and GetSourceConfiguration with a CAENRFIDReader.Config selector cast to
 * int, and a few getters map the returned number back to CAENRFIDLogicalSourceConstants members.
 * Tag operations (inventory, read, write, lock, kill and the vendor-prefixed commands) return
 * whatever the reader returns. Every call that can raise CAENRFIDException is wrapped so the
 * exception is rethrown as a new CAENRFIDException whose message is the old exception's ToString()
 * text. SetQ_EPC_C1G2 and SL900A_GetSensorValue are the only members that check or decode values
 * themselves.
 */
using System;
namespace com.renvolor.RFIDLibrary
{
    /// <summary>
    /// A thin per-source handle: it keeps no state of its own beyond the source name and reader
    /// reference, so two instances built with the same reader and name act on the same source and
    /// see each other's configuration changes.
    /// </summary>
    public class CAENRFIDLogicalSource
    {                      
        /// <summary>
        /// Each member is a distinct single bit, so members can be combined with bitwise OR; no
        /// member uses 128. The InventoryTag and EventInventoryTag overloads take their flag as
        /// Int16, so a combination must be cast, for example (short)(InventoryFlag.RSSI |
        /// InventoryFlag.TID_READING) gives 1 + 16 = 17, and the largest member, PHASE at 512,
        /// still fits in a short.
        /// </summary>
        public enum InventoryFlag : int {
            RSSI = 1,
            FRAMED = 2,
            CONTINUOS = 4,
            COMPACT = 8,
            TID_READING = 16,
            EVENT_TRIGGER = 32,
            XPC = 64,
            PC = 256,
            PHASE = 512
        }
        
        /// <summary>
        /// Source name sent as the first argument of nearly every reader call; it is assigned only
        /// in the constructor, so one instance always addresses the same source.
        /// </summary>
        private string Name;

        /// <summary>
        /// Reader that carries out every operation; it is assigned only in the constructor and
        /// never replaced.
        /// </summary>
        private CAENRFIDReader MainReader;
        
        /// <summary>
        /// Protected internal, so instances come from code in the same assembly or from derived
        /// classes; neither argument is checked, so a null reader only shows up as a
        /// NullReferenceException on the first forwarded call.
        /// </summary>
        protected internal CAENRFIDLogicalSource(CAENRFIDReader Reader, string nome)
        {            
            Name = nome;
            MainReader = Reader;
        }

        /// <summary>
        /// Asks the reader to attach the named read point to this source; the read point string is
        /// passed unchanged.
        /// </summary>
        public void AddReadPoint(string ReadPoint)
        {
            try 
            { 
                // Only CAENRFIDException is caught here and in every method below; any other
                // exception type thrown by the reader reaches the caller unchanged.
                MainReader.AddReadPoint(Name, ReadPoint); 
            }
            catch (CAENRFIDException ex)
            {
                // Rethrows as a fresh CAENRFIDException whose message is the caught exception's
                // ToString() text; the caught object itself is not attached, so callers that need
                // details must parse the message, and the new exception's stack trace starts at
                // this wrapper.
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// Mirror of AddReadPoint: the reader is asked to detach the read point from this source,
        /// with the same exception wrapping.
        /// </summary>
        public void RemoveReadPoint(string ReadPoint)
        {
            try 
            { 
                MainReader.RemoveReadPoint(Name, ReadPoint); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// Returns true only when the reader reports exactly 1; a result of 0, or any other number
        /// such as 2 or -1, yields false.
        /// </summary>
        public bool isReadPointPresent(string ReadPoint)
        {
            short ret = 0;
            try 
            { 
                // If this call throws, the method never reaches the comparison below, so ret is
                // read only after a successful reply.
                ret = MainReader.GetReadPointInSource(Name, ReadPoint); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
            if (ret == 1) {
                return true;
            }
            else {
                return false;
            }
        }

        /// <summary>
        /// Read cycle, inventory count, dwell time and quiet time all follow this pattern: the
        /// setter sends the int value unchecked with its Config selector, and the matching getter
        /// reads the same selector back, so any range checking is left to the reader.
        /// </summary>
        public void SetReadCycle( int value)
        {
            try 
            { 
                // The Config enum member is cast to int because SetSourceConfiguration takes the
                // selector as a number.
                MainReader.SetSourceConfiguration(Name, (int)CAENRFIDReader.Config.CONFIG_READCYCLE, value); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// Returns the reader's stored value for the same CONFIG_READCYCLE selector used by
        /// SetReadCycle.
        /// </summary>
        public int GetReadCycle()
        {
            try 
            { 
                return MainReader.GetSourceConfiguration(Name, (int)CAENRFIDReader.Config.CONFIG_READCYCLE); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// Sends CONFIG_INV_COUNT; pairs with GetInventoryCounts, which reads the same selector.
        /// </summary>
        public void SetInventoryCounts(int value)
        {
            try 
            { 
                MainReader.SetSourceConfiguration(Name, (int)CAENRFIDReader.Config.CONFIG_INV_COUNT, value); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        public int GetInventoryCounts()
        {
            try 
            { 
                return MainReader.GetSourceConfiguration(Name, (int)CAENRFIDReader.Config.CONFIG_INV_COUNT); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }
        
        /// <summary>
        /// Sends CONFIG_DWELL_TIME with the value unchanged; GetInventoryDwellTime reads it back.
        /// </summary>
        public void SetInventoryDwellTime(int value)
        {
            try 
            { 
                MainReader.SetSourceConfiguration(Name, (int)CAENRFIDReader.Config.CONFIG_DWELL_TIME, value); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        public int GetInventoryDwellTime()
        {
            try 
            { 
                return MainReader.GetSourceConfiguration(Name, (int)CAENRFIDReader.Config.CONFIG_DWELL_TIME); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// Sends CONFIG_QUIETTIME with the value unchanged; GetInventoryQuietTime reads it back.
        /// </summary>
        public void SetInventoryQuietTime(int value)
        {
            try 
            { 
                MainReader.SetSourceConfiguration(Name, (int)CAENRFIDReader.Config.CONFIG_QUIETTIME, value); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        public int GetInventoryQuietTime()
        {
            try 
            { 
                return MainReader.GetSourceConfiguration(Name, (int)CAENRFIDReader.Config.CONFIG_QUIETTIME); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// Still forwards CONFIG_OBSERVEDTHRESHOLD to the reader despite the Obsolete attribute;
        /// the attribute only marks the member and does not stop the call.
        /// </summary>
        [Obsolete("This method is obsolete. No longer support")]
        public void SetObservedThreshold(int Value)
        {
            try 
            { 
                MainReader.SetSourceConfiguration(Name, (int)CAENRFIDReader.Config.CONFIG_OBSERVEDTHRESHOLD, Value); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        [Obsolete("This method is obsolete. No longer support")]
        public int GetObservedThreshold()
        {
            try 
            { 
                return MainReader.GetSourceConfiguration(Name, (int)CAENRFIDReader.Config.CONFIG_OBSERVEDTHRESHOLD); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// Forwards CONFIG_LOSTTHRESHOLD in the same way as the observed threshold;
        /// GetLostThreshold reads it back.
        /// </summary>
        [Obsolete("This method is obsolete. No longer support")]
        public void SetLostThreshold(int Value)
        {
            try 
            { 
                MainReader.SetSourceConfiguration(Name, (int)CAENRFIDReader.Config.CONFIG_LOSTTHRESHOLD, Value); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        [Obsolete("This method is obsolete. No longer support")]
        public int GetLostThreshold()
        {
            try 
            { 
                return MainReader.GetSourceConfiguration(Name, (int)CAENRFIDReader.Config.CONFIG_LOSTTHRESHOLD); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// Returns the name given at construction; it is the same string passed to the reader on
        /// every call.
        /// </summary>
        public string GetName ()
        {
            return Name;
        }

        /// <summary>
        /// The trigger is identified to the reader by its GetName() result, not by the object
        /// itself.
        /// </summary>
        [Obsolete ("This method is obsolete. No longer support")]
        public void AddTrigger(CAENRFIDTrigger Trigger)
        {
            try 
            { 
                // Trigger.GetName() runs inside the try, but a null trigger raises
                // NullReferenceException, which the CAENRFIDException catch does not intercept.
                MainReader.AddReadTrigger(Name, Trigger.GetName()); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        [Obsolete ("This method is obsolete. No longer support")]
        public void RemoveTrigger(CAENRFIDTrigger trigger)
        {
            try 
            { 
                MainReader.RemoveReadTrigger(Name, trigger.GetName()); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }


        /// <summary>
        /// Calls the reader's Inventory method, which is a different reader entry point from the
        /// one used by InventoryTag.
        /// </summary>
        [Obsolete ("like com.renvolor.RFIDLibrary version 2.1, replaced by InventoryTag.")]
        public CAENRFIDTag[] Inventory()
        {
            try 
            { 
                return MainReader.Inventory(Name); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

		/// <summary>
		/// The InventoryTag overloads form a ladder: this one passes only the source name, the mask
		/// overloads add mask, mask length and position, and the overloads without a Flag argument
		/// send 0 as the flag.
		/// </summary>
		public CAENRFIDTag[] InventoryTag()
        {
            try 
            { 
				return MainReader.InventoryTag(Name); 
			}
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
			}
        }
		/// <summary>
		/// Mask-filtered inventory with no bank and flag 0; Mask, MaskLength and Position are
		/// passed through unchecked.
		/// </summary>
		public CAENRFIDTag[] InventoryTag(byte[] Mask, short MaskLength, short Position)
		{
            try 
			{ 
				// The trailing 0 is the flag value, so no InventoryFlag option is requested by
				// this overload.
				return MainReader.InventoryTag(Name, Mask, MaskLength, Position, 0);
			}
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString());
			}
		}
		/// <summary>
		/// Same as the mask overload above but also names a memory bank for the mask; the flag is
		/// again fixed at 0.
		/// </summary>
		public CAENRFIDTag[] InventoryTag(Int16 Bank, byte[] Mask, short MaskLength, short Position)
		{
            try
			{
				return MainReader.InventoryTag(Name, Bank, Mask, MaskLength, Position, 0);
			}
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString());
			}
		}
		/// <summary>
		/// Lets the caller choose InventoryFlag bits; see the enum for building the Int16 value.
		/// </summary>
		public CAENRFIDTag[] InventoryTag(byte[] Mask, short MaskLength, short Position, Int16 Flag)
		{
            try
			{
				return MainReader.InventoryTag(Name, Mask, MaskLength, Position, Flag);
			}
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString());  
			}
		}
		/// <summary>
		/// Most general inventory overload: bank, mask, mask length, position and flag are all
		/// forwarded as given.
		/// </summary>
		public CAENRFIDTag[] InventoryTag(Int16 bank, byte[] Mask, short MaskLength, short Position, Int16 Flag)
		{
            try
            {
				return MainReader.InventoryTag(Name, bank, Mask, MaskLength, Position, Flag);
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
		}

		/// <summary>
		/// Forwards with the same mask and flag arguments as InventoryTag but returns the reader's
		/// Boolean result instead of a tag array.
		/// </summary>
		public Boolean EventInventoryTag(byte[] Mask, short MaskLength, short Position, Int16 Flag)
		{
			try {
				return MainReader.EventInventoryTag(Name, Mask, MaskLength, Position, Flag);
			} catch (CAENRFIDException ex) {
                throw new CAENRFIDException(ex.ToString()); 
			}
		}

        /// <summary>
        /// Returns the tags the reader has buffered for this source; the array comes straight from
        /// the reader.
        /// </summary>
        public CAENRFIDTag[] GetBufferedData()
        {
            try 
            {
                return MainReader.GetBufferedData(Name);
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// Variant that passes an address and length to the reader so only part of the buffer is
        /// requested.
        /// </summary>
        public CAENRFIDTag[] GetBufferedData(int address, int length)
        {
            try 
            {
                return MainReader.GetBufferedData(Name, address, length);
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// value starts at 0 but is only returned after the reader call succeeds; a failing call
        /// throws instead.
        /// </summary>
        public int GetBufferSize()
        {
            int value = 0;

            try 
            { 
                value = MainReader.GetBufferSize(Name); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }

            return value;
        }

        /// <summary>
        /// Asks the reader to clear this source's buffer; pairs with GetBufferedData and
        /// GetBufferSize on the same source name.
        /// </summary>
        public void ClearBuffer()
        {
            try 
            { 
                MainReader.ClearBuffer(Name); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// Generic read by address and length with no memory bank; the byte array is the reader's
        /// reply as returned.
        /// </summary>
        public byte[] ReadTagData(CAENRFIDTag Tag, short Address, short Length)
        {
            try 
            { 
                return MainReader.ReadTagData(Name, Tag, Address, Length); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// ReadTagData_EPC_C1G2 comes in four overloads: the tag can be identified by a CAENRFIDTag
        /// object or by a bank, position, length and mask selection, each with or without a
        /// password.
        /// </summary>
        public byte[] ReadTagData_EPC_C1G2(CAENRFIDTag Tag, short MemBank, short Address, short Length)
        {
            try 
            { 
                return MainReader.ReadTagData_EPC_C1G2(Name, Tag, MemBank, Address, Length); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }
		/// <summary>
		/// Selects the target tag by mask (bank, bit position, mask length and mask bytes) rather
		/// than by a tag object, then reads Length from MemBank at Address.
		/// </summary>
		public byte[] ReadTagData_EPC_C1G2(Int16 BankMask, Int16 PositionMask, Int16 LengthMask, byte[] Mask, 
											Int16 MemBank , Int16 Address , Int16 Length)
		{
            try
            {
				return MainReader.ReadTagData_EPC_C1G2(Name , BankMask , PositionMask, LengthMask , Mask , MemBank , Address , Length);
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
		}
		/// <summary>
		/// Mask-selected read as above with an added password argument passed through to the
		/// reader.
		/// </summary>
		public byte[] ReadTagData_EPC_C1G2(Int16 BankMask, Int16 PositionMask, Int16 LengthMask, byte[] Mask,
											Int16 MemBank , Int16 Address , Int16 Length , int Password)
		{
            try 
            {
				return MainReader.ReadTagData_EPC_C1G2 (Name , BankMask , PositionMask , LengthMask , Mask , MemBank ,Address , Length , Password);
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
		}
        /// <summary>
        /// Tag-object read with a password; the other arguments match the overload without a
        /// password.
        /// </summary>
        public byte[] ReadTagData_EPC_C1G2(CAENRFIDTag Tag, short MemBank, short Address, short Length, int Password)
        {
            try 
            { 
                return MainReader.ReadTagData_EPC_C1G2(Name, Tag, MemBank, Address, Length, Password); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

		/// <summary>
		/// Forwards to the reader's ReadBlockPermalock_EPC_C1G2 (note the different capitalisation
		/// of the wrapper's own name); Blockptr and BlockRange are passed unchanged.
		/// </summary>
		public byte[] ReadBLockPermalock_EPC_C1G2(CAENRFIDTag Tag, short MemBank, short Blockptr, short BlockRange, int Password)
		{
            try 
            {
				return MainReader.ReadBlockPermalock_EPC_C1G2(Name, Tag, MemBank, Blockptr, BlockRange, Password);
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
		}
        
        /// <summary>
        /// Generic write by address and length; Data is passed as given and its size is not
        /// compared with Length here.
        /// </summary>
        public void WriteTagData(CAENRFIDTag Tag, short Address, short Length, byte[] Data)
        {
            try 
            { 
                MainReader.WriteTagData(Name, Tag, Address, Length, Data); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }
        
        /// <summary>
        /// WriteTagData_EPC_C1G2 overloads follow the same pattern as the read overloads: tag
        /// object or mask selection, with or without password.
        /// </summary>
        public void WriteTagData_EPC_C1G2(CAENRFIDTag Tag, short MemBank, short Address, short Length, byte[] Data)
        {
            try 
            { 
                MainReader.WriteTagData_EPC_C1G2(Name, Tag, MemBank, Address, Length, Data); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }
		/// <summary>
		/// Mask-selected write: the mask fields choose the tag, MemBank, Address and Length choose
		/// where Data goes.
		/// </summary>
		public void WriteTagData_EPC_C1G2(Int16 BankMask, Int16 PositionMask, Int16 LengthMask, byte[] Mask,
											Int16 MemBank , Int16 Address , Int16 Length ,byte[] Data)
		{
            try 
            { 
				MainReader.WriteTagData_EPC_C1G2(Name, BankMask, PositionMask, LengthMask, Mask, MemBank , Address , Length , Data);  
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
		}
		/// <summary>
		/// Forwards block range, mask bytes and secure password to the reader's
		/// LockBlockPermalock_EPC_C1G2; the mask here is a byte array, not a short.
		/// </summary>
		public void LockBlockPermaLock_EPC_C1G2(CAENRFIDTag Tag, Int16 MemBank, Int16 BlockPtr ,Int16 BlockRange, byte[] Mask 
				,int SecurePassword)
		{
            try 
            {
				MainReader.LockBlockPermalock_EPC_C1G2(Name, Tag, MemBank, BlockPtr, BlockRange, Mask, SecurePassword);
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
		}
		/// <summary>
		/// Tag-object write with a password; everything else matches the overload without a
		/// password.
		/// </summary>
		public void WriteTagData_EPC_C1G2(CAENRFIDTag Tag, short MemBank, short Address, short Length, byte[] Data, int Password)
        {
            try 
            {
				MainReader.WriteTagData_EPC_C1G2(Name, Tag, MemBank, Address, Length, Data, Password);
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }
		/// <summary>
		/// Mask-selected write with a password, the most general write overload.
		/// </summary>
		public void WriteTagData_EPC_C1G2(Int16 BankMask, Int16 PositionMask, Int16 LengthMask, byte[] Mask,
											Int16 MemBank , Int16 Address , Int16 Length ,byte[] Data , int Password)
		{
			try {
				MainReader.WriteTagData_EPC_C1G2(Name , BankMask , PositionMask , LengthMask , Mask , MemBank , Address ,Length , Data , Password);
			} catch (CAENRFIDException ex) {
                throw new CAENRFIDException(ex.ToString()); 
			}
		}
        
        /// <summary>
        /// Sends 255 as the mask argument to the reader, unlike the overload below which shifts a
        /// caller-supplied mask.
        /// </summary>
        public void BlockWriteTagData(CAENRFIDTag Tag, short Address, short Length, byte[] Data)
        {
            try 
            { 
                // The literal 255 is passed as is, without the shift applied in the other
                // overload.
                MainReader.BlockWriteTagData(Name, Tag, Address, 255, Length, Data); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// The caller's Mask is shifted left four bits before forwarding, so it reaches the reader
        /// in a different position from the fixed 255 used by the overload above.
        /// </summary>
        public void BlockWriteTagData(CAENRFIDTag Tag, short Address, short Mask, short Length, byte[] Data)
        {
            // Compound shift on a short truncates to 16 bits: Mask 0x000F becomes 0x00F0 (240),
            // while 0x0FFF becomes 0xFFF0, which as a short is -16.
            Mask <<= 4;

            try 
            { 
                MainReader.BlockWriteTagData(Name, Tag, Address, Mask, Length, Data); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }
        
        /// <summary>
        /// Identical behaviour to LockTag_ISO180006B: both forward to the reader's LockTag with the
        /// same arguments.
        /// </summary>
        [Obsolete("As of com.renvolor.RFIDLibrary version 1.3, replaced by LockTag_ISO180006B.")]
        public void LockTag(CAENRFIDTag Tag, short Address)
        {
            try 
            { 
                MainReader.LockTag(Name, Tag, Address); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }
        
        /// <summary>
        /// Forwards the tag and address to the reader's LockTag.
        /// </summary>
        public void LockTag_ISO180006B(CAENRFIDTag Tag, short Address)
        {
            try 
            { 
                MainReader.LockTag(Name, Tag, Address); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }
        
        /// <summary>
        /// Forwards the new ID bytes unchecked; ProgramID(Tag, NewID) below calls the same reader
        /// method.
        /// </summary>
        public void ProgramID_EPC119(CAENRFIDTag Tag, byte[] NewID)
        {
            try 
            { 
                MainReader.ProgramID_EPC119(Name, Tag, NewID); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// Same reader call as ProgramID_EPC119, kept under the older name.
        /// </summary>
        [Obsolete("As of com.renvolor.RFIDLibrary version 1.3, replaced by ProgramID_EPC119.")]
        public void ProgramID(CAENRFIDTag Tag, byte[] NewID)
        {
            try 
            { 
                MainReader.ProgramID_EPC119(Name, Tag, NewID); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// Passes the short password and lock flag to the reader's ProgramID_EPC_C1G1.
        /// </summary>
        public void ProgramID_EPC_C1G1(CAENRFIDTag Tag, short Password, bool Lock)
        {
            try 
            { 
                MainReader.ProgramID_EPC_C1G1(Name, Tag, Password, Lock); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// Same reader call as ProgramID_EPC_C1G1; the two overloads named ProgramID differ only by
        /// parameter list.
        /// </summary>
        [Obsolete("As of com.renvolor.RFIDLibrary version 1.3, replaced by ProgramID_EPC_C1G1.")]
        public void ProgramID(CAENRFIDTag Tag, short Password, bool Lock)
        {
            try 
            { 
                MainReader.ProgramID_EPC_C1G1(Name, Tag, Password, Lock); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }
        
        /// <summary>
        /// Same reader call as KillTag_EPC_C1G1 with a short password.
        /// </summary>
        [Obsolete("As of com.renvolor.RFIDLibrary version 1.3, replaced by KillTag_EPC_C1G1.")]
        public void KillTag(CAENRFIDTag Tag, short Password)
        {
            try 
            { 
                MainReader.KillTag_EPC_C1G1(Name, Tag, Password); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// Short password here, while KillTag_EPC_C1G2 below takes an int password.
        /// </summary>
        public void KillTag_EPC_C1G1(CAENRFIDTag Tag, short Password)
        {
            try 
            { 
                MainReader.KillTag_EPC_C1G1(Name, Tag, Password); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// Tag-object kill with a 32-bit password.
        /// </summary>
        public void KillTag_EPC_C1G2(CAENRFIDTag Tag, int Password)
        {
            try 
            { 
                MainReader.KillTag_EPC_C1G2(Name, Tag, Password); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }
		/// <summary>
		/// Mask-selected kill: the bank, position, length and mask bytes choose the tag instead of
		/// a tag object.
		/// </summary>
		public void KillTag_EPC_C1G2(Int16 BankMask, Int16 PositionMask, Int16 LengthMask, byte[] Mask, int Password)
		{
            try 
            { 
                MainReader.KillTag_EPC_C1G2(Name, BankMask, PositionMask, LengthMask, Mask, Password); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
		}
        /// <summary>
        /// Forwards the NSI value unchanged; the overload below adds a password.
        /// </summary>
        public void ProgramID_EPC_C1G2(CAENRFIDTag Tag, short NSI)
        {
            try 
            { 
                MainReader.ProgramID_EPC_C1G2(Name, Tag, NSI); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        public void ProgramID_EPC_C1G2(CAENRFIDTag Tag, short NSI, int Password)
        {
            try 
            { 
                MainReader.ProgramID_EPC_C1G2(Name, Tag, NSI, Password); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// LockTag_EPC_C1G2 overloads forward the Payload unchanged; its bit layout is interpreted
        /// by the reader, not here.
        /// </summary>
        public void LockTag_EPC_C1G2(CAENRFIDTag Tag, int Payload)
        {
            try 
            { 
                MainReader.LockTag_EPC_C1G2(Name, Tag, Payload); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }
		/// <summary>
		/// Mask-selected lock without a password.
		/// </summary>
		public void LockTag_EPC_C1G2(Int16 BankMask, Int16 PositionMask, Int16 LengthMask, byte[] Mask, int Payload)
		{
            try 
            { 
                MainReader.LockTag_EPC_C1G2( Name, BankMask, PositionMask, LengthMask, Mask, Payload); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
		}
        
        /// <summary>
        /// Tag-object lock with a password.
        /// </summary>
        public void LockTag_EPC_C1G2(CAENRFIDTag Tag, int Payload, int Password)
        {
            try 
            { 
                MainReader.LockTag_EPC_C1G2(Name, Tag, Payload, Password); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

		/// <summary>
		/// Mask-selected lock with a password, the most general lock overload.
		/// </summary>
		public void LockTag_EPC_C1G2(Int16 BankMask, Int16 PositionMask, Int16 LengthMask, byte[] Mask, int Payload, int Password)
		{
            try 
            { 
                MainReader.LockTag_EPC_C1G2( Name, BankMask, PositionMask, LengthMask, Mask, Payload, Password); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
		}

		/// <summary>
		/// Returns the reader's Boolean result for a query on this source.
		/// </summary>
		public bool Query_EPC_C1G2()
		{
            try 
            { 
                return MainReader.Query_EPC_C1G2(Name); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
		}
        /// <summary>
        /// The empty array assigned to result is replaced by the reader's reply on success; on
        /// failure the method throws, so the caller receives the reader's array.
        /// </summary>
        public byte[] QueryAck_EPC_C1G2() {
            byte[] result = new System.Byte[0];
            try {
                result = MainReader.QueryAck_EPC_C1G2(Name);
            } catch (CAENRFIDException ex) {
                throw new CAENRFIDException(ex.ToString());
            }
            return result;
        }
            
		/// <summary>
		/// All hide options, range, new EPC length and password are passed unchanged; hideTID is a
		/// byte while the other hide options are bool.
		/// </summary>
		public void Untraceable_EPC_C1G2(CAENRFIDTag Tag, bool u, bool hideEPC, byte hideTID, bool hideUser,
											ushort range, ushort newEPCLen, uint password)
		{
            try 
            {
				MainReader.Untraceable_EPC_C1G2(Name, Tag, u, hideEPC, hideTID, hideUser, range, newEPCLen, password);
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
		}
		/// <summary>
		/// Forwards the challenge bytes, reply length and password and returns the reader's reply
		/// bytes.
		/// </summary>
		public byte[] Authenticate_EPC_C1G2(CAENRFIDTag Tag, bool senRep, bool incRepLen, char csi, byte[] challenge,
											short repLen , uint password)
		{
            try 
            {
				return MainReader.Authenticate_EPC_C1G2(Name, Tag, senRep, incRepLen, csi, challenge, repLen, password);
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
		}
        
        /// <summary>
        /// Accepts only 0 to 15: 15 and 0 pass, while 16 or -1 throw before any call reaches the
        /// reader.
        /// </summary>
        public void SetQ_EPC_C1G2(int Value)
        {
            // This check sits outside the try, so the exception thrown here carries the message "@
            // Invalid parameter" directly instead of a wrapped ToString() text.
            if (Value > 15 || Value < 0) {
                throw new CAENRFIDException("@ Invalid parameter");
            }

            try 
            { 
                MainReader.SetSourceConfiguration(Name, (int)CAENRFIDReader.Config.CONFIG_G2_Q_VALUE, Value); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// Returns the raw number stored under CONFIG_G2_Q_VALUE with no range check.
        /// </summary>
        public int GetQ_EPC_C1G2()
        {
            try 
            { 
                return MainReader.GetSourceConfiguration(Name, (int)CAENRFIDReader.Config.CONFIG_G2_Q_VALUE); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }
        
        /// <summary>
        /// Sends the enum member's integer value; the round trip through GetSession_EPC_C1G2
        /// returns the same member only if its number is 0 to 3.
        /// </summary>
        public void SetSession_EPC_C1G2(CAENRFIDLogicalSourceConstants Value)
        {
            try 
            { 
                MainReader.SetSourceConfiguration(Name, (int)CAENRFIDReader.Config.CONFIG_G2_SESSION, (int)Value); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// Maps the reader's number back to a session member: 0 to S0, 1 to S1, 2 to S2, 3 to S3.
        /// </summary>
        public CAENRFIDLogicalSourceConstants GetSession_EPC_C1G2()
        {
            try 
            { 
                int value = MainReader.GetSourceConfiguration(Name, (int)CAENRFIDReader.Config.CONFIG_G2_SESSION); 
    
                // Any number outside 0 to 3, for example 7 or -1, falls through the switch.
                switch (value)
                {
                    case 0:
                        return CAENRFIDLogicalSourceConstants.EPC_C1G2_SESSION_S0;
                    case 1:
                        return CAENRFIDLogicalSourceConstants.EPC_C1G2_SESSION_S1;
                    case 2:
                        return CAENRFIDLogicalSourceConstants.EPC_C1G2_SESSION_S2;
                    case 3:
                        return CAENRFIDLogicalSourceConstants.EPC_C1G2_SESSION_S3;
                }
    
                // Fallback for unmatched numbers, so an unexpected reply reads as S0 rather than
                // raising an error.
                return CAENRFIDLogicalSourceConstants.EPC_C1G2_SESSION_S0;
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// Sends the enum member's integer value under CONFIG_G2_TARGET.
        /// </summary>
        public void SetTarget_EPC_C1G2(CAENRFIDLogicalSourceConstants Value)
        {
            try 
            { 
                MainReader.SetSourceConfiguration(Name, (int)CAENRFIDReader.Config.CONFIG_G2_TARGET, (int)Value); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// Maps 0 to EPC_C1G2_SESSION_S0 and 1 to EPC_C1G2_SESSION_S1, reusing the session-named
        /// members for the target value.
        /// </summary>
        public CAENRFIDLogicalSourceConstants GetTarget_EPC_C1G2()
        {
            try 
            { 
                int value = MainReader.GetSourceConfiguration(Name, (int)CAENRFIDReader.Config.CONFIG_G2_TARGET); 
    
                switch (value)
                {
                    case 0:
                        return CAENRFIDLogicalSourceConstants.EPC_C1G2_SESSION_S0;
                    case 1:
                        return CAENRFIDLogicalSourceConstants.EPC_C1G2_SESSION_S1;
                }
    
                // Any value other than 0 or 1 is reported as S0.
                return CAENRFIDLogicalSourceConstants.EPC_C1G2_SESSION_S0;
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// Sends the enum member's integer value under CONFIG_G2_SELECTED.
        /// </summary>
        public void SetSelected_EPC_C1G2( CAENRFIDLogicalSourceConstants Value)
        {
            try 
            { 
                MainReader.SetSourceConfiguration(Name, (int)CAENRFIDReader.Config.CONFIG_G2_SELECTED, (int)Value); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// Maps 0 to S0, 2 to S2 and 3 to S3; there is no case for 1.
        /// </summary>
        public CAENRFIDLogicalSourceConstants GetSelected_EPC_C1G2()
        {
            try 
            { 
                int value = MainReader.GetSourceConfiguration(Name, (int)CAENRFIDReader.Config.CONFIG_G2_SELECTED); 
    
                switch (value)
                {
                    case 0:
                        return CAENRFIDLogicalSourceConstants.EPC_C1G2_SESSION_S0;
                    case 2:
                        return CAENRFIDLogicalSourceConstants.EPC_C1G2_SESSION_S2;
                    case 3:
                        return CAENRFIDLogicalSourceConstants.EPC_C1G2_SESSION_S3;
                }
    
                // Unmatched values, including 1, are reported as S2, unlike the other getters,
                // whose fallback is S0.
                return CAENRFIDLogicalSourceConstants.EPC_C1G2_SESSION_S2;
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// Sends the enum member's integer value under CONFIG_ISO18006B_DESB.
        /// </summary>
        public void SetDESB_ISO180006B(CAENRFIDLogicalSourceConstants Value)
        {
            try 
            { 
                MainReader.SetSourceConfiguration(Name, (int)CAENRFIDReader.Config.CONFIG_ISO18006B_DESB, (int)Value); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// Maps 0 to S0 and 1 to S1; any other value falls back to S0.
        /// </summary>
        public CAENRFIDLogicalSourceConstants GetDESB_ISO180006B()
        {
            try 
            { 
                int value = MainReader.GetSourceConfiguration(Name, (int)CAENRFIDReader.Config.CONFIG_ISO18006B_DESB); 
    
                switch (value)
                {
                    case 0:
                        return CAENRFIDLogicalSourceConstants.EPC_C1G2_SESSION_S0;
                    case 1:
                        return CAENRFIDLogicalSourceConstants.EPC_C1G2_SESSION_S1;
                }
    
                return CAENRFIDLogicalSourceConstants.EPC_C1G2_SESSION_S0;
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }
		/// <summary>
		/// Forwards the selection option, address, bit mask and data and returns a single
		/// CAENRFIDTag from the reader.
		/// </summary>
		public CAENRFIDTag GroupSelUnsel(CAENRFIDSelUnselOptions Code, short Address, short BitMask, byte[] Data)
		{
            try 
            { 
                return MainReader.GroupSelUnsel(Name, Code, Address, BitMask, Data); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
		}
        
        /// <summary>
        /// Forwards to the reader's ResetSession with only the source name.
        /// </summary>
        public void ResetSession_EPC_C1G2()
        {
            try 
            { 
                MainReader.ResetSession(Name); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// Both overloads forward the sub-command byte, transmit length, data and expected reply
        /// length unchanged; TxLen is not compared with the Data array here.
        /// </summary>
        public byte[] CustomCommand_EPC_C1G2(CAENRFIDTag Tag, byte SubCmd, short TxLen, byte[] Data, short RxLen)
        {
            try 
            { 
                return MainReader.CustomCMD_EPC_C1G2(Name, Tag, SubCmd, TxLen, Data, RxLen); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }
        
        /// <summary>
        /// Same as the overload above with a password added.
        /// </summary>
        public byte[] CustomCommand_EPC_C1G2(CAENRFIDTag Tag, byte SubCmd, short TxLen, byte[] Data, short RxLen, int Password)
        {
            try 
            { 
                return MainReader.CustomCMD_EPC_C1G2(Name, Tag, SubCmd, TxLen, Data, RxLen, Password); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }
        
        /// <summary>
        /// The NXP_ methods follow the same pattern as the rest: forward name and tag, optionally
        /// with password, and wrap failures.
        /// </summary>
        public void NXP_ReadProtect(CAENRFIDTag Tag)
        {
            try 
            { 
                MainReader.NXP_ReadProtect(Name, Tag); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }
        
        public void NXP_ReadProtect(CAENRFIDTag Tag, int Password)
        {
            try 
            { 
                MainReader.NXP_ReadProtect(Name, Tag, Password); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }
        
        public void NXP_ResetReadProtect(CAENRFIDTag Tag, int Password)
        {
            try 
            { 
                MainReader.NXP_ResetReadProtect(Name, Tag, Password);
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// Passes the EAS flag and password unchanged.
        /// </summary>
        public void NXP_ChangeEAS(CAENRFIDTag Tag, bool EAS, int Password)
        {
            try 
            { 
                MainReader.NXP_ChangeEAS(Name, Tag, EAS, Password); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// Takes no tag from the caller; it builds one locally so the reader method, which requires
        /// a tag argument, can still be called.
        /// </summary>
        public byte[] NXP_EAS_Alarm()
        {
            byte[] result;

            byte[] msk = new byte[1];

            // Constructed from a new one-byte array, length 1 and null; the tag is used only for
            // this call.
            CAENRFIDTag tag = new CAENRFIDTag(msk, 1, null); 

            try 
            { 
                result = MainReader.NXP_EAS_Alarm(Name, tag); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
            
            return result;
        }

        /// <summary>
        /// Still forwards to the reader despite the Obsolete attribute, which marks the member
        /// without blocking it.
        /// </summary>
        [Obsolete ("This method is obsolete and must not be used in any case")]
        public void NXP_Calibrate(CAENRFIDTag Tag)
        {
            try 
            { 
                MainReader.NXP_Calibrate(Name, Tag); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        [Obsolete ("This method is obsolete and must not be used in any case")]
        public void NXP_Calibrate(CAENRFIDTag Tag, int Password)
        {
            try 
            { 
                MainReader.NXP_Calibrate(Name, Tag, Password); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// ConfigWord is passed as an unsigned 16-bit value unchanged.
        /// </summary>
        public void NXP_ChangeConfig(CAENRFIDTag Tag, ushort ConfigWord )
        {
            try 
            { 
                MainReader.NXP_ChangeConfig(Name, Tag, ConfigWord); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        public void NXP_ChangeConfig(CAENRFIDTag Tag, ushort ConfigWord, int Password )
        {
            try 
            { 
                MainReader.NXP_ChangeConfig(Name, Tag, ConfigWord, Password); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// The Hitachi_ methods each come in a pair, with and without a trailing Password,
        /// forwarding all other arguments unchanged.
        /// </summary>
        public void Hitachi_ReadLock(CAENRFIDTag Tag, short Payload)
        {
            try 
            { 
                MainReader.Hitachi_ReadLock(Name, Tag, Payload); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        public void Hitachi_ReadLock(CAENRFIDTag Tag, short Payload, int Password)
        {
            try 
            { 
                MainReader.Hitachi_ReadLock(Name, Tag, Payload, Password); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// Multi-word write: MemBank, Address, Length and Data go to the reader as given.
        /// </summary>
        public void Hitachi_WriteMultipleWords(CAENRFIDTag Tag, short MemBank, short Address, short Length, byte[] Data)
        {
            try 
            { 
                MainReader.Hitachi_WriteMultipleWords(Name, Tag, MemBank, Address, Length, Data); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }
        
        public void Hitachi_WriteMultipleWords(CAENRFIDTag Tag, short MemBank, short Address, short Length, byte[] Data, int Password)
        {
            try 
            { 
                MainReader.Hitachi_WriteMultipleWords(Name, Tag, MemBank, Address, Length, Data, Password); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// UserPassword and Password are separate arguments; only the second overload adds
        /// Password.
        /// </summary>
        public void Hitachi_BlockLock(CAENRFIDTag Tag, byte BlockNum, int UserPassword, byte Payload)
        {
            try 
            { 
                MainReader.Hitachi_BlockLock(Name, Tag, BlockNum, UserPassword, Payload); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        public void Hitachi_BlockLock(CAENRFIDTag Tag, byte BlockNum, int UserPassword, byte Payload, int Password)
        {
            try 
            { 
                MainReader.Hitachi_BlockLock(Name, Tag, BlockNum, UserPassword, Payload, Password); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        public void Hitachi_BlockReadLock(CAENRFIDTag Tag, byte BlockNum, int UserPassword, byte Payload)
        {
            try 
            { 
                MainReader.Hitachi_BlockReadLock(Name, Tag, BlockNum, UserPassword, Payload); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        public void Hitachi_BlockReadLock(CAENRFIDTag Tag, byte BlockNum, int UserPassword, byte Payload, int Password)
        {
            try 
            { 
                MainReader.Hitachi_BlockReadLock(Name, Tag, BlockNum, UserPassword, Payload, Password); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// Returns the reader's reply bytes without decoding them.
        /// </summary>
        public byte[] Hitachi_GetSystemInformation(CAENRFIDTag Tag)
        {
            try 
            { 
                byte[] cmdResult = MainReader.Hitachi_GetSystemInformation(Name, Tag); 
                return cmdResult;
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        public byte[] Hitachi_GetSystemInformation(CAENRFIDTag Tag, int Password)
        {
            try 
            { 
                byte[] cmdResult = MainReader.Hitachi_GetSystemInformation(Name, Tag, Password); 
                return cmdResult;
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// Level and LevelLock are forwarded unchanged.
        /// </summary>
        public void Hitachi_SetAttenuate(CAENRFIDTag Tag, byte Level, bool LevelLock)
        {
            try 
            { 
                MainReader.Hitachi_SetAttenuate(Name, Tag, Level, LevelLock); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }
        public void Hitachi_SetAttenuate(CAENRFIDTag Tag, byte Level, bool LevelLock, int Password)
        {
            try 
            { 
                MainReader.Hitachi_SetAttenuate(Name, Tag, Level, LevelLock, Password);  
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// The Fujitsu_ methods also come in pairs, with and without a trailing Password.
        /// </summary>
        public void Fujitsu_Refresh(CAENRFIDTag Tag, byte Option)
        {
            try 
            { 
                MainReader.Fujitsu_Refresh(Name, Tag, Option);
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        public void Fujitsu_Refresh(CAENRFIDTag Tag, byte Option, int Password)
        {
            try 
            { 
                MainReader.Fujitsu_Refresh(Name, Tag, Option, Password);  
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// Forwards bank, word pointer, payload and user password unchanged.
        /// </summary>
        public void Fujitsu_ChgWordLock(CAENRFIDTag Tag, byte MemBank, short WordPtr, byte Payload, int UserPassword)
        {
            try 
            { 
                MainReader.Fujitsu_ChgWordLock(Name, Tag, MemBank, WordPtr, Payload, UserPassword);
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        public void Fujitsu_ChgWordLock(CAENRFIDTag Tag, byte MemBank, short WordPtr, byte Payload, int UserPassword, int Password)
        {
            try 
            { 
                MainReader.Fujitsu_ChgWordLock(Name, Tag, MemBank, WordPtr, Payload, UserPassword, Password);  
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }
        
        /// <summary>
        /// Payload is an int here, while Fujitsu_ChgWordLock takes a byte payload.
        /// </summary>
        public void Fujitsu_ChgBlockLock(CAENRFIDTag Tag, byte BlockGroupPtr, int Payload, int UserPassword)
        {
            try 
            { 
                MainReader.Fujitsu_ChgBlockLock(Name, Tag, BlockGroupPtr, Payload, UserPassword); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        public void Fujitsu_ChgBlockLock(CAENRFIDTag Tag, byte BlockGroupPtr, int Payload, int UserPassword, int Password)
        {
            try 
            { 
                MainReader.Fujitsu_ChgBlockLock(Name, Tag, BlockGroupPtr, Payload, UserPassword, Password);  
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// Returns the reader's raw reply for the given block group.
        /// </summary>
        public byte[] Fujitsu_ReadBlockLock(CAENRFIDTag Tag, byte BlockGroupPtr)
        {
            try 
            { 
                return MainReader.Fujitsu_ReadBlockLock(Name, Tag, BlockGroupPtr); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        public byte[] Fujitsu_ReadBlockLock(CAENRFIDTag Tag, byte BlockGroupPtr, int Password)
        {
            try 
            { 
                return MainReader.Fujitsu_ReadBlockLock(Name, Tag, BlockGroupPtr, Password); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }
        
        /// <summary>
        /// Forwards the new and old passwords in that order.
        /// </summary>
        public void Fujitsu_ChgBlockGroupPassword(CAENRFIDTag Tag, byte BlockGroupPtr, int NewPassword, int OldPassword)
        {
            try 
            { 
                MainReader.Fujitsu_ChgBlockGroupPassword(Name, Tag, BlockGroupPtr, NewPassword, OldPassword); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        public void Fujitsu_ChgBlockGroupPassword(CAENRFIDTag Tag, byte BlockGroupPtr, int NewPassword, int OldPassword, int Password)
        {
            try 
            { 
                MainReader.Fujitsu_ChgBlockGroupPassword(Name, Tag, BlockGroupPtr, NewPassword, OldPassword, Password);  
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }
        
        /// <summary>
        /// Returns a single status byte from the reader, not the written data.
        /// </summary>
        public byte Fujitsu_BurstWrite(CAENRFIDTag Tag, byte MemBank, short Address, byte Length, byte[] Data)
        {
            try 
            { 
                return MainReader.Fujitsu_BurstWrite(Name, Tag, MemBank, Address, Length, Data); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        public byte Fujitsu_BurstWrite(CAENRFIDTag Tag, byte MemBank, short Address, byte Length, byte[] Data, int Password)
        {
            try 
            { 
                return MainReader.Fujitsu_BurstWrite(Name, Tag, MemBank, Address, Length, Data, Password); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// Like BurstWrite, returns the reader's one-byte result.
        /// </summary>
        public byte Fujitsu_BurstErase(CAENRFIDTag Tag, byte MemBank, short Address, byte Length)
        {
            try 
            { 
                return MainReader.Fujitsu_BurstErase(Name, Tag, MemBank, Address,  Length); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        public byte Fujitsu_BurstErase(CAENRFIDTag Tag, byte MemBank, short Address, byte Length, int Password)
        {
            try 
            { 
                return MainReader.Fujitsu_BurstErase(Name, Tag, MemBank, Address,  Length, Password); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// Returns the reader's UID bytes unchanged.
        /// </summary>
        public byte[] EM4325_GetUID(CAENRFIDTag Tag)
        {
            try 
            { 
                return MainReader.EM4325_GetUID(Name, Tag); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        public byte[] EM4325_GetUID(CAENRFIDTag Tag, int Password)
        {
            try 
            { 
                return MainReader.EM4325_GetUID(Name, Tag, Password); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// UID, Sensor and UTC are ref arrays passed straight through, so arrays the reader assigns
        /// reach the caller's variables; if the reader throws, whatever it assigned before failing
        /// stays in place.
        /// </summary>
        public void EM4325_GetSensorData(CAENRFIDTag Tag, bool UIDEnable, ref byte[] UID, bool NewSample, ref byte[] Sensor, ref byte[] UTC)
        {
            try 
            { 
                MainReader.EM4325_GetSensorData(Name, Tag, UIDEnable, ref UID, NewSample, ref Sensor, ref UTC);
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// Forwards the SPI configuration byte, command bytes and expected slave reply length.
        /// </summary>
        public byte[] EM4325_SendSPI(CAENRFIDTag Tag, byte SPIConfig, byte[] SPICmd, int SlaveSPILength)
        {
            try 
            { 
                return MainReader.EM4325_SendSPI(Name, Tag, SPIConfig, SPICmd, SlaveSPILength); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        public byte[] EM4325_SendSPI(CAENRFIDTag Tag, byte SPIConfig, byte[] SPICmd, int SlaveSPILength, int Password)
        {
            try 
            { 
                return MainReader.EM4325_SendSPI(Name, Tag, SPIConfig, SPICmd, SlaveSPILength, Password); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }
        
        /// <summary>
        /// Only a password overload exists for this command.
        /// </summary>
        public void EM4325_ResetAlarms(CAENRFIDTag Tag, int Password)
        {
            try 
            { 
                MainReader.EM4325_ResetAlarms(Name, Tag, Password);  
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// The only reader call in the class that does not pass this source's name, so it is not
        /// tied to this source.
        /// </summary>
        public void ISO180006C_BroadcastSync(byte[] UTC)
        {
            try 
            { 
                MainReader.ISO180006C_BroadcastSync(UTC); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// The SL900A_ methods forward to reader methods prefixed IDS_SL900A_, passing DelayTime
        /// and ApplicationData unchanged.
        /// </summary>
        public void SL900A_Initialize(CAENRFIDTag Tag, ushort DelayTime, ushort ApplicationData)
        {
            try 
            { 
                MainReader.IDS_SL900A_Initialize(Name, Tag, DelayTime, ApplicationData); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// Forwards to IDS_SL900A_SetLog with the 32-bit log mode unchanged.
        /// </summary>
        public void SL900A_SetLogMode(CAENRFIDTag Tag, uint LogMode)
        {
            try 
            { 
                MainReader.IDS_SL900A_SetLog(Name, Tag, LogMode); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        public void SL900A_StartLog(CAENRFIDTag Tag, uint StartTime)
        {
            try 
            { 
                MainReader.IDS_SL900A_StartLog(Name, Tag, StartTime); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        public void SL900A_EndLog(CAENRFIDTag Tag)
        {
            try 
            { 
                MainReader.IDS_SL900A_EndLog(Name, Tag); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// Returns the reader's raw log-state bytes; the ShelfLife flag is passed through.
        /// </summary>
        public byte[] SL900A_GetLogState(CAENRFIDTag Tag, bool ShelfLife)
        {
            try 
            { 
                return MainReader.IDS_SL900A_GetLogState(Name, Tag, ShelfLife); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// Decodes the first two reply bytes into IDSTagData; the reply must have at least two
        /// bytes, otherwise IndexOutOfRangeException (not caught here) reaches the caller.
        /// </summary>
        public IDSTagData SL900A_GetSensorValue(CAENRFIDTag Tag, byte SensorType)
        {
            IDSTagData sensorData = new IDSTagData();

            try 
            { 
                byte[] cmdResult = MainReader.IDS_SL900A_GetSensorValue(Name, Tag, SensorType); 
                // Bit 7 of the first byte is the error flag, so any byte from 0x80 to 0xFF sets
                // ADError.
                if ((cmdResult[0] & 0x80) != 0)
                {
                    sensorData.ADError = true;
                }
                else
                {
                    sensorData.ADError = false;
                }
                // Bits 6 to 2 of the first byte give a 5-bit value from 0 to 31; for a first byte
                // of 0x8E, 0x8E >> 2 is 0x23 and masking with 0x1F leaves 3.
                sensorData.RangeLimit = (uint) ((cmdResult[0] >> 2) & 0x1F);
                // The low two bits of the first byte are the high part of a 10-bit value from 0 to
                // 1023; with bytes 0x8E and 0x45, (0x8E & 3) << 8 is 512, ORed with 69 gives 581.
                sensorData.SensorValue = ((cmdResult[0] & 0x03u) << 8) | cmdResult[1];

                return sensorData;
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// The limits array is forwarded unchanged; its length is not checked here.
        /// </summary>
        public void SL900A_SetLogLimits(CAENRFIDTag Tag, byte[] LogLimits)
        {
            try 
            { 
                MainReader.IDS_SL900A_SetLogLimits(Name, Tag, LogLimits); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// Returns the reader's raw setup bytes without decoding.
        /// </summary>
        public byte[] SL900A_GetMeasurementSetup(CAENRFIDTag Tag)
        {
            try 
            { 
                return MainReader.IDS_SL900A_GetMeasurementSetup(Name, Tag); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// Returns a ushort from the reader, the same type ORIDAO_Command takes as its handle
        /// argument.
        /// </summary>
        public ushort ORIDAO_Begin(CAENRFIDTag Tag)
        {
            try 
            { 
                return MainReader.Oridao_Begin( Name, Tag); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        public ushort ORIDAO_Begin(CAENRFIDTag Tag, int Password)
        {
            try { 
                return MainReader.Oridao_Begin(Name, Tag, Password); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// Write and reply lengths are given in bits; the handle, write data and lengths are
        /// forwarded unchanged.
        /// </summary>
        public byte[] ORIDAO_Command(CAENRFIDTag Tag, ushort handle, ushort WriteLengthBit, byte[] WriteData, ushort ReplyLengthBit)
        {
            try 
            { 
                return MainReader.Oridao_Command(Name, Tag, handle, WriteLengthBit, WriteData, ReplyLengthBit); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// Forwards name and tag only, with no handle.
        /// </summary>
        public void ORIDAO_End(CAENRFIDTag Tag)
        {
            try 
            { 
                MainReader.Oridao_End(Name, Tag); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }
        /// <summary>
        /// Sends the value unchanged under CONFIG_TID_LENGTH; GetTIDLength reads the same selector
        /// back.
        /// </summary>
        public void SetTIDLength(int Value)
        {
            try 
            { 
                MainReader.SetSourceConfiguration(Name, (int)CAENRFIDReader.Config.CONFIG_TID_LENGTH, Value); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }

        /// <summary>
        /// Returns the raw number stored under CONFIG_TID_LENGTH.
        /// </summary>
        public int GetTIDLength()
        {
            try 
            { 
                return MainReader.GetSourceConfiguration(Name, (int)CAENRFIDReader.Config.CONFIG_TID_LENGTH); 
            }
            catch (CAENRFIDException ex)
            {
                throw new CAENRFIDException(ex.ToString()); 
            }
        }
    }
}
