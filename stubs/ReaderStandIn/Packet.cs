// Stand-in for the UHF RFID reader device: the request and reply framing of its TCP link.
using System;
using System.Collections.Generic;
using System.Text;

namespace ReaderStandIn
{
    /// <summary>
    /// One attribute of a request: its type and raw big-endian value.
    /// </summary>
    public class Avp
    {
        public short Type;
        public byte[] Value;

        public short Short { get { return (short)((Value[0] << 8) | Value[1]); } }
        public int Int { get { return (Value[0] << 24) | (Value[1] << 16) | (Value[2] << 8) | Value[3]; } }
        // String attributes end with a zero byte, which is not part of the text.
        public string Text { get { return Encoding.UTF8.GetString(Value, 0, Math.Max(0, Value.Length - 1)); } }
    }

    /// <summary>
    /// A request as the library frames it: the command and the attributes that follow it, in order.
    /// </summary>
    public class Request
    {
        public short Pid;
        public short Command;
        public List<Avp> Avps = new List<Avp>();

        public static Request Parse(short pid, byte[] body)
        {
            Request r = new Request();
            r.Pid = pid;
            int pos = 0;
            while (pos + 6 <= body.Length)
            {
                int len = (body[pos + 2] << 8) | body[pos + 3];
                if (len < 6 || pos + len > body.Length)
                    break;
                Avp a = new Avp();
                a.Type = (short)((body[pos + 4] << 8) | body[pos + 5]);
                a.Value = new byte[len - 6];
                Array.Copy(body, pos + 6, a.Value, 0, len - 6);
                if (a.Type == 1 && r.Avps.Count == 0 && r.Command == 0)
                    r.Command = a.Short;
                else
                    r.Avps.Add(a);
                pos += len;
            }
            return r;
        }

        /// <summary>
        /// The n-th attribute of the given type (attributes such as NBYTE or MEMBANK can appear twice).
        /// </summary>
        public Avp Get(short type, int n = 0)
        {
            foreach (Avp a in Avps)
                if (a.Type == type && n-- == 0)
                    return a;
            return null;
        }

        public bool Has(short type) { return Get(type) != null; }
    }

    /// <summary>
    /// Builds the attributes of a reply, or of a framed tag stream, in the order the library reads them.
    /// </summary>
    public class AvpWriter
    {
        private List<byte> _bytes = new List<byte>();

        public int Count { get { return _bytes.Count; } }
        public byte[] ToArray() { return _bytes.ToArray(); }

        private void Header(short type, int payload)
        {
            PutShort(0);
            PutShort((short)(payload + 6));
            PutShort(type);
        }
        private void PutShort(short v) { _bytes.Add((byte)(v >> 8)); _bytes.Add((byte)v); }
        private void PutInt(int v) { PutShort((short)(v >> 16)); PutShort((short)v); }

        public AvpWriter Short(short type, short v) { Header(type, 2); PutShort(v); return this; }
        public AvpWriter Int(short type, int v) { Header(type, 4); PutInt(v); return this; }
        public AvpWriter Float(short type, float v)
        {
            byte[] b = BitConverter.GetBytes(v);
            if (BitConverter.IsLittleEndian) Array.Reverse(b);
            Header(type, 4);
            _bytes.AddRange(b);
            return this;
        }
        public AvpWriter Text(short type, string s)
        {
            byte[] b = Encoding.ASCII.GetBytes(s);
            Header(type, b.Length + 1);
            _bytes.AddRange(b);
            _bytes.Add(0);
            return this;
        }
        public AvpWriter Data(short type, byte[] b)
        {
            Header(type, b.Length);
            _bytes.AddRange(b);
            return this;
        }
        /// <summary>
        /// Seconds since 1970 and the microseconds within that second.
        /// </summary>
        public AvpWriter Date(short type, DateTime t)
        {
            TimeSpan s = t - new DateTime(1970, 1, 1);
            Header(type, 8);
            PutInt((int)(long)s.TotalSeconds);
            PutInt((int)((s.Ticks % TimeSpan.TicksPerSecond) / 10));
            return this;
        }
        public AvpWriter Status(short code) { return Short(2, code); }

        /// <summary>
        /// A whole reply: header with the request's packet id, the echoed command, then these attributes.
        /// </summary>
        public byte[] Reply(short pid, short command)
        {
            AvpWriter w = new AvpWriter();
            w.PutShort(1);
            w.PutShort(pid);
            w.PutInt(0x5358);
            w.PutShort((short)(10 + 8 + _bytes.Count));
            w.Short(1, command);
            w._bytes.AddRange(_bytes);
            return w.ToArray();
        }
    }
}
