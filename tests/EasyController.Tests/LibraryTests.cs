using System;
using System.Linq;
using com.renvolor.RFIDLibrary;
using ReaderStandIn;
using Xunit;

namespace EasyController.Tests
{
    public class LibraryTests : IDisposable
    {
        private Reader _standIn = new Reader();
        private CAENRFIDReader _reader = new CAENRFIDReader();

        public LibraryTests()
        {
            int port = _standIn.Start(0);
            _reader.Connect(CAENRFIDPort.CAENRFID_TCP, "127.0.0.1:" + port);
        }

        public void Dispose()
        {
            _reader.Disconnect();
            _standIn.Stop();
        }

        [Fact]
        public void ReaderInfoAndFirmware()
        {
            CAENRFIDReaderInfo info = _reader.GetReaderInfo();
            Assert.Equal("Simulator", info.GetModel());
            Assert.Equal("SN0001", info.GetSerialNumber());
            Assert.Equal("StandIn-1.0", _reader.GetFirmwareRelease());
        }

        [Fact]
        public void InventoryOnSource()
        {
            CAENRFIDTag[] tags = _reader.GetSource("Source_0").InventoryTag();
            Assert.Equal(2, tags.Length);
        }
    }
}
