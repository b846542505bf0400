/*
 * Exercises the reader library over TCP against a local `Reader` that `_standIn` starts and
 * inspects, plus a few hand-written loopback peers that send malformed or unusual replies. xUnit
 * builds a new instance for each test, so the constructor's start and connect and `Dispose`'s
 * disconnect and stop bracket every test with a fresh link. `Hex`, `Find`, `Peer`, `RequestPid`
 * and `ConnectTo` are the shared helpers. `Find` runs a live inventory on "Source_0". `Peer` and
 * `RequestPid` let a test script the bytes a reader sends back. `ReportFrame` builds notification
 * frames that are pushed into a `CAENRFIDReceiver`.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using BaseUtils;
using com.renvolor.RFIDLibrary;
using ReaderStandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EasyController.Tests
{
    /// <summary>
    /// The library's public calls over TCP against the reader stand-in.
    /// </summary>
    public class LibraryTests : IDisposable
    {
        private Reader _standIn = new Reader();
        private CAENRFIDReader _reader = new CAENRFIDReader();
        private CAENRFIDLogicalSource _source0;
        private int _port;

        public LibraryTests()
        {
            // The port `Start` returns is the one every connection in this class targets,
            // including the second reader in the disconnect test.
            _port = _standIn.Start(0);
            _reader.Connect(CAENRFIDPort.CAENRFID_TCP, "127.0.0.1:" + _port);
            // "Source_0" is the logical source that all inventory, tag and channel tests use.
            _source0 = _reader.GetSource("Source_0");
        }

        public void Dispose()
        {
            // The reader is disconnected before `_standIn` stops, so the abort it sends on
            // disconnect still reaches a live listener.
            _reader.Disconnect();
            _standIn.Stop();
        }

        /// <summary>
        /// `BitConverter.ToString` gives dash-separated pairs, so {0xAA, 0x05} becomes "AA-05" and
        /// then "AA05", the form every EPC comparison uses.
        /// </summary>
        private static string Hex(byte[] b) { return BitConverter.ToString(b).Replace("-", ""); }

        /// <summary>
        /// A loopback port nothing listens on.
        /// </summary>
        private static int FreePort()
        {
            // Port 0 makes the OS pick a free port, which is read back and then released by
            // `Stop`.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>
        /// A peer on a loopback port that runs answer for its one client, then keeps the link open a while.
        /// </summary>
        private static TcpListener Peer(Action<NetworkStream> answer)
        {
            // Each peer serves exactly one client, since the thread accepts once.
            TcpListener peer = new TcpListener(IPAddress.Loopback, 0);
            peer.Start();
            new Thread(() =>
            {
                using (TcpClient c = peer.AcceptTcpClient())
                {
                    answer(c.GetStream());
                    // The link is held open so the client can read the reply before the peer
                    // closes the socket.
                    Thread.Sleep(3000);
                }
            }) { IsBackground = true }.Start();
            return peer;
        }

        /// <summary>
        /// Reads a request without attributes and returns its packet id.
        /// </summary>
        private static short RequestPid(NetworkStream s)
        {
            byte[] req = new byte[18];
            // The packet id is the big-endian value of bytes 2 and 3, so bytes 0x01, 0x02 give
            // 258.
            s.Read(req, 0, 18);
            return (short)((req[2] << 8) | req[3]);
        }

        private static CAENRFIDReader ConnectTo(TcpListener peer)
        {
            CAENRFIDReader r = new CAENRFIDReader();
            r.Connect(CAENRFIDPort.CAENRFID_TCP, "127.0.0.1:" + ((IPEndPoint)peer.LocalEndpoint).Port);
            return r;
        }

        private CAENRFIDTag Find(string epc)
        {
            // Each call runs a new inventory, so it reflects earlier writes and kills. `First`
            // throws `InvalidOperationException` when no tag has that EPC.
            return _source0.InventoryTag().First(t => Hex(t.GetId()) == epc);
        }

        [Fact]
        public void ConnectReadsReaderInfoAndFirmware()
        {
            CAENRFIDReaderInfo info = _reader.GetReaderInfo();
            Assert.Equal("Simulator", info.GetModel());
            Assert.Equal("SN0001", info.GetSerialNumber());
            Assert.Equal("StandIn-1.0", _reader.GetFirmwareRelease());
        }

        [Fact]
        public void DisconnectSendsTheAbortAndAClosedPortRefusesEveryCommand()
        {
            _reader.Disconnect();
            // The pause lets `_standIn` process the abort before `AbortsSeen` is read.
            Thread.Sleep(200);
            Assert.Equal(1, _standIn.AbortsSeen);

            int closed = FreePort();
            CAENRFIDReader refused = new CAENRFIDReader();
            // Nothing listens on the port `FreePort` returned, so the connect fails with a
            // `CAENRFIDException`.
            CAENRFIDException e = Assert.Throws<CAENRFIDException>(() => refused.Connect(CAENRFIDPort.CAENRFID_TCP, "127.0.0.1:" + closed));
            Assert.Contains("Error while opening TCP connection", e.Message);
            // The failed attempt leaves the reader free to connect.
            refused.Connect(CAENRFIDPort.CAENRFID_TCP, "127.0.0.1:" + _port);
            Assert.Equal("Simulator", refused.GetReaderInfo().GetModel());
            refused.Disconnect();
        }

        [Fact]
        public void SettingsAreSetAndReadBack()
        {
            _reader.SetPower(500);
            _reader.SetProtocol(CAENRFIDProtocol.CAENRFID_EPC_C1G2);
            _reader.SetRFRegulation(CAENRFIDRFRegulations.FCC_US);
            _reader.SetRFChannel(7);
            _reader.SetBitRate(CAENRFIDBitRate.PR_ASK_M4_TX40RX250);
            Assert.Equal(500, _reader.GetPower());
            Assert.Equal(CAENRFIDProtocol.CAENRFID_EPC_C1G2, _reader.GetProtocol());
            Assert.Equal(CAENRFIDRFRegulations.FCC_US, _reader.GetRFRegulation());
            Assert.Equal(7, _reader.GetRFChannel());
            Assert.Equal(CAENRFIDBitRate.PR_ASK_M4_TX40RX250, _reader.GetBitRate());
            // Each flow control reaches the reader as its own value.
            _reader.SetRS232(115200, 8, 1, CAENRFIDRS232Constants.CAENRS232_Parity_None, CAENRFIDRS232Constants.CAENRFID_RS232_FlowControl_XonXoff);
            // Index 4 of `Rs232` is the flow-control value `_standIn` last received. It is kept so
            // the second call can be compared with it.
            int xonXoff = _standIn.Rs232[4];
            _reader.SetRS232(115200, 8, 1, CAENRFIDRS232Constants.CAENRS232_Parity_None, CAENRFIDRS232Constants.CAENRFID_RS232_FlowControl_None);
            Assert.NotEqual(xonXoff, _standIn.Rs232[4]);
        }

        [Fact]
        public void AFailingStatusBecomesAnExceptionWithItsText()
        {
            CAENRFIDException e = Assert.Throws<CAENRFIDException>(() => _reader.SetPower(5000));
            Assert.Equal("RFID Error:  Power value out of range", e.Message);
            // The rejected call leaves the power at the value it had before.
            Assert.Equal(316, _reader.GetPower());
            // "Ant9" is not a read point the reader accepts, so the add fails with an exception.
            Assert.Throws<CAENRFIDException>(() => _source0.AddReadPoint("Ant9"));
        }

        [Fact]
        public void GpioRegistersAreWrittenAndReadBack()
        {
            _reader.SetIODIRECTION(0x0F);
            _reader.SetIO(0x05);
            Assert.Equal(0x0F, _reader.GetIODirection());
            Assert.Equal(0x05, _reader.GetIO());
            // `IOValue` confirms the write reached the reader, not just a value cached by the
            // library.
            Assert.Equal(0x05, _standIn.IOValue);
        }

        [Fact]
        public void SourceConfigurationAndReadPoints()
        {
            _source0.SetReadCycle(3);
            _source0.SetSession_EPC_C1G2(CAENRFIDLogicalSourceConstants.EPC_C1G2_SESSION_S2);
            Assert.Equal(3, _source0.GetReadCycle());
            Assert.Equal(CAENRFIDLogicalSourceConstants.EPC_C1G2_SESSION_S2, _source0.GetSession_EPC_C1G2());

            Assert.True(_source0.isReadPointPresent("Ant0"));
            Assert.False(_source0.isReadPointPresent("Ant1"));
            _source0.AddReadPoint("Ant1");
            Assert.True(_source0.isReadPointPresent("Ant1"));
            // With Ant0 and Ant1 both active, each of the two tags is reported once per read
            // point, which gives 4 entries.
            Assert.Equal(4, _source0.InventoryTag().Length);
            _source0.RemoveReadPoint("Ant0");
            // Once Ant0 is removed, both tags are reported only through Ant1.
            Assert.Equal(new[] { "Ant1", "Ant1" }, _source0.InventoryTag().Select(t => t.GetReadPoint()));
        }

        [Fact]
        public void InventoryWithFlagsAndWithAMask()
        {
            _source0.AddReadPoint("Ant1");
            short flags = (short)(CAENRFIDLogicalSource.InventoryFlag.RSSI | CAENRFIDLogicalSource.InventoryFlag.TID_READING |
                CAENRFIDLogicalSource.InventoryFlag.XPC | CAENRFIDLogicalSource.InventoryFlag.PC);
            // An empty mask of length 0 at position 0 leaves the inventory unfiltered.
            CAENRFIDTag[] tags = _source0.InventoryTag(new byte[0], 0, 0, flags);
            Assert.Equal(4, tags.Length);
            CAENRFIDTag first = tags[0];
            Assert.Equal("E20000000000000000000001", Hex(first.GetId()));
            Assert.Equal("Ant0", first.GetReadPoint());
            // These flags make the reply also carry RSSI, TID and PC, which are checked on the
            // first tag.
            Assert.Equal(-52, first.GetRSSI());
            Assert.Equal("E28011052000000000000001", Hex(first.GetTID()));
            Assert.Equal(new byte[] { 0x30, 0x00 }, first.GetPC());

            CAENRFIDTag[] compact = _source0.InventoryTag(new byte[0], 0, 0, (short)CAENRFIDLogicalSource.InventoryFlag.COMPACT);
            // The compact form must yield the same IDs in the same order.
            Assert.Equal(tags.Select(t => Hex(t.GetId())), compact.Select(t => Hex(t.GetId())));

            // A mask over the EPC's first bytes, and one over the TID bank.
            CAENRFIDTag[] masked = _source0.InventoryTag(new byte[] { 0x30, 0x08 }, 2, 0);
            Assert.Equal("300833B2DDD9014000000004", Hex(masked.Single().GetId()));
            // A TID mask that matches no tag makes `InventoryTag` return null, not an empty array.
            Assert.Null(_source0.InventoryTag(2, new byte[] { 0x00, 0x09 }, 2, 10));
            Assert.Single(_source0.InventoryTag(2, new byte[] { 0x00, 0x03 }, 2, 10));
        }

        [Fact]
        public void EventInventoryStreamsTagsUntilAborted()
        {
            int seen = 0, nullEvents = 0;
            // The handler runs on the library's event thread, so `seen` is updated with
            // `Interlocked`.
            _reader.CAENRFIDEvent += (sender, e) =>
            {
                if (e == null) nullEvents++;
                else Interlocked.Add(ref seen, e.Data.Length);
            };
            short flags = (short)(CAENRFIDLogicalSource.InventoryFlag.FRAMED | CAENRFIDLogicalSource.InventoryFlag.CONTINUOS |
                CAENRFIDLogicalSource.InventoryFlag.RSSI);
            Assert.True(_source0.EventInventoryTag(new byte[0], 0, 0, flags));
            Thread.Sleep(500);
            _reader.InventoryAbort();
            // The count is taken right after the abort. It must not grow afterwards, which shows
            // the stream has stopped.
            int afterAbort = seen;
            // Half a second of continuous framed inventory must report at least one full round,
            // here two read points' worth of tags.
            Assert.True(afterAbort >= 4, "events: " + afterAbort);
            Assert.Equal(1, _standIn.AbortsSeen);
            Thread.Sleep(200);
            Assert.Equal(afterAbort, seen);
            // A handler that throws ends that inventory, and once the reader has stopped the next
            // one can start.
            CAENRFIDEventHandler failing = (sender, e) => { throw new InvalidOperationException(); };
            _reader.CAENRFIDEvent += failing;
            Assert.True(_source0.EventInventoryTag(new byte[0], 0, 0, flags));
            Thread.Sleep(300);
            _reader.CAENRFIDEvent -= failing;
            // The abort runs in a task with a 5 s limit, so a hang fails the test instead of
            // blocking it.
            Assert.True(System.Threading.Tasks.Task.Run(() => _reader.InventoryAbort()).Wait(5000));
            // The pause lets the reader finish stopping before the next inventory starts.
            Thread.Sleep(300);
            Assert.True(_source0.EventInventoryTag(new byte[0], 0, 0, flags));
            Thread.Sleep(200);
            _reader.InventoryAbort();
            // The link answers normally afterwards.
            Assert.Equal(2, _source0.InventoryTag().Length);
        }

        [Fact]
        public void TagMemoryReadWriteLockAndKill()
        {
            CAENRFIDTag tag = Find("E20000000000000000000001");
            _source0.WriteTagData_EPC_C1G2(tag, 3, 0, 4, new byte[] { 1, 2, 3, 4 });
            // Bank 3 offset 0 is written and read back as the same 4 bytes.
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, _source0.ReadTagData_EPC_C1G2(tag, 3, 0, 4));

            // Set an access password, then lock the user bank to password-only writes.
            _source0.WriteTagData_EPC_C1G2(tag, 0, 4, 4, new byte[] { 0xCA, 0xFE, 0xBA, 0xBE });
            // `0xCAFEBABE` exceeds `int.MaxValue`, so the unchecked cast keeps its bits as a
            // negative int.
            int cafebabe = unchecked((int)0xCAFEBABE);
            _source0.LockTag_EPC_C1G2(tag, 0xC00 | 2, cafebabe);
            CAENRFIDException locked = Assert.Throws<CAENRFIDException>(() => _source0.WriteTagData_EPC_C1G2(tag, 3, 0, 2, new byte[] { 9, 9 }));
            Assert.Contains("Tag Locked", locked.Message);
            // A wrong password is refused as well.
            Assert.Throws<CAENRFIDException>(() => _source0.WriteTagData_EPC_C1G2(tag, 3, 0, 2, new byte[] { 9, 9 }, 0x1234));
            _source0.WriteTagData_EPC_C1G2(tag, 3, 0, 2, new byte[] { 9, 9 }, cafebabe);
            // Only the first two bytes changed, so the read gives {9, 9, 3, 4}.
            Assert.Equal(new byte[] { 9, 9, 3, 4 }, _source0.ReadTagData_EPC_C1G2(tag, 3, 0, 4, cafebabe));

            CAENRFIDTag other = Find("E20000000000000000000002");
            // The wrong kill password is refused. The correct one on the next line removes the
            // tag, so only one tag remains.
            CAENRFIDException wrongKill = Assert.Throws<CAENRFIDException>(() => _source0.KillTag_EPC_C1G2(other, 0x1));
            Assert.Contains("Kill Tag Error", wrongKill.Message);
            _source0.KillTag_EPC_C1G2(other, 0x22222222);
            Assert.Single(_source0.InventoryTag());
        }

        [Fact]
        public void ProgramIdWritesTheEpcThroughTheRetryingWrite()
        {
            CAENRFIDTag tag = Find("E20000000000000000000001");
            // Writing 4 bytes at offset 4 of bank 1 replaces the EPC's first bytes: E200…0001
            // becomes AABBCCDD…0001, which the next `Find` looks up.
            TagNotificationUtils.WriteWithRetry(tag, 1, 4, new byte[] { 0xAA, 0xBB, 0xCC, 0xDD });
            CAENRFIDTag renamed = Find("AABBCCDD0000000000000001");
            Assert.Equal(new byte[] { 0xAA, 0xBB }, TagNotificationUtils.ReadWithRetry(renamed, 1, 4, 2));
            // A shorter EPC through the PC word's length bits.
            TagNotificationUtils.WriteWithRetry(renamed, 1, 2, new byte[] { 0x10, 0x00 });
            CAENRFIDTag shorter = Find("AABBCCDD");
            // `ProgramID` leaves the PC word's first byte at 0x10 and sets its second byte to
            // 0x2A, giving {0x10, 0x2A}.
            _source0.ProgramID_EPC_C1G2(shorter, 0x2A);
            Assert.Equal(new byte[] { 0x10, 0x2A }, _source0.ReadTagData_EPC_C1G2(shorter, 1, 2, 2));

            // A handle for an EPC the reader does not hold. Both overloads, with and without a
            // password, return null instead of throwing.
            CAENRFIDTag gone = new CAENRFIDTag(new byte[] { 1, 2 }, 2, _source0);
            Assert.Null(TagNotificationUtils.ReadWithRetry(gone, 1, 4, 2));
            Assert.Null(TagNotificationUtils.ReadWithRetry(gone, 1, 4, 2, 0));

            // A tag whose first EPC word already changed is found again by the rest of its ID,
            // with and without the password; a tag that no inventory finds gives the reader error.
            CAENRFIDTag half = new CAENRFIDTag(new byte[] { 0xFF, 0xFF, 0, 0, 0, 0, 0, 0, 0, 0, 0, 2 }, 12, _source0);
            TagNotificationUtils.WriteWithRetry(half, 1, 4, new byte[] { 0x11, 0x11, 0x22, 0x22 });
            // After the first write, the tag's EPC is 1111 2222 0…02. This handle keeps FFFF as
            // its first word and matches the rest, so the second write turns the EPC into 3333
            // 4444 0…02.
            half = new CAENRFIDTag(new byte[] { 0xFF, 0xFF, 0x22, 0x22, 0, 0, 0, 0, 0, 0, 0, 2 }, 12, _source0);
            TagNotificationUtils.WriteWithRetry(half, 1, 4, new byte[] { 0x33, 0x33, 0x44, 0x44 }, 0);
            Assert.NotNull(Find("333344440000000000000002"));
            CAENRFIDTag unknown = new CAENRFIDTag(new byte[] { 0xFF, 0xFF, 9, 9, 9, 9, 9, 9, 9, 9, 9, 9 }, 12, _source0);
            Assert.Throws<CAENRFIDException>(() => TagNotificationUtils.WriteWithRetry(unknown, 1, 4, new byte[] { 1, 2, 3, 4 }));
            Assert.Throws<CAENRFIDException>(() => TagNotificationUtils.WriteWithRetry(unknown, 1, 4, new byte[] { 1, 2, 3, 4 }, 0));
        }

        [Fact]
        public void CustomCommandsActOnTheTag()
        {
            CAENRFIDTag tag = Find("E20000000000000000000001");
            _source0.Hitachi_WriteMultipleWords(tag, 3, 8, 4, new byte[] { 5, 6, 7, 8 });
            Assert.Equal(new byte[] { 5, 6, 7, 8 }, _source0.ReadTagData_EPC_C1G2(tag, 3, 8, 4));
            _source0.Hitachi_WriteMultipleWords(tag, 3, 12, 2, new byte[] { 9, 10 }, 0);
            Assert.Equal(new byte[] { 9, 10 }, _source0.ReadTagData_EPC_C1G2(tag, 3, 12, 2));
            // Only the first 4 bytes of the UID are compared.
            Assert.Equal(new byte[] { 0xE2, 0x80, 0x11, 0x05 }, _source0.EM4325_GetUID(tag).Take(4));
            Assert.Equal(new byte[] { 0x12, 0x34, 0x12, 0x34 }, _source0.EM4325_SendSPI(tag, 0, new byte[] { 0x12, 0x34 }, 4));
            // The alarm call fails until EAS is switched on for a tag. After that it returns 8
            // bytes.
            Assert.Throws<CAENRFIDException>(() => _source0.NXP_EAS_Alarm());
            _source0.NXP_ChangeEAS(tag, true, 0);
            Assert.Equal(8, _source0.NXP_EAS_Alarm().Length);
        }

        [Fact]
        public void BufferedDataHoldsTheReadsOfEarlierRounds()
        {
            // The buffer is cleared first, so its size counts only the one inventory that follows:
            // two tags.
            _source0.ClearBuffer();
            _source0.InventoryTag();
            Assert.Equal(2, _source0.GetBufferSize());
            CAENRFIDTag[] buffered = _source0.GetBufferedData();
            Assert.Equal("E20000000000000000000002", Hex(buffered[1].GetId()));
            // `GetBufferedData(1, 1)` returns a single entry.
            Assert.Single(_source0.GetBufferedData(1, 1));
            Assert.Equal(87, _reader.GetBatteryLevel());
            _reader.PrintScreen("HELLO", 1);
            Assert.Equal("HELLO", _standIn.Display);
        }

        [Fact]
        public void NotifyChannelReportsTheTagsOfItsSources()
        {
            // The channel's address and port are only passed to the reader here. The tags are read
            // back with `GetChannelData`, not through a socket.
            CAENRFIDChannel channel = _reader.CreateChannel("Ch1", "127.0.0.1", 9000);
            Assert.Equal(new[] { "Ch1" }, _reader.GetAllocatedChannels().Select(c => c.GetName()));
            channel.AddSource(_source0);
            Assert.True(channel.IsSourcePresent(_source0));
            CAENRFIDNotify[] data = _reader.GetChannelData(channel);
            Assert.Equal(new[] { "E20000000000000000000001", "E20000000000000000000002" }, data.Select(n => Hex(n.getTagID())));
        }

        private static byte[] ReportFrame(byte tag, short status, bool withStatus = true)
        {
            // The data attribute carries the ID {0xAA, tag}, so the receiver test identifies each
            // frame by the ID's second byte.
            AvpWriter w = new AvpWriter().Date(16, DateTime.Now).Short(15, 2).Data(17, new byte[] { 0xAA, tag })
                .Text(251, "Source_0").Int(14, 1);
            // Leaving out the status attribute produces a frame with no result. The first argument
            // of `Reply` is the packet id, as the peers below pass `RequestPid`'s value.
            return (withStatus ? w.Status(status) : w).Reply(0, 117);
        }

        [Fact]
        public void ReceiverRaisesOnlyTheTagsOfEachOkFrameAndTakesTheNextClient()
        {
            int port = FreePort();
            var events = new System.Collections.Concurrent.ConcurrentQueue<string>();
#pragma warning disable 618
            // Warning 618 is the compiler's obsolete-member warning, silenced only around this
            // constructor.
            CAENRFIDReceiver receiver = new CAENRFIDReceiver(port);
#pragma warning restore 618
            // Each event is recorded as the comma-joined second ID bytes of its tags.
            receiver.CAENRFIDEvent += (sender, e) => events.Enqueue(string.Join(",", e.Data.Select(n => n.getTagID()[1])));
            // Waits up to 3 s for the given number of events and reports whether they arrived.
            Func<int, bool> waitFor = count => SpinWait.SpinUntil(() => events.Count >= count, 3000);
            Func<TcpClient> connect = () =>
            {
                TcpClient c = new TcpClient();
                // Connection attempts repeat until the receiver is listening, for at most 3 s.
                SpinWait.SpinUntil(() => { try { c.Connect("127.0.0.1", port); return true; } catch (SocketException) { return false; } }, 3000);
                return c;
            };
            try
            {
                using (TcpClient first = connect())
                {
                    // OK, no result, an error result, then OK: only the OK frames' own tags.
                    foreach (byte[] frame in new[] { ReportFrame(1, 0), ReportFrame(2, 0, false), ReportFrame(3, 100), ReportFrame(4, 0) })
                        first.GetStream().Write(frame, 0, frame.Length);
                    Assert.True(waitFor(2));
                    // The extra pause gives any unwanted event from frames 2 or 3 time to arrive
                    // before the exact list is checked.
                    Thread.Sleep(100);
                    Assert.Equal(new[] { "1", "4" }, events);
                    // A tag frame of another kind whose body ends with one stray byte.
                    byte[] other = new AvpWriter().Short(15, 2).Short(18, 1).Data(17, new byte[] { 0xAA, 5 }).Int(14, 1)
                        .Text(251, "Source_0").Date(16, DateTime.Now).Status(0).Reply(0, 118);
                    // One zero byte is appended after the body, and the byte at index 9 is raised
                    // by one alongside it. The receiver must still report tag 5.
                    Array.Resize(ref other, other.Length + 1);
                    other[9]++;
                    first.GetStream().Write(other, 0, other.Length);
                    Assert.True(waitFor(3));
                }
                // After the first client closes, the receiver must accept a new one on the same
                // port.
                using (TcpClient second = connect())
                {
                    byte[] frame = ReportFrame(6, 0);
                    second.GetStream().Write(frame, 0, frame.Length);
                    Assert.True(waitFor(4));
                }
                Assert.Equal(new[] { "1", "4", "5", "6" }, events);
            }
            finally
            {
                // `KillServer` runs in `finally`, so the listener stops even when an assertion
                // fails.
                receiver.KillServer();
            }
        }

        [Fact]
        public void AReplyThatComesTwiceDoesNotBlockTheCaller()
        {
            // A peer that sends its reply twice in one write.
            TcpListener twice = Peer(s =>
            {
                byte[] reply = new AvpWriter().Text(118, "Other 1").Status(0).Reply(RequestPid(s), 158);
                // Both copies arrive in one write. The caller must take the first and not hang on
                // the second.
                s.Write(reply.Concat(reply).ToArray(), 0, 2 * reply.Length);
            });
            CAENRFIDReader r = ConnectTo(twice);
            // The call runs in a task with a 5 s limit, so a blocked read fails the test.
            var info = System.Threading.Tasks.Task.Run(() => r.GetReaderInfo());
            Assert.True(info.Wait(5000));
            // The peer's text "Other 1" must yield the model "Other".
            Assert.Equal("Other", info.Result.GetModel());
            twice.Stop();
        }

        [Fact]
        public void ForceAbortFindsTheAcknowledgementAfterAStrayZero()
        {
            // A peer that answers the abort byte with a zero byte, then the acknowledgement.
            TcpListener peer = Peer(s =>
            {
                // This consumes the single abort byte the client sends.
                s.ReadByte();
                byte[] ack = new byte[] { 0 }.Concat(new AvpWriter().Status(0).ToArray()).ToArray();
                s.Write(ack, 0, ack.Length);
            });
            // `ForceAbort` with a 2000 ms limit must skip the leading zero byte and accept the
            // status that follows.
            Assert.True(ConnectTo(peer).ForceAbort(2000));
            peer.Stop();
        }

        [Fact]
        public void AReplyForAnotherPacketIdIsNotTaken()
        {
            // A peer that answers every request with the next packet id.
            TcpListener liar = Peer(s =>
            {
                // Every reply carries the request's packet id plus one, so no reply matches.
                byte[] reply = new AvpWriter().Text(118, "Other 1").Status(0).Reply((short)(RequestPid(s) + 1), 158);
                s.Write(reply, 0, reply.Length);
            });
            long timeout = CAENRFIDReader.CommunicationTimeout;
            // The timeout is static, so it is shortened to make the mismatch fail quickly and
            // restored in `finally` for the other tests.
            CAENRFIDReader.CommunicationTimeout = 500;
            try
            {
                CAENRFIDReader r = ConnectTo(liar);
                // The mismatched reply is not taken, so the call times out with a
                // `CAENRFIDException`.
                Assert.Throws<CAENRFIDException>(() => r.GetReaderInfo());
            }
            finally
            {
                CAENRFIDReader.CommunicationTimeout = timeout;
                liar.Stop();
            }
        }
    }
}
