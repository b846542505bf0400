// Stand-in for the UHF RFID reader device: one client link, with the event inventory stream.
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace ReaderStandIn
{
    public class Connection
    {
        private Reader _reader;
        private TcpClient _client;
        private Stream _stream;
        private readonly object _write = new object();
        private volatile bool _streaming, _abort;

        public Connection(Reader reader, TcpClient client)
        {
            _reader = reader;
            _client = client;
            _stream = client.GetStream();
        }

        private void Send(byte[] bytes)
        {
            lock (_write)
                _stream.Write(bytes, 0, bytes.Length);
        }

        private static void ReadFully(Stream s, byte[] b, int at, int n)
        {
            while (n > 0)
            {
                int got = s.Read(b, at, n);
                if (got <= 0) throw new EndOfStreamException();
                at += got;
                n -= got;
            }
        }

        public void Run()
        {
            try
            {
                byte[] first = new byte[1];
                while (true)
                {
                    ReadFully(_stream, first, 0, 1);
                    if (first[0] == 0xAB)
                    {
                        // The abort byte: a running stream ends after its current tag and confirms
                        // with a status; otherwise the confirmation is sent at once.
                        lock (_reader.Sync) _reader.AbortsSeen++;
                        if (_streaming)
                            _abort = true;
                        else
                            Send(new AvpWriter().Status(0).ToArray());
                        continue;
                    }
                    byte[] header = new byte[10];
                    header[0] = first[0];
                    ReadFully(_stream, header, 1, 9);
                    int length = (header[8] << 8) | header[9];
                    byte[] body = new byte[Math.Max(0, length - 10)];
                    ReadFully(_stream, body, 0, body.Length);
                    if (header[0] != 0x80 || header[1] != 0x01)
                        continue;
                    Request r = Request.Parse((short)((header[2] << 8) | header[3]), body);
                    Avp flag = r.Get(103);
                    if (r.Command == 19 && flag != null && (flag.Short & 0x02) != 0)
                        StartStream(r, flag.Short);
                    else
                    {
                        AvpWriter w = _reader.Handle(r);
                        if (w == null)
                            continue;
                        // Buffered data comes framed: the reply header alone, then its attributes.
                        if (r.Command == 176)
                        {
                            Send(new AvpWriter().Reply(r.Pid, r.Command));
                            Send(w.ToArray());
                        }
                        else
                            Send(w.Reply(r.Pid, r.Command));
                    }
                }
            }
            catch (Exception) { }
            finally
            {
                _abort = true;
                _client.Close();
            }
        }

        /// <summary>
        /// Event inventory: the reply header, then one framed tag at a time, round after round when
        /// continuous (only while the trigger is pressed when EVENT_TRIGGER is set), until the
        /// rounds end or the abort byte arrives; then the closing status.
        /// </summary>
        private void StartStream(Request r, int flag)
        {
            string source = r.Get(251).Text;
            if (!_reader.Sources.ContainsKey(source))
            {
                Send(new AvpWriter().Status(104).Reply(r.Pid, 19));
                return;
            }
            _abort = false;
            _streaming = true;
            Send(new AvpWriter().Reply(r.Pid, 19));
            Thread t = new Thread(() =>
            {
                try
                {
                    do
                    {
                        bool run;
                        lock (_reader.Sync) run = (flag & 0x20) == 0 || _reader.TriggerPressed;
                        if (run)
                        {
                            var reads = Reads(r, source, flag);
                            foreach (byte[] one in reads)
                            {
                                if (_abort) break;
                                Send(one);
                            }
                        }
                        Thread.Sleep(50);
                    } while ((flag & 0x04) != 0 && !_abort);
                    _streaming = false;
                    Send(new AvpWriter().Status(0).ToArray());
                }
                catch (Exception) { _streaming = false; }
            });
            t.IsBackground = true;
            t.Start();
        }

        private System.Collections.Generic.List<byte[]> Reads(Request r, string source, int flag)
        {
            var all = new System.Collections.Generic.List<byte[]>();
            lock (_reader.Sync)
            {
                foreach (var read in _reader.Round(r, source))
                {
                    AvpWriter w = new AvpWriter();
                    Reader.WriteRead(w, source, read.Key, read.Value, flag);
                    all.Add(w.ToArray());
                }
            }
            return all;
        }
    }
}
