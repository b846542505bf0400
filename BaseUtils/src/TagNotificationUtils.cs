/*
 * Wraps tag memory reads and writes in bounded retries on RFID exceptions, sending each operation
 * through the tag's own source. A read returns null if every attempt fails. A write splits the
 * data into 2-byte words, writes them one at a time, and rethrows after MAX_RETRY failures on any
 * word. For writes into memory bank 1 past byte address 3, the tag's id is patched word by word.
 * After repeated failures there, an inventory looks the tag up again under its partly rewritten
 * id.
 */
using com.renvolor.RFIDLibrary;
using System;

namespace BaseUtils
{
    public class TagNotificationUtils
    {
        /// <summary>
        /// Retry limit shared by the reads, the writes and the inventory loops, exposed read-only
        /// through MAX_RETRY.
        /// </summary>
        static int _max_retry = 7;

        public static int MAX_RETRY
        {
            get { return _max_retry; }
        }

        /// <summary>
        /// Stops at the first success. After 7 RFID exceptions it returns null. Any other exception
        /// ends the loop at once; since letti is cleared on failure or never assigned, the result
        /// is null then too.
        /// </summary>
        public static byte[] ReadWithRetry(CAENRFIDTag tag, short memory_bank, short address_in_bytes, short length_in_bytes)
        {
            int tentativi = 0;
            bool retry = true;
            byte[] letti = null;
            while (retry)
            {
                try
                {
                    letti = tag.GetSource().ReadTagData_EPC_C1G2(tag, memory_bank, address_in_bytes, length_in_bytes);
                    retry = false;
                }
                catch (CAENRFIDException ce)
                {
                    tentativi++;
                    if (tentativi == MAX_RETRY)
                    {
                        retry = false;
                    }
                    letti = null;
                }
                catch (Exception )
                {
                    retry = false;
                }
            }
            return letti;
        }

        /// <summary>
        /// Same loop as the four-argument overload, but it passes the access password, and only
        /// RFID exceptions are caught, so any other exception reaches the caller.
        /// </summary>
        public static byte[] ReadWithRetry(CAENRFIDTag tag, short MemBank, short Address, short Length, int Password)
        {
            int tentativi = 0;
            byte[] letti = null;
            bool retry = true;
            while (retry)
            {
                try
                {
                    letti = tag.GetSource().ReadTagData_EPC_C1G2(tag, MemBank, Address, Length, Password);
                    retry = false;
                }
                catch (CAENRFIDException ce)
                {
                    tentativi++;
                    if (tentativi == MAX_RETRY)
                    {
                        retry = false;
                    }
                    letti = null;
                }
            }
            return letti;
        }

        public static void WriteWithRetry(CAENRFIDTag tag, short MemBank, short Address, byte[] Value)
        {
            int tentativi = 0;
            bool retry = true;
            byte[] oneWriten = new byte[2];
            byte[] newId = null;
            // Odd-length data gets a trailing zero byte, so 3 bytes {A,B,C} are written as the
            // words {A,B} and {C,0}. Array.Resize creates a new array, which leaves the caller's
            // array unchanged.
            if (Value.Length % 2 == 1)
            {
                Array.Resize(ref Value, Value.Length + 1);
                Value[Value.Length - 1] = 0x0;
            }
            // Each pass writes one word at byte address Address + 2i with its own fresh retry
            // counter.
            for (int i = 0; i < Value.Length / 2; i++)
            {
                retry = true;
                tentativi = 0;
                Array.Copy(Value, i * 2, oneWriten, 0, 2);
                while (retry)
                {
                    try
                    {
                        tag.GetSource().WriteTagData_EPC_C1G2(tag, MemBank, (short)(Address + i * 2), 2, oneWriten);
                        // After each word except the last, in bank 1 past byte 3, the local id
                        // copy is patched at bytes 2i and 2i+1. The tag is then rebuilt so the
                        // next write addresses it by the id it now carries.
                        if ((i * 2) + 1 < tag.GetLength() && MemBank == 1 && Address > 3 && Value.Length > 2 && i < Value.Length / 2 - 1)
                        {
                            newId = tag.GetId();
                            newId.SetValue(oneWriten[0], i * 2);
                            newId.SetValue(oneWriten[1], (i * 2) + 1);
                            tag = new CAENRFIDTag(newId, (short)newId.Length, tag.GetSource());
                        }
                        retry = false;
                    }
                    catch (CAENRFIDException ce)
                    {
                        // From the fourth failure on one word, the tag is looked up again. When 2i
                        // > 2, newId is used as a mask of length 2i - 4 from offset 0. Otherwise
                        // the not-yet-written tail of the id from byte 2i+2 is used. Example: i =
                        // 4 gives a mask length of 4. Because inventoryTries <= MAX_RETRY, up to 8
                        // inventory calls are made.
                        if (tentativi > 2 && MemBank == 1 && Address > 3 && Value.Length > 2 && i <= Value.Length / 2 - 1)
                        {
                            int maskLength;
                            int inventoryTries = 0;
                            CAENRFIDTag[] inventary = null;
                            if ((i * 2) > 2)
                            {
                                maskLength = (i * 2) - 4;
                                while (inventary == null && inventoryTries <= MAX_RETRY)
                                {
                                    inventary = tag.GetSource().InventoryTag(newId, (short)maskLength, 0x0);
                                    inventoryTries++;
                                }
                            }
                            else
                            {
                                while (inventary == null && inventoryTries <= MAX_RETRY)
                                {
                                    byte[] known = new byte[tag.GetId().Length - ((i * 2) + 2)];
                                    Array.Copy(tag.GetId(), (i * 2) + 2, known, 0, known.Length);
                                    inventary = tag.GetSource().InventoryTag(known, (short)known.Length, (short)((i * 2) + 2));
                                    inventoryTries++;
                                }
                            }
                            // The first tag returned by the inventory replaces tag for the next
                            // write attempt.
                            if (inventary != null)
                                tag = inventary[0];
                        }
                        // The counter restarts for each word. The seventh failure on one word
                        // rethrows with 'throw ce', which resets the exception's stack trace to
                        // this point.
                        tentativi++;
                        if (tentativi == MAX_RETRY)
                            throw ce;
                    }
                }
            }
        }

