/*
 * Lets the user pick, for each of four antennas, which of four RF outputs its multiplexer uses,
 * and which two GPIO numbers drive the multiplexer's A0 and A1 lines. On load it copies the
 * owner's current MuxSettings into sixteen check boxes and two spinners. OK writes them back and
 * closes, while Cancel only closes. The form must be shown with an owner of type Main, because
 * load, OK and close all cast Owner to it. The two ValueChanged handlers stop A0 and A1 from
 * holding the same GPIO number.
 */
using System;
using System.Windows.Forms;

namespace EasyControllerWin
{
    public partial class GPIOMuxOptions : Form
    {
        /// <summary>
        /// Last value each spinner settled on, compared with the new value to tell whether the user
        /// stepped up or down.
        /// </summary>
        private decimal A1LastValue;
        private decimal A0LastValue;
        /// <summary>
        /// True while Load is assigning values, so the ValueChanged handlers skip their collision
        /// check.
        /// </summary>
        private bool startup;

        public GPIOMuxOptions()
        {
            InitializeComponent();
        }

        private void GPIOMuxOptions_Load(object sender, EventArgs e)
        {
            // Starting A0 at 0 and A1 at 1 keeps the spinners distinct and seeds the last values
            // before the stored settings are applied.
            startup = true;
            MUXA0NumericUpDown.Value = 0;
            MUXA1NumericUpDown.Value = 1;
            A0LastValue = MUXA0NumericUpDown.Value;
            A1LastValue = MUXA1NumericUpDown.Value;

            MuxSettings muxSettings = ((Main)Owner).MuxCurrentSettings;
            // RF out index is antenna * 4 + output, so Ant 2 RF Out 1 is index 9; OK uses the same
            // mapping.
            Mux0RFOut0CheckBox.Checked = muxSettings.GetRFOut(0);
            Mux0RFOut1CheckBox.Checked = muxSettings.GetRFOut(1);
            Mux0RFOut2CheckBox.Checked = muxSettings.GetRFOut(2);
            Mux0RFOut3CheckBox.Checked = muxSettings.GetRFOut(3);

            Mux1RFOut0CheckBox.Checked = muxSettings.GetRFOut(4);
            Mux1RFOut1CheckBox.Checked = muxSettings.GetRFOut(5);
            Mux1RFOut2CheckBox.Checked = muxSettings.GetRFOut(6);
            Mux1RFOut3CheckBox.Checked = muxSettings.GetRFOut(7);

            Mux2RFOut0CheckBox.Checked = muxSettings.GetRFOut(8);
            Mux2RFOut1CheckBox.Checked = muxSettings.GetRFOut(9);
            Mux2RFOut2CheckBox.Checked = muxSettings.GetRFOut(10);
            Mux2RFOut3CheckBox.Checked = muxSettings.GetRFOut(11);

            Mux3RFOut0CheckBox.Checked = muxSettings.GetRFOut(12);
            Mux3RFOut1CheckBox.Checked = muxSettings.GetRFOut(13);
            Mux3RFOut2CheckBox.Checked = muxSettings.GetRFOut(14);
            Mux3RFOut3CheckBox.Checked = muxSettings.GetRFOut(15);

            // Stored GPIO numbers must lie within 0 to 12, or NumericUpDown throws on assignment.
            MUXA0NumericUpDown.Value = (decimal)muxSettings.GetAux(0);
            MUXA1NumericUpDown.Value = (decimal)muxSettings.GetAux(1);

            startup = false;
        }

