// Stand-in for the UHF RFID reader device. It is not the reader: it keeps a reader's settings and
// a population of simulated tags, and answers the library's commands from that state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ReaderStandIn
{
    /// <summary>
    /// Serves the library's commands over TCP from in-memory state guarded by Sync, which the
    /// console loop also takes. Start accepts loopback connections and hands each one to a
    /// Connection on its own background thread. Handle runs each request under Sync and passes it
    /// to Dispatch. Dispatch answers reader, GPIO, source and inventory commands itself and sends
    /// everything else to TagCommand, which routes trigger and channel commands to Notify,
    /// sub-commands of command 168 to Custom, and answers 127 to anything it does not know. An
    /// exception becomes status 128 with an empty reply, a negative status (command 147) sends no
    /// reply at all, and each inventory Round appends its reads to Buffer, dropping the oldest past
    /// 1000 entries.
    /// </summary>
    public class Reader
    {
        public static readonly string[] SourceNames = { "Source_0", "Source_1", "Source_2", "Source_3" };
        public static readonly string[] ReadPointNames = { "Ant0", "Ant1", "Ant2", "Ant3" };

        public string Model = "Simulator";
        public string Serial = "SN0001";
        public string Firmware = "StandIn-1.0";
        public readonly object Sync = new object();

        public List<SimTag> Tags = new List<SimTag>();
        public Dictionary<string, HashSet<string>> Sources = new Dictionary<string, HashSet<string>>();
        public Dictionary<string, Dictionary<int, int>> SourceConfig = new Dictionary<string, Dictionary<int, int>>();
        public Dictionary<string, float> Vswr = new Dictionary<string, float>();
        // GPIO 6 and 7 are the reader's fixed outputs (direction bits set), as its capability file says.
        public int Power = 316, MaxPower = 1000, Protocol = 3, IOValue, IODirection = 0xC0, AdminPassword, BatteryLevel = 87;
        public short BitRate = 3, Regulation, Channel, LbtMode, Desb, EventMode, Q = 4, ReaderOptions, RfOn = 1, TerminalType;
        public string DateTime, IPAddress = "", NetMask = "", Gateway = "", Display = "";
        public int[] Rs232 = new int[5];
        public bool LoggedIn, TriggerPressed;
        public int AbortsSeen;
        public byte[] Utc = new byte[4];
        public List<object[]> Buffer = new List<object[]>();
        public Dictionary<string, string> Triggers = new Dictionary<string, string>();
        public Dictionary<string, string> Channels = new Dictionary<string, string>();
        public HashSet<string> Links = new HashSet<string>();
        private int _oridao_handle;
        private TcpListener _listener;

        /// <summary>
        /// A reader with four sources (Source_0 holding Ant0) and six tags on its four read points.
        /// </summary>
        public Reader()
        {
            foreach (string s in SourceNames)
            {
                Sources[s] = new HashSet<string>();
                SourceConfig[s] = new Dictionary<int, int>();
            }
            Sources["Source_0"].Add("Ant0");
            for (int i = 0; i < ReadPointNames.Length; i++)
                Vswr[ReadPointNames[i]] = 1.8f + 0.4f * i;
            AddTag("E20000000000000000000001", 0x11111111, 0, -52, "Ant0");
            AddTag("E20000000000000000000002", 0x22222222, 0, -61, "Ant0");
            AddTag("E20000000000000000000003", 0x33333333, 0, -48, "Ant1");
            AddTag("300833B2DDD9014000000004", 0x44444444, 0, -57, "Ant1");
            AddTag("300833B2DDD9014000000005", 0x55555555, 0, -66, "Ant2");
            AddTag("300833B2DDD9014000000006", 0x66666666, 0, -70, "Ant3");
        }

        public SimTag AddTag(string epcHex, uint killPwd, uint accessPwd, short rssi, params string[] readPoints)
        {
            byte[] epc = Hex(epcHex);
            byte[] tid = Hex("E2801105200000" + epcHex.Substring(epcHex.Length - 10));
            SimTag t = new SimTag(epc, tid, killPwd, accessPwd, 32, rssi, readPoints);
            lock (Sync) Tags.Add(t);
            return t;
        }

        public static byte[] Hex(string s)
        {
            byte[] b = new byte[s.Length / 2];
            for (int i = 0; i < b.Length; i++)
                b[i] = Convert.ToByte(s.Substring(2 * i, 2), 16);
            return b;
        }

        /// <summary>
        /// Listens on 127.0.0.1 (port 0 takes a free one) and returns the port.
        /// </summary>
        public int Start(int port)
        {
            _listener = new TcpListener(System.Net.IPAddress.Loopback, port);
            _listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        TcpClient c = _listener.AcceptTcpClient();
                        c.NoDelay = true;
                        Thread t = new Thread(() => new Connection(this, c).Run());
                        t.IsBackground = true;
                        t.Start();
                    }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
            return ((IPEndPoint)_listener.LocalEndpoint).Port;
        }

        public void Stop()
        {
            if (_listener != null) _listener.Stop();
        }

        /// <summary>
        /// One inventory round on a source: every live tag seen by one of its read points, once per
        /// read point, when it matches the mask.
        /// </summary>
        public List<KeyValuePair<SimTag, string>> Round(string source, int bank, byte[] mask, int maskBytes, int position)
        {
            List<KeyValuePair<SimTag, string>> reads = new List<KeyValuePair<SimTag, string>>();
            foreach (string rp in ReadPointNames)
            {
                if (!Sources[source].Contains(rp))
                    continue;
                foreach (SimTag t in Tags)
                {
                    if (t.Killed || !t.ReadPoints.Contains(rp))
                        continue;
                    byte[] mem = bank < 0 ? t.Epc : t.Banks[bank];
                    bool match = maskBytes <= 0 || mask == null ||
                        (position + maskBytes <= mem.Length && maskBytes <= mask.Length &&
                         Enumerable.Range(0, maskBytes).All(i => mem[position + i] == mask[i]));
                    if (match)
                        reads.Add(new KeyValuePair<SimTag, string>(t, rp));
                }
            }
            foreach (var r in reads)
            {
                Buffer.Add(new object[] { source, r.Value, System.DateTime.Now, r.Key.Epc });
                if (Buffer.Count > 1000) Buffer.RemoveAt(0);
            }
            return reads;
        }

        /// <summary>
        /// The round an inventory request asks for: its optional bank, mask length, mask and position.
        /// </summary>
        public List<KeyValuePair<SimTag, string>> Round(Request r, string source)
        {
            Avp bankAvp = r.Get(113), lenAvp = r.Get(80), posAvp = r.Get(78), maskAvp = r.Get(17);
            return Round(source, bankAvp == null ? -1 : bankAvp.Short, maskAvp == null ? null : maskAvp.Value,
                lenAvp == null ? 0 : lenAvp.Short, posAvp == null ? 0 : posAvp.Short);
        }

        /// <summary>
        /// Writes one read in the layout the flags of command 19 ask for: full records carry source,
        /// read point, time, protocol, length and ID; compact ones the ID alone.
        /// </summary>
        public static void WriteRead(AvpWriter w, string source, SimTag t, string rp, int flag, bool withProtocol = true)
        {
            byte[] epc = t.Epc;
            if ((flag & 0x08) == 0)
            {
                w.Text(251, source).Text(34, rp).Date(16, System.DateTime.Now);
                if (withProtocol) w.Short(18, 3);
                w.Short(15, (short)epc.Length);
            }
            w.Data(17, epc);
            if ((flag & 0x01) != 0) w.Short(122, t.Rssi);
            if ((flag & 0x10) != 0) w.Short(80, (short)t.Banks[SimTag.TID].Length).Data(77, t.Banks[SimTag.TID]);
            if ((flag & 0x40) != 0) w.Data(124, t.Xpc);
            if ((flag & 0x100) != 0) w.Data(125, t.Pc);
        }

        /// <summary>
        /// The live tag on the source whose EPC is the request's ID, or, for the masked forms (bank,
        /// bit position, bit length and mask first), the first one whose bank matches the mask.
        /// </summary>
        public SimTag Target(Request r, string source)
        {
            List<SimTag> live = Tags.Where(t => !t.Killed && t.ReadPoints.Overlaps(Sources[source])).ToList();
            Avp id = r.Get(17);
            if (id == null)
                return live.FirstOrDefault();
            if (r.Avps.Count > 1 && r.Avps[1].Type == 113)
            {
                int bank = r.Get(113).Short, pos = r.Get(78).Short, bits = r.Get(15).Short;
                return live.FirstOrDefault(t => bank >= 0 && bank < 4 && pos + bits <= t.Banks[bank].Length * 8 &&
                    Enumerable.Range(0, bits).All(i => Bit(t.Banks[bank], pos + i) == Bit(id.Value, i)));
            }
            return live.FirstOrDefault(t => t.Epc.SequenceEqual(id.Value));
        }

        private static int Bit(byte[] b, int i)
        {
            return i / 8 < b.Length ? (b[i / 8] >> (7 - i % 8)) & 1 : -1;
        }

        /// <summary>
        /// Answers one request. Returns the reply attributes (status last), or null when the command
        /// gets no reply.
        /// </summary>
        public AvpWriter Handle(Request r)
        {
            AvpWriter w = new AvpWriter();
            short status;
            lock (Sync)
            {
                try
                {
                    status = Dispatch(r, w);
                }
                catch (Exception)
                {
                    w = new AvpWriter();
                    status = 128;
                }
            }
            return status < 0 ? null : w.Status(status);
        }

        private short Dispatch(Request r, AvpWriter w)
        {
            Avp src = r.Get(251);
            string source = src == null ? null : src.Text;
            if (source != null && !Sources.ContainsKey(source))
                return 104;
            Avp rpAvp = r.Get(34);
            string rp = rpAvp == null ? null : rpAvp.Text;
            if (rp != null && !ReadPointNames.Contains(rp))
                return 123;
            Avp pwdAvp = r.Get(115);
            uint? pwd = pwdAvp == null ? (uint?)null : (uint)pwdAvp.Int;
            SimTag tag;
            byte[] data;
            switch (r.Command)
            {
                // Reader identity and settings.
                case 158: w.Text(118, Model + " " + Serial); return 0;
                case 124: w.Text(92, Firmware); return 0;
                case 115: w.Int(82, Power); return 0;
                case 100:
                    if (r.Get(150).Int < 0 || r.Get(150).Int > MaxPower) return 183;
                    Power = r.Get(150).Int; return 0;
                case 121: w.Int(84, Protocol); return 0;
                case 116: Protocol = r.Get(84).Int; return 0;
                case 129: w.Short(81, BitRate); return 0;
                case 114: BitRate = r.Get(81).Short; return 0;
                case 162: w.Short(119, Regulation); return 0;
                case 161: Regulation = r.Get(119).Short; return 0;
                case 164: w.Short(120, Channel); return 0;
                case 163: Channel = r.Get(120).Short; return 0;
                case 160: w.Short(87, LbtMode); return 0;
                case 159: LbtMode = r.Get(87).Short; return 0;
                case 125: w.Short(93, Desb); return 0;
                case 123: Desb = r.Get(91).Short; return 0;
                case 146: w.Short(110, EventMode); return 0;
                case 145: EventMode = r.Get(110).Short; return 0;
                case 156: w.Short(117, Q); return 0;
                case 155: Q = r.Get(117).Short; return 0;
                case 170: ReaderOptions = r.Get(123).Short; return 0;
                case 132: DateTime = r.Get(101).Text; return 0;
                case 122: IPAddress = r.Get(88).Text; NetMask = r.Get(89).Text; Gateway = r.Get(90).Text; return 0;
                case 131: for (int i = 0; i < 5; i++) Rs232[i] = r.Get((short)(96 + i)).Int; return 0;
                case 128: RfOn = r.Get(95).Short; return 0;
                case 172:
                    if (!LoggedIn && AdminPassword != 0) return 212;
                    AdminPassword = r.Get(115).Int; return 0;
                case 173:
                    LoggedIn = r.Get(115).Int == AdminPassword;
                    return (short)(LoggedIn ? 0 : 212);
                case 174: LoggedIn = false; return 0;
                case 182: w.Int(128, BatteryLevel); return 0;
                case 181: TerminalType = r.Get(127).Short; Display = System.Text.Encoding.ASCII.GetString(r.Get(77).Value); return 0;
                case 147: return -1;
                // GPIO registers.
                case 134: w.Int(105, IOValue); return 0;
                case 135: IOValue = r.Get(105).Int; return 0;
                case 137: w.Int(105, IODirection); return 0;
                case 136: IODirection = r.Get(105).Int; return 0;
                // Read points and sources.
                case 118:
                    float v = Vswr[rp];
                    w.Int(86, v < 1.5f ? 0 : v < 2.5f ? 1 : 2); return 0;
                case 180:
                    // Matching halves the mismatch each time it runs.
                    Vswr[rp] = 1f + (Vswr[rp] - 1f) / 2f;
                    w.Float(83, Vswr[rp]); return 0;
                case 95: Sources[source].Add(rp); return 0;
                case 96: return (short)(Sources[source].Remove(rp) ? 0 : 123);
                case 120: w.Short(87, (short)(Sources[source].Contains(rp) ? 1 : 0)); return 0;
                case 138: SourceConfig[source][r.Get(106).Int] = r.Get(107).Int; return 0;
                case 139:
                    int cv;
                    SourceConfig[source].TryGetValue(r.Get(106).Int, out cv);
                    w.Int(107, cv); return 0;
                case 165: return 0;
                // Inventory.
                case 18:
                case 19:
                    Avp flagAvp = r.Get(103);
                    foreach (var read in Round(r, source))
                        WriteRead(w, source, read.Key, read.Value, flagAvp == null ? 0 : flagAvp.Short, r.Command == 19);
                    return 0;
                case 176:
                    int from = r.Has(130) ? r.Get(130).Int : 0;
                    int count = r.Has(129) ? r.Get(129).Int : Buffer.Count;
                    foreach (object[] b in Buffer.Skip(from).Take(count))
                        w.Text(251, (string)b[0]).Text(34, (string)b[1]).Date(16, (DateTime)b[2]).Short(18, 3)
                         .Short(15, (short)((byte[])b[3]).Length).Data(17, (byte[])b[3]);
                    return 0;
                case 183: w.Int(129, Buffer.Count); return 0;
                case 184: Buffer.Clear(); return 0;
                case 133:
                    // ISO 18000-6B group select: the first tag whose user memory at the address matches.
                    data = r.Get(77).Value;
                    int addr = r.Get(78).Short;
                    tag = Tags.FirstOrDefault(t => !t.Killed && t.ReadPoints.Overlaps(Sources[source]) &&
                        addr + data.Length <= t.Banks[SimTag.USER].Length &&
                        Enumerable.Range(0, data.Length).All(i => t.Banks[SimTag.USER][addr + i] == data[i]));
                    if (tag == null) return 202;
                    w.Data(17, tag.Banks[SimTag.TID].Take(8).ToArray()); return 0;
            }
            return TagCommand(r, w, source, pwd);
        }

        private short TagCommand(Request r, AvpWriter w, string source, uint? pwd)
        {
            byte[] data;
            short st;
            switch (r.Command)
            {
                case 73: case 74: case 83: case 84: case 140: case 141: case 63: case 64: case 65: case 66:
                case 93: case 94: case 119: case 142: case 143: case 144: case 167: case 169:
                    return Notify(r, w, source);
            }
            if (r.Command == 168 && source == null)
            {
                // A broadcast sync reaches every tag: it only sets the time they log against.
                Utc = r.Get(77).Value;
                return 0;
            }
            if (r.Command == 168 && r.Get(121).Value[0] == 0x10)
            {
                // The EAS alarm is a broadcast: any tag on the source with its EAS bit set answers.
                SimTag alarmed = Tags.FirstOrDefault(t => !t.Killed && t.ReadPoints.Overlaps(Sources[source]) && Kept(t, 0x0F, 2)[1] == 1);
                if (alarmed == null) return 202;
                w.Data(77, alarmed.Banks[SimTag.TID].Reverse().Take(8).ToArray());
                return 0;
            }
            if (r.Command == 0x9A || r.Command == 0x9D)
            {
                SimTag first = Target(r, source);
                if (first == null) return 202;
                if (r.Command == 0x9D) w.Data(17, first.Epc);
                return 0;
            }
            SimTag tag = Target(r, source);
            if (tag == null)
                return source == null ? (short)127 : (short)202;
            bool masked = r.Avps.Count > 1 && r.Avps[1].Type == 113;
            int n = masked ? 1 : 0;
            switch (r.Command)
            {
                case 150:
                    st = tag.Read(r.Get(113, n).Short, r.Get(78, n).Short, r.Get(80).Short, pwd, out data);
                    if (st == 0) w.Data(77, data);
                    return st;
                case 151:
                    return tag.Write(r.Get(113, n).Short, r.Get(78, n).Short, r.Get(77).Value, pwd);
                case 152: return tag.Lock(r.Get(114).Int, pwd);
                case 153: return tag.Kill(pwd ?? 0);
                case 149:
                    // NSI: the low nine bits of the PC.
                    if (!tag.Secured(pwd) && tag.LockState[SimTag.EPC_FIELD] >= 2) return 209;
                    int nsi = r.Get(116).Short & 0x1FF;
                    tag.Banks[SimTag.EPC][2] = (byte)((tag.Banks[SimTag.EPC][2] & 0xFE) | (nsi >> 8));
                    tag.Banks[SimTag.EPC][3] = (byte)nsi;
                    return 0;
                case 177:
                case 178:
                    int bank = r.Get(113).Short, ptr = r.Get(78).Short, range = r.Get(80).Short;
                    if (!tag.Secured(pwd)) return 209;
                    if (!tag.Permalocked.ContainsKey(bank)) tag.Permalocked[bank] = new HashSet<int>();
                    byte[] bits = r.Command == 177 ? r.Get(77).Value : new byte[range * 2];
                    for (int i = 0; i < range * 16; i++)
                    {
                        int block = ptr * 16 + i;
                        if (r.Command == 177 && (bits[i / 8] >> (7 - i % 8) & 1) == 1)
                            tag.Permalocked[bank].Add(block);
                        else if (r.Command == 178 && tag.Permalocked[bank].Contains(block))
                            bits[i / 8] |= (byte)(0x80 >> (i % 8));
                    }
                    if (r.Command == 178) w.Data(77, bits);
                    return 0;
                case 185:
                    if (!tag.Secured(pwd)) return 209;
                    tag.Untraceable = r.Get(131).Short;
                    int newLen = r.Get(15, 1).Short;
                    if (newLen != 0) tag.Banks[SimTag.EPC][2] = (byte)((tag.Banks[SimTag.EPC][2] & 0x07) | (newLen << 3));
                    return 0;
                case 186:
                    byte[] challenge = r.Get(77).Value, tid = tag.Banks[SimTag.TID];
                    byte[] answer = new byte[r.Get(80, 1).Short];
                    for (int i = 0; i < answer.Length; i++)
                        answer[i] = (byte)(challenge[i % challenge.Length] ^ tid[i % tid.Length] ^ (tag.AccessPassword >> (8 * (i % 4))));
                    w.Data(77, answer);
                    return 0;
                // ISO 18000-6B and Class 1 Gen 1 tag memory: the stand-in maps them on user memory.
                case 110:
                    st = tag.Read(SimTag.USER, r.Get(78).Short, r.Get(80).Short, null, out data);
                    if (st == 0) w.Data(77, data);
                    return st;
                case 111:
                case 130:
                    int at = r.Get(78).Short;
                    HashSet<int> byteLocks;
                    if (tag.Permalocked.TryGetValue(-1, out byteLocks) && Enumerable.Range(at, r.Get(77).Value.Length).Any(byteLocks.Contains))
                        return 209;
                    return tag.Write(SimTag.USER, at, r.Get(77).Value, null);
                case 112:
                    if (!tag.Permalocked.ContainsKey(-1)) tag.Permalocked[-1] = new HashSet<int>();
                    tag.Permalocked[-1].Add(r.Get(78).Short);
                    return 0;
                case 126:
                    tag.Banks[SimTag.RESERVED][3] = (byte)r.Get(94).Short;
                    if (r.Get(87).Short != 0) tag.LockState[SimTag.EPC_FIELD] = 3;
                    return 0;
                case 127: return tag.Kill((uint)(r.Get(94).Short & 0xFF));
                case 148:
                    byte[] newId = r.Get(77).Value;
                    Array.Clear(tag.Banks[SimTag.EPC], 4, tag.Banks[SimTag.EPC].Length - 4);
                    Array.Copy(newId, 0, tag.Banks[SimTag.EPC], 4, newId.Length);
                    tag.Banks[SimTag.EPC][2] = (byte)((tag.Banks[SimTag.EPC][2] & 0x07) | (((newId.Length + 1) / 2) << 3));
                    return 0;
                case 168: return Custom(r, w, tag, pwd);
            }
            return 127;
        }

        /// <summary>
        /// The tag-specific sub-commands of command 168, each acting on the tag's memory or on the
        /// values it keeps for them.
        /// </summary>
        private short Custom(Request r, AvpWriter w, SimTag tag, uint? pwd)
        {
            int sub = r.Get(121).Value[0];
            // The reader takes as many payload bytes as the payload length declares.
            byte[] d = r.Get(77) == null ? new byte[0] : r.Get(77).Value.Take(r.Get(80).Short).ToArray();
            int replyLen = r.Get(80, r.Get(77) == null ? 0 : 1).Short;
            byte[] reply = null, kept;
            if (pwd.HasValue && !tag.Secured(pwd))
                return 209;
            short st = 0;
            switch (sub)
            {
                case 0x01: case 0x0B: case 0x0C:
                    // Multiple-word and burst writes carry bank, address and count first; an erase writes zeros.
                    byte[] value = sub == 0x0C ? new byte[d[3]] : d.Skip(4).Take(d[3]).ToArray();
                    st = tag.Write(d[0], (d[1] << 8) | d[2], value, pwd);
                    if (st == 0 && replyLen > 0) reply = new byte[replyLen];
                    break;
                case 0x04:
                    reply = tag.Banks[SimTag.TID].Take(8).Concat(new byte[] { 0, (byte)tag.Banks[SimTag.USER].Length })
                        .Concat(tag.LockState.Select(x => (byte)x)).Concat(new byte[] { Kept(tag, 0x05, 1)[0] }).ToArray();
                    break;
                case 0x05:
                    if (Kept(tag, 0x05, 2)[1] == 1) return 209;
                    tag.Custom[0x05] = d;
                    break;
                case 0x09:
                    reply = Kept(tag, 0x0800 | d[1], 4).Skip(2).ToArray();
                    break;
                case 0x08:
                case 0x0A:
                    // Block group changes need the group password, which starts at zero.
                    uint groupPwd = SimTag.GetUInt(Kept(tag, 0x0A00 | d[1], 4), 0);
                    if (SimTag.GetUInt(d, 6) != groupPwd) return 209;
                    tag.Custom[(sub << 8) | d[1]] = d.Skip(2).Take(4).ToArray();
                    break;
                case 0x0E:
                    if (!pwd.HasValue || pwd.Value != tag.AccessPassword) return 209;
                    tag.Custom.Remove(0x0D);
                    break;
                case 0x11:
                    reply = tag.Banks[SimTag.USER].Concat(new byte[34]).Take(34).ToArray();
                    break;
                case 0x13:
                case 0x14:
                    byte[] uid = tag.Banks[SimTag.TID];
                    byte[] withUid = new byte[] { (byte)uid.Length }.Concat(uid).ToArray();
                    if (sub == 0x13) { reply = withUid; break; }
                    if ((d[0] & 0x02) != 0 || !tag.Custom.ContainsKey(0x14))
                        tag.Custom[0x14] = new byte[] { 0, 0, 0, (byte)(25 + tag.Rssi % 10) };
                    reply = tag.Custom[0x14].Concat(Utc).Concat((d[0] & 0x01) != 0 ? withUid : new byte[0]).ToArray();
                    break;
                case 0x15:
                    reply = Enumerable.Range(0, replyLen).Select(i => d[2 + i % Math.Max(1, (int)d[0])]).ToArray();
                    break;
                case 0x16:
                    tag.Custom.Remove(0x14);
                    break;
                case 0x1A:
                    tag.Custom[0x1A] = d;
                    tag.Custom[0x1B] = new byte[] { 1 };
                    break;
                case 0x1B:
                    tag.Custom[0x1B] = new byte[] { 0 };
                    break;
                case 0x1C:
                    reply = new byte[] { d[1], (byte)(tag.Rssi & 0xFF) };
                    break;
                case 0x1D:
                    reply = Kept(tag, 0x1B, 1).Concat(Kept(tag, 0x1A, 4)).Concat(Kept(tag, 0x19, 4))
                        .Concat(Kept(tag, 0x21, 5)).Concat(Kept(tag, 0x18, 4)).Concat(new byte[2]).Take(replyLen).ToArray();
                    break;
                case 0x22:
                    reply = Kept(tag, 0x1A, 4).Concat(Kept(tag, 0x21, 5)).Concat(Kept(tag, 0x19, 4).Skip(1))
                        .Concat(Kept(tag, 0x18, 4)).ToArray();
                    break;
                case 0x1E:
                    _oridao_handle++;
                    tag.Custom[0x1E] = new byte[] { (byte)(_oridao_handle >> 8), (byte)_oridao_handle };
                    reply = tag.Custom[0x1E];
                    break;
                case 0x1F:
                    if (!tag.Custom.TryGetValue(0x1E, out kept) || kept[0] != d[4] || kept[1] != d[5]) return 212;
                    reply = Enumerable.Range(0, replyLen).Select(i => (byte)(d.Length > 6 ? d[6 + i % (d.Length - 6)] ^ kept[i % 2] : kept[i % 2])).ToArray();
                    break;
                case 0x20:
                    tag.Custom.Remove(0x1E);
                    break;
                case 0x00: case 0x02: case 0x03: case 0x06: case 0x07: case 0x0D: case 0x0F: case 0x12: case 0x18: case 0x19: case 0x21:
                    // Settings the tag keeps; block and word locks are kept per block or word.
                    tag.Custom[sub == 0x02 || sub == 0x03 ? (sub << 8) | d[0] : sub == 0x07 ? (sub << 16) | (d[0] << 8) | d[1] : sub] = d;
                    break;
                default:
                    return 127;
            }
            if (st == 0 && reply != null)
                w.Data(77, reply);
            return st;
        }

        private static byte[] Kept(SimTag tag, int key, int length)
        {
            byte[] v;
            return tag.Custom.TryGetValue(key, out v) ? v.Concat(new byte[length]).Take(length).ToArray() : new byte[length];
        }

        /// <summary>
        /// Triggers, notify channels and their links to sources and to each other.
        /// </summary>
        private short Notify(Request r, AvpWriter w, string source)
        {
            string ch = r.Has(30) ? r.Get(30).Text : null, tr = r.Has(32) ? r.Get(32).Text : null;
            if (ch != null && r.Command != 83 && !Channels.ContainsKey(ch)) return 122;
            if (tr != null && r.Command != 73 && !Triggers.ContainsKey(tr)) return 121;
            switch (r.Command)
            {
                case 73:
                    if (Triggers.ContainsKey(tr)) return 111;
                    Triggers[tr] = r.Get(33).Text; return 0;
                case 83:
                    if (Channels.ContainsKey(ch)) return 100;
                    Channels[ch] = r.Get(31).Text; return 0;
                case 74: Triggers.Remove(tr); Links.RemoveWhere(l => l.Contains(":" + tr + ":") || l.EndsWith(":" + tr)); return 0;
                case 84: Channels.Remove(ch); Links.RemoveWhere(l => l.Contains(":" + ch + ":") || l.EndsWith(":" + ch)); return 0;
                case 140:
                    w.Short(108, (short)Triggers.Count);
                    foreach (string t in Triggers.Keys) w.Text(32, t);
                    return 0;
                case 141:
                    w.Short(109, (short)Channels.Count);
                    foreach (string c in Channels.Keys) w.Text(30, c);
                    return 0;
                case 63: Links.Add("ST:" + source + ":" + tr); return 0;
                case 65: return (short)(Links.Remove("ST:" + source + ":" + tr) ? 0 : 200);
                case 64: Links.Add("CT:" + ch + ":" + tr); return 0;
                case 66: return (short)(Links.Remove("CT:" + ch + ":" + tr) ? 0 : 200);
                case 93: Links.Add("SC:" + source + ":" + ch); return 0;
                case 94: return (short)(Links.Remove("SC:" + source + ":" + ch) ? 0 : 109);
                case 119: w.Short(87, (short)(Links.Contains("SC:" + source + ":" + ch) ? 1 : 0)); return 0;
                case 142: w.Short(87, (short)(Links.Contains("ST:" + source + ":" + tr) ? 1 : 0)); return 0;
                case 143: case 144: w.Short(87, (short)(Links.Contains("CT:" + ch + ":" + tr) ? 1 : 0)); return 0;
                case 169: w.Short(87, (short)(Links.Any(l => l.StartsWith("SC:") && l.EndsWith(":" + ch)) ? 1 : 0)); return 0;
                case 167:
                    // A channel's data: the tags its sources see now, one event per read.
                    foreach (string s in SourceNames.Where(s => Links.Contains("SC:" + s + ":" + ch)))
                        foreach (var read in Round(s, -1, null, 0, 0))
                            w.Short(15, (short)read.Key.Epc.Length).Short(18, 3).Data(17, read.Key.Epc)
                             .Int(14, read.Key.Rssi).Text(251, read.Value).Date(16, System.DateTime.Now);
                    return 0;
            }
            return 127;
        }
    }
}