        /// <summary>
        /// Password version of the write above, with the same word split, id patching and inventory
        /// recovery. The password is passed to each word write.
        /// </summary>
        public static void WriteWithRetry(CAENRFIDTag tag, short MemBank, short Address, byte[] Value, int Password)
        {
            
            int tentativi = 0;
            bool retry = true;
            byte[] oneWriten = new byte[2];
            byte[] newId = null;

            if (Value.Length % 2 == 1)
            {
                Array.Resize(ref Value, Value.Length + 1);
                Value[Value.Length - 1] = 0x0;
            }
            for (int i = 0; i < Value.Length / 2; i++)
            {
                retry = true;
                tentativi = 0;
                Array.Copy(Value, i * 2, oneWriten, 0, 2);
                while (retry)
                {
                    try
                    {
                        tag.GetSource().WriteTagData_EPC_C1G2(tag, MemBank, (short)(Address + i * 2), 2, oneWriten, Password);
                        if ((i * 2) + 1 < tag.GetLength() && MemBank == 1 && Address > 3 && Value.Length > 2 && i < Value.Length / 2 - 1)
                        {
                            newId = tag.GetId();
                            newId.SetValue(oneWriten[0], i * 2);
                            newId.SetValue(oneWriten[1], (i * 2) + 1);
                            tag = new CAENRFIDTag(newId, (short)newId.Length, tag.GetSource());
                        }
                        retry = false;
                    }
                    catch (CAENRFIDException ce)
                    {
                        if (tentativi > 2 && MemBank == 1 && Address > 3 && Value.Length > 2 && i <= Value.Length / 2 - 1)
                        {
                            int maskLength;
                            int inventoryTries = 0;
                            CAENRFIDTag[] inventary = null;
                            if ((i * 2) > 2)
                            {
                                maskLength = (i * 2) - 4;
                                while (inventary == null && inventoryTries <= MAX_RETRY)
                                {
                                    inventary = tag.GetSource().InventoryTag(newId, (short)maskLength, 0x0);
                                    inventoryTries++;
                                }
                            }
                            else
                            {
                                while (inventary == null && inventoryTries <= MAX_RETRY)
                                {
                                    byte[] known = new byte[tag.GetId().Length - ((i * 2) + 2)];
                                    Array.Copy(tag.GetId(), (i * 2) + 2, known, 0, known.Length);
                                    inventary = tag.GetSource().InventoryTag(known, (short)known.Length, (short)((i * 2) + 2));
                                    inventoryTries++;
                                }
                            }
                            if (inventary != null)
                                tag = inventary[0];
                        }
                        tentativi++;
                        if (tentativi == MAX_RETRY)
                            throw ce;
                    }
                }
            }
        }
    }
}
