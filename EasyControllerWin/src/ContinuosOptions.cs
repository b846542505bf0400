/*
 * Edits continuous-inventory options kept in static fields. Load copies the fields into the
 * controls, Apply copies them back and closes, and closing re-enables Owner, so Owner must be set.
 */
using System;
using System.Windows.Forms;

namespace EasyControllerWin
{
    public partial class ContinuosOptions : Form
    {
        /// <summary>
        /// Static, so the values outlive each dialog instance.
        /// </summary>
        public static bool ContOpt_Trigger = false;
        public static bool ContOpt_RCM = false;
        public static string RCMSource = "Source_0";
        bool triggerPresent = false;
        public ContinuosOptions(bool triggerPresence)
        {
            InitializeComponent();
            triggerPresent = triggerPresence;
        }

        private void ContinuosOptions_Load(object sender, EventArgs e)
        {
            buttonpressCheckbox.Checked = ContOpt_Trigger;
            rcmCheckbox.Checked = ContOpt_RCM;
            RCMSourceComboBox.Text = RCMSource;

            // The button-press option is only editable when a trigger was reported present.
            buttonpressCheckbox.Enabled = triggerPresent;
        }

        private void applyButton_Click(object sender, EventArgs e)
        {
            ContOpt_Trigger = buttonpressCheckbox.Checked;
            ContOpt_RCM = rcmCheckbox.Checked;
            RCMSource = RCMSourceComboBox.Text;

            Close();
        }

        private void ContinuosOptions_FormClosing(object sender, FormClosingEventArgs e)
        {
            Owner.Enabled = true;
        }
    }
}
