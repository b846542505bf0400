/*
 * Dialog that permanently kills one tag after reading its kill password as hex and asking the user
 * to confirm. The owner must be the Main form: loading calls its OperationDisabling(false, false),
 * and closing calls EnableTagMenuItem(3) and OperationDisabling(true, true), so the owner's
 * operations stay blocked while the dialog is open. The tag and the EPC shown in the title come
 * from the two-argument constructor.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using com.renvolor.RFIDLibrary;

namespace EasyControllerWin
{
    public class KillForm : System.Windows.Forms.Form
    {
        private string Active_EPC;
        /// <summary>
        /// Set only by the two-argument constructor; the kill is sent through this tag's source.
        /// </summary>
        CAENRFIDTag TheTag;

        private Button KillButton;
        private Label KillPasswordLabel;
        private TextBox PasswordTextBox;
        private IContainer components;

        public KillForm()
        {
            InitializeComponent();
        }

        public KillForm(CAENRFIDTag tag, string ActiveEPC)
        {
            InitializeComponent();
            TheTag = tag;
            Active_EPC = ActiveEPC;
        }

        #region [Handler]

        private void KillForm_Load(object sender, System.EventArgs e)
        {
            // The designer title "Kill" becomes "Kill " followed by the EPC.
            this.Text = this.Text + " " + Active_EPC;
            ((Main)Owner).OperationDisabling(false, false);
        }

        private void KillButton_Click(object sender, System.EventArgs e)
        {
            uint acc = 0;
            try
            {
                try
                {
                    // HexNumber allows surrounding spaces but no sign, e.g. "1A2B" gives 6699;
                    // empty text, non-hex characters or a value above FFFFFFFF throw and land in
                    // the catch below, which keeps the form open.
                    acc = UInt32.Parse(PasswordTextBox.Text, System.Globalization.NumberStyles.HexNumber);
                }
                catch (Exception)
                {
                    MessageBox.Show("Invalid password format.Only hex charatcers are accepted", "Error",
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                    return;
                }

                if (MessageBox.Show("Tag Killing is an irreversable process.Tag will PERMANENTLY be unusable.",
                    "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning).Equals(DialogResult.OK))
                {
                    // In the default unchecked context the cast keeps all 32 bits, so passwords
                    // from 80000000 up arrive as negative ints.
                    TheTag.GetSource().KillTag_EPC_C1G2(TheTag, (int)acc);
                    MessageBox.Show("Tag killed!!!", "Information",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                // The form closes after the prompt whether or not the kill ran; only a bad
                // password or a CAENRFIDException keeps it open for a retry.
                this.Close();
            }
            catch (CAENRFIDException)
            {
                // The dialog stays open here so the user can retry the kill.
                MessageBox.Show("Killing was not performed. If the problem persist reconnect the reader and retry", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void KillForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            ((Main)this.Owner).EnableTagMenuItem(3);
            ((Main)this.Owner).OperationDisabling(true, true);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region [Windows Form Designer generated code]

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.KillButton = new System.Windows.Forms.Button();
            this.KillPasswordLabel = new System.Windows.Forms.Label();
            this.PasswordTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // KillButton
            // 
            this.KillButton.Location = new System.Drawing.Point(237, 8);
            this.KillButton.Name = "KillButton";
            this.KillButton.Size = new System.Drawing.Size(88, 28);
            this.KillButton.TabIndex = 0;
            this.KillButton.Text = "Kill";
            this.KillButton.UseVisualStyleBackColor = true;
            this.KillButton.Click += new System.EventHandler(this.KillButton_Click);
            // 
            // KillPasswordLabel
            // 
            this.KillPasswordLabel.AutoSize = true;
            this.KillPasswordLabel.Location = new System.Drawing.Point(12, 16);
            this.KillPasswordLabel.Name = "KillPasswordLabel";
            this.KillPasswordLabel.Size = new System.Drawing.Size(100, 13);
            this.KillPasswordLabel.TabIndex = 1;
            this.KillPasswordLabel.Text = "Kill Password (Hex):";
            // 
            // PasswordTextBox
            // 
            this.PasswordTextBox.Location = new System.Drawing.Point(118, 13);
            this.PasswordTextBox.Name = "PasswordTextBox";
            this.PasswordTextBox.Size = new System.Drawing.Size(79, 20);
            this.PasswordTextBox.TabIndex = 2;
            this.PasswordTextBox.Text = "0";
            // 
            // KillForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(353, 51);
            this.Controls.Add(this.PasswordTextBox);
            this.Controls.Add(this.KillPasswordLabel);
            this.Controls.Add(this.KillButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "KillForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Kill";
            this.Load += new System.EventHandler(this.KillForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.KillForm_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
