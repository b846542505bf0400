/*
 * Tests continuous inventory, the real continuous (RCM) mode, the GPIO multiplexer and the GPIO
 * dialog of MainWindow. Each window test connects, clicks menu items, then runs the message loop
 * with MainWindow.Pump so timers and queued UI work finish before rows and labels are read. In the
 * rows, column 0 is the EPC, 2 the read point, 4 the RSSI and 5 the read count.
 * ContinuosOptions.ContOpt_RCM is static and shared, so a test that turns it on clears it again in
 * finally.
 */
using System.Linq;
using System.Windows.Forms;
using BaseUtils;
using EasyControllerWin;
using Xunit;

namespace EasyController.Tests
{
    public class ContinuousMuxGpioTests
    {
        [Fact]
        public void ContinuousInventoryRepeatsRoundsUntilStopped()
        {
            using (MainWindow w = new MainWindow().Connected())
            {
                // RCM is cleared first because the static option may still be set from another
                // test.
                ContinuosOptions.ContOpt_RCM = false;
                w.Item("StartContinuousMenuItem").PerformClick();
                Assert.False(w.Item("StartContinuousMenuItem").Enabled);
                // 2.2 seconds of pumped messages should give at least 8 rounds, counted in column
                // 5 of the first row.
                MainWindow.Pump(2200);
                w.Item("StopContinuousMenuItem").PerformClick();
                int rounds = int.Parse(w.Rows()[0][5]);
                Assert.True(rounds >= 8, "rounds: " + rounds);
                Assert.NotEqual("-", w.Control<Label>("S0res_AcqSecLabel").Text);
                // With the same tags read in each round, the mean count equals the busiest round,
                // which gives 100%. {0:F} formats it the way the label does.
                Assert.Equal(string.Format("{0:F}%", 100.0), w.Control<Label>("S0res_EffLabel").Text);
                // Pumping after Stop must add no rounds, so the count stays the same.
                MainWindow.Pump(500);
                Assert.Equal(rounds.ToString(), w.Rows()[0][5]);
                Assert.True(w.Item("StartContinuousMenuItem").Enabled);
            }
        }

        [Fact]
        public void RealContinuousModeTakesTagsFromEventsAndAbortsTheStream()
        {
            using (MainWindow w = new MainWindow().Connected())
            {
                // While the options dialog is open the main form is disabled; Apply enables it
                // again once the loop is pumped.
                w.Item("ContinuousOptionsMenuItem").PerformClick();
                Assert.False(w.Main.Enabled);
                ContinuosOptions options = MainWindow.OpenForm<ContinuosOptions>();
                MainWindow.Field<CheckBox>(options, "rcmCheckbox").Checked = true;
                MainWindow.Field<ComboBox>(options, "RCMSourceComboBox").SelectedItem = "Source_0";
                MainWindow.Field<Button>(options, "applyButton").PerformClick();
                MainWindow.Pump();
                Assert.True(w.Main.Enabled);
                try
                {
                    w.Item("StartContinuousMenuItem").PerformClick();
                    MainWindow.Pump(800);
                    w.Item("StopContinuousMenuItem").PerformClick();
                    MainWindow.Pump();
                    // Stopping sends exactly one abort on the event stream.
                    Assert.Equal(1, w.StandIn.AbortsSeen);
                    Assert.Equal(new[] { "E20000000000000000000001", "E20000000000000000000002" }, w.Rows().Select(r => r[0]));
                    Assert.True(int.Parse(w.Rows()[0][5]) >= 2);
                    // The second tag reports -61 in the RSSI column.
                    Assert.Equal("-61", w.Rows()[1][4]);
                    // The link answers normally after the abort.
                    w.Item("InventoryMenuItem").PerformClick();
                    Assert.Equal(2, w.Rows().Length);
                    Assert.Equal("2 tags listed", w.Control<ToolStripStatusLabel>("StatusLabel").Text);
                }
                finally
                {
                    ContinuosOptions.ContOpt_RCM = false;
                }
            }
        }

        [Fact]
        public void MuxRoundsRunPerCheckedRfOutAndDriveTheSelectorLines()
        {
            using (MainWindow w = new MainWindow().Connected())
            {
                // Marking the mux as attached enables its options. RFOut 1 and RFOut 2 of mux 0
                // are then chosen.
                w.Item("MuxAttachedMenuItem").PerformClick();
                w.Item("MuxOptionsMenuItem").PerformClick();
                GPIOMuxOptions mux = MainWindow.OpenForm<GPIOMuxOptions>();
                MainWindow.Field<CheckBox>(mux, "Mux0RFOut1CheckBox").Checked = true;
                MainWindow.Field<CheckBox>(mux, "Mux0RFOut2CheckBox").Checked = true;
                MainWindow.Field<Button>(mux, "MuxOKButton").PerformClick();
                MainWindow.Pump();
                Assert.True(w.Item("MuxOptionsMenuItem").Enabled);
                // Bit 7 is set beforehand to show that the selector writes leave the other lines
                // as they were.
                w.StandIn.IOValue = 0x80;
                w.Item("InventoryMenuItem").PerformClick();
                // Each checked RFOut gets its own round, so each tag appears twice, with the RFOut
                // suffix on its read point.
                Assert.Equal(new[] {
                    "E20000000000000000000001 Ant0( RFOut 1 )", "E20000000000000000000002 Ant0( RFOut 1 )",
                    "E20000000000000000000001 Ant0( RFOut 2 )", "E20000000000000000000002 Ant0( RFOut 2 )" },
                    w.Rows().Select(r => r[0] + " " + r[2]));
                // The last round selected RFOut 2: line 1 set, line 0 clear, the other lines kept.
                Assert.Equal(0x82, w.StandIn.IOValue);
            }
        }

