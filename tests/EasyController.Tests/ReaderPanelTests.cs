using System.Windows.Forms;
using EasyControllerWin;
using Xunit;

namespace EasyController.Tests
{
    public class ReaderPanelTests
    {
        [Fact]
        public void PanelShowsWhatTheReaderHoldsAndSetsWhatIsChosen()
        {
            using (MainWindow w = new MainWindow())
            {
                w.StandIn.Power = 500;
                w.StandIn.Regulation = 2;
                w.StandIn.Channel = 5;
                w.Connected();
                Assert.Equal("500 mW", w.Control<Label>("PowerValueLabel").Text);
                Assert.Equal("FCC_US", w.Control<ComboBox>("RegulationComboBox").SelectedItem);
                Assert.Equal("5-907", w.Control<ComboBox>("ChannelComboBox").SelectedItem);
                Assert.Equal("DSB_ASK_FM0_TX40RX160", w.Control<ComboBox>("LinkProfileComboBox").SelectedItem);
                Assert.Equal("CAENRFID_EPC_C1G2", w.Control<ComboBox>("ProtocolComboBox").SelectedItem);

                // Setting SelectedItem fires the selection handler, which writes the power to the
                // reader and refreshes the label.
                w.Control<ComboBox>("PowerComboBox").SelectedItem = "1000";
                Assert.Equal(1000, w.StandIn.Power);
                Assert.Equal("1000 mW", w.Control<Label>("PowerValueLabel").Text);

                // Another regulation brings its channels and link profiles, with their defaults set.
                w.Control<ComboBox>("RegulationComboBox").SelectedItem = "ETSI_302208";
                Assert.Equal(0, w.StandIn.Regulation);
                // The regulation change refills the channel list; the Items collection is copied
                // into an ArrayList so it can be compared as an array.
                Assert.Equal(new object[] { "0", "1", "2", "3" }, new System.Collections.ArrayList(w.Control<ComboBox>("ChannelComboBox").Items).ToArray());
                w.Control<ComboBox>("ChannelComboBox").SelectedItem = "3";
                Assert.Equal(3, w.StandIn.Channel);
                w.Control<ComboBox>("LinkProfileComboBox").SelectedItem = "PR_ASK_M4_TX40RX250";
                Assert.Equal(6, w.StandIn.BitRate);
                w.Control<ComboBox>("ProtocolComboBox").SelectedItem = "CAENRFID_ISO18000_6b";
                Assert.Equal(0, w.StandIn.Protocol);

                // Radiated power of Ant0 at 1000 mW, gain 8 dBi, cable loss 2 dB.
                w.Control<TextBox>("GainTextBox0").Text = "8";
                w.Control<TextBox>("CableLossTextBox0").Text = "2";
                w.Control<Button>("EvaluateButton0").PerformClick();
                // The 8 dB gain minus the 2 dB loss leaves 6 dB over 1000 mW, and the ERP figure
                // sits below the EIRP figure checked next.
                Assert.Equal("2432 mW ERP", w.Control<Label>("RadiatedValueLabel0").Text);
                w.Control<RadioButton>("EirpRadioButton").Checked = true;
                w.Control<RadioButton>("DbmRadioButton").Checked = true;
                w.Control<Button>("EvaluateButton0").PerformClick();
                // 1000 mW is 30 dBm, and adding the net 6 dB gives 36 dBm EIRP.
                Assert.Equal("36 dBm EIRP", w.Control<Label>("RadiatedValueLabel0").Text);
                // Ant1 has no gain entered, so evaluating it raises one message and leaves its
                // label at "-".
                var texts = MainWindow.Answer(() => w.Control<Button>("EvaluateButton1").PerformClick());
                Assert.Equal(new[] { "Insert Antenna Gain" }, texts);
                Assert.Equal("-", w.Control<Label>("RadiatedValueLabel1").Text);

                // Impedance matching of Ant1 shows the reader's value.
                Assert.True(w.Control<GroupBox>("ImpedanceGroupBox1").Visible);
                Assert.Equal("-", w.Control<Label>("ImpedanceValueLabel1").Text);
                w.Control<Button>("MatchButton1").PerformClick();
                Assert.Equal(w.StandIn.Vswr["Ant1"].ToString(), w.Control<Label>("ImpedanceValueLabel1").Text);
                Assert.Equal(1.6f, w.StandIn.Vswr["Ant1"], 3);
            }
        }

        [Fact]
        public void RadiatedPowerFormulaAndMissingInput()
        {
            TextBox loss = new TextBox(), gain = new TextBox();
            ComboBox unit = new ComboBox();
            unit.Items.AddRange(new object[] { "dBi", "dBic" });
            RadiatedPowerParams p = new RadiatedPowerParams();
            // Slot 0 is accepted and slot 4 is refused.
            Assert.True(p.addAntennaParams(0, loss, gain, unit));
            Assert.False(p.addAntennaParams(4, loss, gain, unit));
            // Slot 1 was never registered, so evaluating it yields null rather than a number.
            Assert.Null(p.evaluateRadiatedPowerOutputAsString(1, 1000, false, false));
            gain.Text = "8";
            // A loss of "2,0" gives the same 2432 as a loss of 2 in the panel test, so the comma
            // is read as a decimal separator.
            loss.Text = "2,0";
            // Arguments are antenna slot, power in mW, EIRP flag and dBm flag; with both flags off
            // the result is ERP in mW.
            Assert.Equal("2432", p.evaluateRadiatedPowerOutputAsString(0, 1000, false, false));
            Assert.Equal("3989", p.evaluateRadiatedPowerOutputAsString(0, 1000, true, false));
            // With the dBm flag set, the ERP comes out as 34, below the 36 dBm EIRP.
            Assert.Equal("34", p.evaluateRadiatedPowerOutputAsString(0, 1000, false, true));
            // The second unit takes 3 dB off the gain.
            unit.SelectedIndex = 1;
            // The net gain becomes 8 - 3 - 2 = 3 dB, so the ERP about halves, from 2432 to 1219
            // mW.
            Assert.Equal("1219", p.evaluateRadiatedPowerOutputAsString(0, 1000, false, false));

            gain.Text = "";
            // An empty gain shows one message and returns the empty string, not null.
            Assert.Equal(new[] { "Insert Antenna Gain" }, MainWindow.Answer(() => Assert.Equal("", p.evaluateRadiatedPowerOutputAsString(0, 1000, false, false))));
            gain.Text = "8";
            loss.Text = "x";
            Assert.Equal(new[] { "Insert cable loss" }, MainWindow.Answer(() => Assert.Equal("", p.evaluateRadiatedPowerOutputAsString(0, 1000, false, false))));
            Assert.False(p.hasValidData(0));
            // An unparsable loss fails validation, and the loss box is emptied.
            Assert.Equal("", loss.Text);
        }
    }
}
