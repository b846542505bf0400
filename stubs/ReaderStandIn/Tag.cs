// Stand-in for the UHF RFID reader device: one simulated EPC Class 1 Gen 2 tag and its memory.
using System;
using System.Collections.Generic;

namespace ReaderStandIn
{
    public class SimTag
    {
        public const int RESERVED = 0, EPC = 1, TID = 2, USER = 3;
        // Lock fields in the order of the Gen2 lock payload, from bit 9..8 (kill password) down to 1..0 (user).
        public const int KILL_FIELD = 0, ACCESS_FIELD = 1, EPC_FIELD = 2, TID_FIELD = 3, USER_FIELD = 4;

        /// <summary>
        /// Bank memories addressed in bytes: reserved holds the kill then the access password; the EPC
        /// bank holds CRC, PC and the EPC, whose length is the PC's top five bits in words.
        /// </summary>
        public byte[][] Banks = new byte[4][];
        // Two-bit lock state per field: 0 open, 1 permanently open, 2 password only, 3 never writable.
        public int[] LockState = new int[5];
        public bool Killed;
        public HashSet<string> ReadPoints = new HashSet<string>();
        public short Rssi;
        public byte[] Xpc = new byte[4];
        // Control word of the Untraceable command: 0x20 hides the EPC, 0x04 hides user memory.
        public short Untraceable;
        // Flags and values the tag-specific custom commands set, keyed by sub-command.
        public Dictionary<int, byte[]> Custom = new Dictionary<int, byte[]>();
        // Bit per block of 8 bytes, per bank, set by block permalock.
        public Dictionary<int, HashSet<int>> Permalocked = new Dictionary<int, HashSet<int>>();

        public SimTag(byte[] epc, byte[] tid, uint killPwd, uint accessPwd, int userBytes, short rssi, params string[] readPoints)
        {
            Banks[RESERVED] = new byte[8];
            PutUInt(Banks[RESERVED], 0, killPwd);
            PutUInt(Banks[RESERVED], 4, accessPwd);
            Banks[EPC] = new byte[4 + 62];
            Array.Copy(epc, 0, Banks[EPC], 4, epc.Length);
            int pc = ((epc.Length + 1) / 2) << 11;
            Banks[EPC][2] = (byte)(pc >> 8);
            Banks[EPC][3] = (byte)pc;
            Banks[TID] = (byte[])tid.Clone();
            Banks[USER] = new byte[userBytes];
            Rssi = rssi;
            foreach (string rp in readPoints) ReadPoints.Add(rp);
        }

        public static void PutUInt(byte[] b, int at, uint v)
        {
            b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
        }
        public static uint GetUInt(byte[] b, int at)
        {
            return (uint)((b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3]);
        }

        public uint KillPassword { get { return GetUInt(Banks[RESERVED], 0); } }
        public uint AccessPassword { get { return GetUInt(Banks[RESERVED], 4); } }
        public byte[] Pc { get { return new byte[] { Banks[EPC][2], Banks[EPC][3] }; } }

        /// <summary>
        /// The EPC as the tag backscatters it: as many words as its PC says (zeros when hidden).
        /// </summary>
        public byte[] Epc
        {
            get
            {
                int len = Math.Min((Banks[EPC][2] >> 3) * 2, Banks[EPC].Length - 4);
                byte[] e = new byte[len];
                if ((Untraceable & 0x20) == 0)
                    Array.Copy(Banks[EPC], 4, e, 0, len);
                return e;
            }
        }

        /// <summary>
        /// The lock field that guards a byte range of a bank.
        /// </summary>
        public static int FieldOf(int bank, int address)
        {
            if (bank == RESERVED) return address < 4 ? KILL_FIELD : ACCESS_FIELD;
            return bank == EPC ? EPC_FIELD : bank == TID ? TID_FIELD : USER_FIELD;
        }

        /// <summary>
        /// Whether the tag reaches the secured state: a zero access password lets it in, otherwise the
        /// password given must match.
        /// </summary>
        public bool Secured(uint? password)
        {
            return AccessPassword == 0 || (password.HasValue && password.Value == AccessPassword);
        }

        /// <summary>
        /// Reads bytes of a bank; returns the status code of the outcome.
        /// </summary>
        public short Read(int bank, int address, int count, uint? password, out byte[] data)
        {
            data = null;
            if (bank < 0 || bank > 3 || address < 0 || count < 0 || address + count > Banks[bank].Length)
                return 205;
            if (password.HasValue && !Secured(password))
                return 209;
            // Passwords are read-locked by their own lock fields.
            if (bank == RESERVED)
                for (int a = address; a < address + count; a++)
                {
                    int st = LockState[FieldOf(bank, a)];
                    if (st == 3 || (st == 2 && !Secured(password)))
                        return 209;
                }
            data = new byte[count];
            if (!(bank == USER && (Untraceable & 0x04) != 0))
                Array.Copy(Banks[bank], address, data, 0, count);
            return 0;
        }

        public short Write(int bank, int address, byte[] value, uint? password)
        {
            if (bank < 0 || bank > 3 || address < 0 || address + value.Length > Banks[bank].Length)
                return 205;
            if (password.HasValue && !Secured(password))
                return 209;
            for (int a = address; a < address + value.Length; a++)
            {
                int st = LockState[FieldOf(bank, a)];
                HashSet<int> blocks;
                if (st == 3 || (st == 2 && !Secured(password)))
                    return 209;
                if (Permalocked.TryGetValue(bank, out blocks) && blocks.Contains(a / 8))
                    return 209;
            }
            Array.Copy(value, 0, Banks[bank], address, value.Length);
            return 0;
        }

        /// <summary>
        /// Applies a 20-bit lock payload: mask bits 19..10 choose the fields, action bits 9..0 set
        /// them. A permanently locked field cannot change, and locking needs the secured state.
        /// </summary>
        public short Lock(int payload, uint? password)
        {
            if (!Secured(password))
                return 209;
            int[] next = (int[])LockState.Clone();
            for (int f = 0; f < 5; f++)
            {
                int shift = 8 - 2 * f;
                if (((payload >> (10 + shift)) & 3) == 0)
                    continue;
                int action = (payload >> shift) & 3;
                if ((LockState[f] & 1) == 1 && action != LockState[f])
                    return 209;
                next[f] = action;
            }
            LockState = next;
            return 0;
        }

        public short Kill(uint password)
        {
            if (KillPassword == 0 || password != KillPassword)
                return 213;
            Killed = true;
            return 0;
        }
    }
}