        [Fact]
        public void MuxSelectorBitsFollowTheRfOutNumber()
        {
            MuxSettings mux = new MuxSettings(new bool[16], new[] { 3, 5 });
            Assert.Equal(0x01, Main.MuxSelectorValue(0x29, mux, 0));
            Assert.Equal(0x09, Main.MuxSelectorValue(0x01, mux, 1));
            Assert.Equal(0x21, Main.MuxSelectorValue(0x09, mux, 2));
            Assert.Equal(0x29, Main.MuxSelectorValue(0x00 | 0x01, mux, 3));
        }

        /// <summary>
        /// The pin controls are fields named gpioControl0, gpioControl1 and so on, reached through
        /// MainWindow.Field.
        /// </summary>
        private static GPIOControl Pin(GPIOForm form, int i)
        {
            return MainWindow.Field<GPIOControl>(form, "gpioControl" + i);
        }

        [Fact]
        public void GpioDialogWritesTheRegistersAndRestoresBadText()
        {
            using (MainWindow w = new MainWindow().Connected())
            {
                w.Item("GPIOMenuItem").PerformClick();
                GPIOForm gpio = MainWindow.OpenForm<GPIOForm>();
                MainWindow.Pump();
                TextBox values = MainWindow.Field<TextBox>(gpio, "GPIOValuesHexTextBox");
                TextBox directions = MainWindow.Field<TextBox>(gpio, "GPIODirectionsHexTextBox");
                Assert.Equal("0x0000", values.Text);
                // The inventory menu is disabled while the GPIO dialog is open.
                Assert.False(w.Item("InventoryMenu").Enabled);

                // Apply writes both hex boxes to the reader: direction 0x0F and value 0x05.
                directions.Text = "0x000F";
                values.Text = "0x0005";
                MainWindow.Field<Button>(gpio, "GPIOApplyButton").PerformClick();
                Assert.Equal(0x05, w.StandIn.IOValue);
                Assert.Equal(0x0F, w.StandIn.IODirection);
                // Refresh reads back a value the reader changed outside the dialog.
                w.StandIn.IOValue = 0x06;
                MainWindow.Field<Button>(gpio, "GPIORefreshActiveSettingsButton").PerformClick();
                Assert.Equal("0x0006", values.Text);

                // The Leave handler is non-public and is called through reflection. Text that does
                // not parse is replaced by the last good value.
                values.Text = "xyz";
                typeof(GPIOForm).GetMethod("GPIOValuesHexTextBox_Leave", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(gpio, new object[] { values, System.EventArgs.Empty });
                Assert.Equal("0x0006", values.Text);
                gpio.Close();
                MainWindow.Pump();
                // Closing the dialog enables the inventory menu again.
                Assert.True(w.Item("InventoryMenu").Enabled);
            }
        }

        [Fact]
        public void GpioMaskSpreadsOverEnabledPinsOnly()
        {
            using (MainWindow w = new MainWindow().Connected())
            {
                // Pin 1 disabled, pin 3 fixed as output.
                GConfig.instance().Reader.GPIOS = new uint[] { 1, 0, 1, 3 };
                // The reader's bit 2 (pin 2) is an output.
                w.StandIn.IODirection = 0x4;
                w.Item("GPIOMenuItem").PerformClick();
                GPIOForm gpio = MainWindow.OpenForm<GPIOForm>();
                MainWindow.Pump();
                // GPIOS mode 0 disables pin 1's control. Pin 2 is free (mode 1), so its direction
                // comes from the reader, where bit 2 marks it as an output.
                Assert.False(Pin(gpio, 1).Enabled);
                bool isIn, isOn;
                Pin(gpio, 2).getGPIOState(out isIn, out isOn);
                Assert.False(isIn);
                TextBox directions = MainWindow.Field<TextBox>(gpio, "GPIODirectionsHexTextBox");
                // A set direction bit means output, as with IODirection. 0x0009 clears bit 2,
                // which turns pin 2 from output into input.
                directions.Text = "0x0009";
                typeof(GPIOForm).GetMethod("GPIODirectionsHexTextBox_Leave", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(gpio, new object[] { directions, System.EventArgs.Empty });
                // Bits 0 and 3 go to pins 0 and 3, bit 2 to pin 2: out, in, out.
                Pin(gpio, 0).getGPIOState(out isIn, out isOn);
                Assert.False(isIn);
                Pin(gpio, 2).getGPIOState(out isIn, out isOn);
                Assert.True(isIn);
                Pin(gpio, 3).getGPIOState(out isIn, out isOn);
                Assert.False(isIn);
                gpio.Close();
                MainWindow.Pump();
            }
        }
    }
}
