/*
 * Tests ReaderPreferences parsing of reader capability text files, and SourceAntennaMap
 * bookkeeping. ParseFile writes the text to Base/Readers/<name>/<name>.txt beside the assembly
 * that holds ReaderPreferences, then parses it by that name, so each test uses its own file. The
 * parse tests check the fields and the ToString summary. The map tests check attach, detach,
 * status and enable calls, and how the map answers indexes past its size.
 */
using System.IO;
using BaseUtils;
using Xunit;

namespace EasyController.Tests
{
    public class BaseUtilsTests
    {
        /// <summary>
        /// Parse finds the file by reader name alone, so the text must go to this path. Creating
        /// the directory first lets the write work on a fresh build output, and a rerun overwrites
        /// the old file.
        /// </summary>
        private static ReaderPreferences ParseFile(string name, string text)
        {
            string dir = Path.Combine(Path.GetDirectoryName(typeof(ReaderPreferences).Assembly.Location), "Base", "Readers", name);
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, name + ".txt"), text);
            return ReaderPreferences.Parse(name);
        }

        [Fact]
        public void ParseReadsEveryKeyOfACapabilityFile()
        {
            // The sample covers each key: a comment line, a power list whose _d suffix marks the
            // default, protocols with a default, one regulation listing index-channel pairs, one
            // giving a channel count with #4, and four GPIO modes.
            ReaderPreferences p = ParseFile("ParseTest",
                "; comment\n" +
                "Source:4\nAntenna:2\nAntennaGain:8.5\nCableLoss:1.5\n" +
                "Power:10,100_d,200\n" +
                "Protocol:CAENRFID_EPC_C1G2_d,CAENRFID_ISO18000_6b\n" +
                "Regulations:1:ETSI_302208_d:1-865_d,4-867:DSB_ASK_FM0_TX10RX40_d,PR_ASK_M4_TX40RX250\n" +
                "Regulations:0:FCC_US:#4:DSB_ASK_FM0_TX40RX160\n" +
                "LBT:1\nHaveTrigger:1\nRFImpedanceMatching:0\nGPIO:1,2,3,0\n");

            Assert.Equal(4u, p.NumOfSources);
            Assert.Equal(2u, p.reader_antennas.NumOfAntennas);
            // The _d suffix is stripped from the step and makes that step the default, so the
            // steps are 10, 100 and 200 with default 100.
            Assert.Equal(new ushort[] { 10, 100, 200 }, p.reader_powers.getPowerSteps());
            Assert.Equal(100, p.reader_powers.getDefaultPower());
            // Each protocol keeps its own name and default flag.
            Assert.Equal("CAENRFID_EPC_C1G2", p.reader_protocols[0].getProto());
            Assert.True(p.reader_protocols[0].IsDefaultProto);
            Assert.Equal("CAENRFID_ISO18000_6b", p.reader_protocols[1].getProto());
            Assert.False(p.reader_protocols[1].IsDefaultProto);

            Regulation etsi = p.reader_regulations[0];
            // The ETSI regulation carries _d and lists channels as index-channel pairs such as
            // 4-867, so it is both the default and indexed.
            Assert.True(etsi.IsDefaultRegulation && etsi.HaveChannelIndexed);
            Assert.Equal(4, etsi.Channels[1].getChannelIndex());
            Assert.Equal(867, etsi.Channels[1].getChan());
            Assert.True(etsi.Channels[0].IsDefaultChannel);
            Assert.True(etsi.LinkProfiles[0].getDefLinkProf());
            Assert.Equal("PR_ASK_M4_TX40RX250", etsi.LinkProfiles[1].getLinkProf());
            // "#4" gives channels 0..3, the first being the default.
            Regulation fcc = p.reader_regulations[1];
            Assert.Equal(4, fcc.Channels.Length);
            Assert.Equal(3, fcc.Channels[3].getChan());
            Assert.True(fcc.Channels[0].IsDefaultChannel);
            Assert.False(fcc.HaveChannelIndexed);

            // Flags read 1 as true and 0 as false.
            Assert.True(p.HaveLBT && p.HaveTrigger && !p.HaveRFmatching);
            Assert.Equal(new uint[] { 1, 2, 3, 0 }, new[] { p.GPIOS[0], p.GPIOS[1], p.GPIOS[2], p.GPIOS[3] });

            // These ToString fragments fix its format: the default power step and default channel
            // carry a (DEFAULT) tag, and GPIO modes 1, 2, 3, 0 print as Free, FixIN, FixOUT and
            // Dis.
            string text = p.ToString();
            Assert.Contains("Antenna: 2 FIXED", text);
            Assert.Contains("*) 100 mW  - (DEFAULT)", text);
            Assert.Contains("1-865 (DEFAULT) | 4-867 | ", text);
            Assert.Contains("*)Free. *)FixIN. *)FixOUT. *)Dis. ", text);
        }

        [Fact]
        public void ParseMarksFixedChannelsAndSingleStepsAsFixed()
        {
            // #fixed sets HaveFixedChannel and leaves Channels null, with no indexing.
            ReaderPreferences fixedChannel = ParseFile("FixedChannel", "Regulations:1:JAPAN_d:#fixed:DSB_ASK_FM0_TX10RX40\n");
            Assert.True(fixedChannel.reader_regulations[0].HaveFixedChannel);
            Assert.False(fixedChannel.reader_regulations[0].HaveChannelIndexed);
            Assert.Null(fixedChannel.reader_regulations[0].Channels);

            // A single power step prints as a fixed power, and a regulation with a single channel
            // prints as FIXED, followed by its default tag.
            string text = ParseFile("FixedPower", "Power:500_d\nRegulations:0:JAPAN_d:916:DSB_ASK_FM0_TX10RX40_d\n").ToString();
            Assert.Contains("Power is: 500 mW FIXED", text);
            Assert.Contains("*)JAPAN - FIXED (DEFAULT)", text);

            // A reader with no capability file gets the file error, not a later null reference.
            Assert.ThrowsAny<IOException>(() => ReaderPreferences.Parse("NoSuchReader"));
        }

        [Fact]
        public void SourceAntennaMapAttachesRemovesAndListsAntennas()
        {
            // The map has two sources of three antennas. Attaching antenna 2, then setting antenna
            // 0 as attached, lists 0 then 2, which is antenna order and not attach order.
            SourceAntennaMap map = new SourceAntennaMap(2, 3);
            Assert.True(map.attachAntennaToSource(1, 2));
            Assert.True(map.updateAntennaSourceStatus(1, 0, true));
            Assert.Equal(new[] { 0, 2 }, map.getAntennaIdListForSource(1));
            Assert.True(map.removeAntennaFromSource(1, 2));
            Assert.Equal(new[] { 0 }, map.getAntennaIdListForSource(1));
            Assert.Empty(map.getAntennaIdListForSource(0));

            // Enabling source 5 of a two-source map does not throw; the call is ignored, so the
            // source still reads as disabled.
            map.enableSource(1, true);
            map.enableSource(5, true);
            Assert.True(map.isSourceEnabled(1));
            Assert.False(map.isSourceEnabled(5));
        }

        [Fact]
        public void SourceAntennaMapRefusesIndexesPastItsSize()
        {
            // The default map has four sources. Index 4 is one past the end, and each call answers
            // it with false or null instead of throwing.
            SourceAntennaMap map = new SourceAntennaMap();
            Assert.Equal(4, map.sourceNumber());
            Assert.False(map.attachAntennaToSource(4, 0));
            Assert.False(map.updateAntennaSourceStatus(0, 4, false));
            Assert.False(map.isAntennaAttachedToSource(0, 4));
            Assert.Null(map.getAntennaIdListForSource(4));
        }
    }
}