        private void MUXA0NumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            // On a clash, the value moves one further in the direction the user moved, or back one
            // step at the range end. With A1 = 5 and A0 going from 4 to 5, A0 becomes 6. With A1 =
            // 12 and A0 going from 11 to 12, 13 exceeds 12, so A0 returns to 11. The nested
            // ValueChanged no longer sees a clash and only records the value.
            if (MUXA1NumericUpDown.Value.Equals(MUXA0NumericUpDown.Value) && !startup)
            {
                if (A0LastValue < MUXA0NumericUpDown.Value)
                {
                    if ((MUXA0NumericUpDown.Value + 1) > MUXA0NumericUpDown.Maximum)
                        MUXA0NumericUpDown.Value -= 1;
                    else
                        MUXA0NumericUpDown.Value += 1;
                }
                else
                {
                    if ((MUXA0NumericUpDown.Value - 1) < MUXA0NumericUpDown.Minimum)
                        MUXA0NumericUpDown.Value += 1;
                    else
                        MUXA0NumericUpDown.Value -= 1;
                }
            }

            // Recorded after any adjustment, so the next change compares against the value
            // actually shown.
            A0LastValue = MUXA0NumericUpDown.Value;
        }

        private void MUXA1NumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            // Same clash rule as A0, mirrored for A1.
            if (MUXA0NumericUpDown.Value.Equals(MUXA1NumericUpDown.Value) && !startup)
            {
                if (A1LastValue < MUXA1NumericUpDown.Value)
                {
                    if ((MUXA1NumericUpDown.Value + 1) > MUXA1NumericUpDown.Maximum)
                        MUXA1NumericUpDown.Value -= 1;
                    else
                        MUXA1NumericUpDown.Value += 1;
                }
                else
                {
                    if ((MUXA1NumericUpDown.Value - 1) < MUXA1NumericUpDown.Minimum)
                        MUXA1NumericUpDown.Value += 1;
                    else
                        MUXA1NumericUpDown.Value -= 1;
                }
            }

            A1LastValue = MUXA1NumericUpDown.Value;
        }

        /// <summary>
        /// Runs however the form closes (OK, Cancel or the title bar), so the owner's mux menu is
        /// always re-enabled.
        /// </summary>
        private void GPIOMuxOptions_FormClosed(object sender, FormClosedEventArgs e)
        {
            ((Main)Owner).EnableMuxMenu();
        }

        private void MuxOKButton_Click(object sender, EventArgs e)
        {
            MuxSettings muxSettings = ((Main)Owner).MuxCurrentSettings;
            muxSettings.SetRFOut(0, Mux0RFOut0CheckBox.Checked);
            muxSettings.SetRFOut(1, Mux0RFOut1CheckBox.Checked);
            muxSettings.SetRFOut(2, Mux0RFOut2CheckBox.Checked);
            muxSettings.SetRFOut(3, Mux0RFOut3CheckBox.Checked);

            muxSettings.SetRFOut(4, Mux1RFOut0CheckBox.Checked);
            muxSettings.SetRFOut(5, Mux1RFOut1CheckBox.Checked);
            muxSettings.SetRFOut(6, Mux1RFOut2CheckBox.Checked);
            muxSettings.SetRFOut(7, Mux1RFOut3CheckBox.Checked);

            muxSettings.SetRFOut(8, Mux2RFOut0CheckBox.Checked);
            muxSettings.SetRFOut(9, Mux2RFOut1CheckBox.Checked);
            muxSettings.SetRFOut(10, Mux2RFOut2CheckBox.Checked);
            muxSettings.SetRFOut(11, Mux2RFOut3CheckBox.Checked);

            muxSettings.SetRFOut(12, Mux3RFOut0CheckBox.Checked);
            muxSettings.SetRFOut(13, Mux3RFOut1CheckBox.Checked);
            muxSettings.SetRFOut(14, Mux3RFOut2CheckBox.Checked);
            muxSettings.SetRFOut(15, Mux3RFOut3CheckBox.Checked);

            // The spinners show whole numbers from 0 to 12, so the int cast keeps the shown GPIO
            // number.
            muxSettings.SetAux(0, (int)MUXA0NumericUpDown.Value);
            muxSettings.SetAux(1, (int)MUXA1NumericUpDown.Value);

            Close();
        }

        private void MuxCancelButton_Click(object sender, EventArgs e)
        {
            // Nothing is written back, so edits are dropped and the next load shows the stored
            // settings again.
            Close();
        }
    }
}
