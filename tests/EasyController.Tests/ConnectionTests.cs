/*
 * Tests connecting MainWindow to the reader at w.StandIn, the settings round trip of GConfig, and
 * the byte-array and hex helpers of GUtils. The window tests click menu items and read controls by
 * name through MainWindow helpers. They check which menus are enabled before and after connect and
 * disconnect. GConfig is shared through instance(), so a test that changes App puts back a fresh
 * AppSettings at the end.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BaseUtils;
using EasyControllerWin;
using Xunit;

namespace EasyController.Tests
{
    public class ConnectionTests
    {
        [Fact]
        public void ConnectShowsTheReaderAndDisconnectReturnsToTheUnconnectedLook()
        {
            using (MainWindow w = new MainWindow())
            {
                Assert.False(w.Item("InventoryMenu").Enabled);
                // Connected connects to w.StandIn. The tree then shows four sources, and only
                // source 0 and its antenna 0 are checked.
                w.Connected();
                Assert.Equal("Model: Simulator", w.Control<Label>("ModelLabel").Text);
                Assert.Equal("Firmware: StandIn-1.0", w.Control<Label>("FirmwareLabel").Text);
                Assert.Equal(new[] { "Source_0", "Source_1", "Source_2", "Source_3" },
                    w.Control<TreeView>("SourcesTree").Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.True(w.Node(0, 0).Checked && w.Node(0).Checked);
                Assert.False(w.Node(0, 1).Checked || w.Node(1).Checked);
                Assert.Equal(4u, GConfig.instance().Reader.reader_antennas.NumOfAntennas);
                Assert.True(w.Item("InventoryMenu").Enabled);
                Assert.False(w.Item("ConnectMenuItem").Enabled);
                // The address is kept and saved for the next start.
                Assert.Equal("127.0.0.1:" + w.Port, GConfig.instance().App.TcpConnectionString);
                Assert.Contains("127.0.0.1:" + w.Port, File.ReadAllText(GConfig.SettingsFile));

                // Disconnect drops GData's reader and puts the labels and menus back as they were
                // before connecting.
                w.Item("DisconnectMenuItem").PerformClick();
                Assert.Null(GData.instance().reader);
                Assert.Equal("Model: -", w.Control<Label>("ModelLabel").Text);
                Assert.True(w.Item("ConnectMenuItem").Enabled);
                Assert.False(w.Item("InventoryMenu").Enabled);
            }
        }

        [Fact]
        public void AClosedPortIsRefusedAndConnectStaysUsable()
        {
            using (MainWindow w = new MainWindow())
            {
                // With w.StandIn stopped nothing listens on the port, so Connect returns the
                // refusal text instead of throwing and leaves the connect menu usable.
                w.StandIn.Stop();
                Assert.Equal("CONNECTION REFUSED !!!", w.Connect("127.0.0.1:" + w.Port));
                Assert.True(w.Item("ConnectMenuItem").Enabled);
                Assert.Equal("Model: -", w.Control<Label>("ModelLabel").Text);
            }
        }

        [Fact]
        public void AppSettingsSurviveASaveAndALoad()
        {
            // A temporary file name that is then deleted points the settings at a path with no
            // file, so Save has to create it.
            GConfig.SettingsFile = Path.GetTempFileName();
            File.Delete(GConfig.SettingsFile);
            GConfig config = GConfig.instance();
            config.App = new AppSettings { ConnectionType = 1, TcpConnectionString = "127.0.0.1:4001", Epc2ASCII = true };
            config.Save();
            // App is blanked before Load so the values can only come back from the file.
            config.App = new AppSettings();
            config.Load();
            Assert.Equal(1, config.App.ConnectionType);
            Assert.Equal("127.0.0.1:4001", config.App.TcpConnectionString);
            Assert.True(config.App.Epc2ASCII);
            // App is reset so later tests do not see these values.
            config.App = new AppSettings();
        }

        [Fact]
        public void ByteArrayComparisons()
        {
            // The criteria test for a prefix, a suffix, a substring and full equality. A pattern
            // longer than the data, or null data, gives false.
            byte[] data = { 0xE2, 0x00, 0x12, 0x34 };
            Assert.True(GUtils.CompareByteArray(data, new byte[] { 0xE2, 0x00 }, GUtils.ByteArrayComparableCriteria.STARTWITH));
            Assert.False(GUtils.CompareByteArray(data, new byte[] { 0x00 }, GUtils.ByteArrayComparableCriteria.STARTWITH));
            Assert.True(GUtils.CompareByteArray(data, new byte[] { 0x12, 0x34 }, GUtils.ByteArrayComparableCriteria.ENDWITH));
            Assert.True(GUtils.CompareByteArray(data, new byte[] { 0x00, 0x12 }, GUtils.ByteArrayComparableCriteria.CONTAIN));
            Assert.False(GUtils.CompareByteArray(data, new byte[] { 0x34, 0x12 }, GUtils.ByteArrayComparableCriteria.CONTAIN));
            Assert.False(GUtils.CompareByteArray(data, new byte[] { 0xE2, 0x00, 0x12 }, GUtils.ByteArrayComparableCriteria.EQUALS));
            Assert.True(GUtils.CompareByteArray(data, (byte[])data.Clone(), GUtils.ByteArrayComparableCriteria.EQUALS));
            Assert.False(GUtils.CompareByteArray(new byte[1], data, GUtils.ByteArrayComparableCriteria.CONTAIN));
            Assert.False(GUtils.CompareByteArray(null, data, GUtils.ByteArrayComparableCriteria.STARTWITH));
        }

        [Fact]
        public void HexConversions()
        {
            // Parsing accepts either letter case. Output is two upper-case digits per byte. A
            // non-hex digit, or an odd number of digits, throws FormatException.
            Assert.Equal(new byte[] { 0x0A, 0xFF }, GUtils.HexStringToByteArray("0aFF"));
            Assert.Equal("0AFF", GUtils.RegroupByte(new byte[] { 0x0A, 0xFF }));
            Assert.Equal("AB", GUtils.Int2Hex(0xAB));
            Assert.Throws<System.FormatException>(() => GUtils.HexStringToByteArray("0G"));
            Assert.Throws<System.FormatException>(() => GUtils.HexStringToByteArray("ABC"));
        }
    }
}
