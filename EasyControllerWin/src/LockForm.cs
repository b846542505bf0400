/*
 * Dialog that sends a C1G2 lock command for one tag through the reader that reported it. Load
 * disables operations in the owning Main and preselects the EPC bank. The Lock button turns the
 * action and bank choices into one config word, parses the hex password, asks for confirmation,
 * then calls the tag source's lock method. FormClosed re-enables Main's operations and tag menu
 * item 2. Owner must be a Main, since both Load and FormClosed cast it. A successful lock does not
 * close the form, so further locks can be sent from the same dialog.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using com.renvolor.RFIDLibrary;

namespace EasyControllerWin
{
    public class LockForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Used only to extend the window title in Load.
        /// </summary>
        private string Active_EPC;
        /// <summary>
        /// Supplies the tag passed to the lock call and, through GetSource, the reader that
        /// performs it.
        /// </summary>
        CAENRFIDTag TheTag;

        private Label ActionLabel;
        private Label PasswordLabel;
        private ComboBox ActionComboBox;
        private TextBox PasswordTextBox;
        private Label MemoryBankLabel;
        private ComboBox MemBankComboBox;
        private System.ComponentModel.IContainer components;
        private Button LockButton;
        private ToolTip toolTip1;

        public LockForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ActiveEPC is display text only; the lock itself acts on the tag object.
        /// </summary>
        public LockForm(CAENRFIDTag tag, string ActiveEPC)
        {
            InitializeComponent();
            Active_EPC = ActiveEPC;
            this.TheTag = tag;
        }

        #region [Handlers]

        private void LockButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                uint passw = 0;
                Int32 config = 0;
                Int32 Action = 0;

                // Action codes 0..3 follow the combo order. The combo starts with no selection, so
                // its empty text leaves Action at 0.
                switch (ActionComboBox.Text)
                {
                    case "ACCESSIBLE": Action = 0; break;
                    case "PERMANENT ACCESSIBLE": Action = 1; break;
                    case "ACCESSIBLE ON SECURE": Action = 2; break;
                    case "PERMANENT UNACCESSIBLE": Action = 3; break;
                }

                // Each bank has a two-bit action field with its two mask bits ten positions
                // higher. For example, EPC with PERMANENT UNACCESSIBLE gives 0xC000 | (3 << 4) =
                // 0xC030. Only the chosen bank's bits are set, and unknown text leaves config at
                // 0.
                switch (MemBankComboBox.Text)
                {
                    // Worked example: RESERVED (KILL) with ACCESSIBLE ON SECURE gives 0xC0000 | (2
                    // << 8) = 0xC0200.
                    case "RESERVED (KILL)": config = 0xC0000 | (Action << 8); break;
                    case "RESERVED (ACCESS)": config = 0x30000 | (Action << 6); break;
                    case "EPC": config = 0xC000 | (Action << 4); break;
                    case "TID": config = 0x3000 | (Action << 2); break;
                    case "USER": config = 0xC00 | Action; break;
                }

                // "FFFFFFFF" parses to the largest UInt32. Empty text or nine or more hex digits
                // fail here, and the early return skips both the confirmation prompt and the outer
                // catch.
                try
                {
                    // First we try to parse the hex string
                    passw = UInt32.Parse(this.PasswordTextBox.Text, System.Globalization.NumberStyles.HexNumber);
                }
                catch (Exception)
                {
                    MessageBox.Show("Incorrect value. Please insert valid value", "Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Cancel sends nothing to the reader and leaves the dialog open.
                DialogResult diagRes = MessageBox.Show("Are you sure to lock this tag?", "Warning",
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                if (diagRes.Equals(DialogResult.OK))
                {
                    // A zero password selects the overload without a password. A nonzero one is
                    // cast to int, so values above 0x7FFFFFFF arrive negative with the same bits.
                    if (passw == 0)
                    {
                        TheTag.GetSource().LockTag_EPC_C1G2(TheTag, config);
                    }
                    else
                    {
                        TheTag.GetSource().LockTag_EPC_C1G2(TheTag, config, (int)passw);
                    }
                    // Reached only if the lock call returns without throwing; the form stays open
                    // afterwards.
                    MessageBox.Show("Tag locked!!!", "Information",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception)
            {
                // Every exception lands here, including reader errors from the lock call, and all
                // show the same message.
                MessageBox.Show("Incorrect value. Please insert valid value", "Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Restores what Load disabled and re-enables tag menu item 2; Owner must be a Main.
        /// </summary>
        private void LockForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            ((Main)this.Owner).EnableTagMenuItem(2);
            ((Main)this.Owner).OperationDisabling(true, true);
        }

        /// <summary>
        /// Pairs with FormClosed: operations disabled here are re-enabled there. Only the bank list
        /// gets a default, while the action list stays unselected.
        /// </summary>
        private void LockForm_Load(object sender, System.EventArgs e)
        {
            this.Text = this.Text + " " + this.Active_EPC;
            ((Main)this.Owner).OperationDisabling(false, false);
            // Index 2 preselects "EPC" in the bank list.
            MemBankComboBox.SelectedIndex = 2;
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
            this.components = new System.ComponentModel.Container();
            this.ActionLabel = new System.Windows.Forms.Label();
            this.PasswordLabel = new System.Windows.Forms.Label();
            this.ActionComboBox = new System.Windows.Forms.ComboBox();
            this.PasswordTextBox = new System.Windows.Forms.TextBox();
            this.MemoryBankLabel = new System.Windows.Forms.Label();
            this.MemBankComboBox = new System.Windows.Forms.ComboBox();
            this.LockButton = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // ActionLabel
            // 
            this.ActionLabel.AutoSize = true;
            this.ActionLabel.Location = new System.Drawing.Point(169, 9);
            this.ActionLabel.Name = "ActionLabel";
            this.ActionLabel.Size = new System.Drawing.Size(37, 13);
            this.ActionLabel.TabIndex = 19;
            this.ActionLabel.Text = "Action";
            // 
            // PasswordLabel
            // 
            this.PasswordLabel.AutoSize = true;
            this.PasswordLabel.Location = new System.Drawing.Point(357, 9);
            this.PasswordLabel.Name = "PasswordLabel";
            this.PasswordLabel.Size = new System.Drawing.Size(81, 13);
            this.PasswordLabel.TabIndex = 18;
            this.PasswordLabel.Text = "Password (Hex)";
            // 
            // ActionComboBox
            // 
            this.ActionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ActionComboBox.FormattingEnabled = true;
            this.ActionComboBox.Items.AddRange(new object[] {
            "ACCESSIBLE",
            "PERMANENT ACCESSIBLE",
            "ACCESSIBLE ON SECURE",
            "PERMANENT UNACCESSIBLE"});
            this.ActionComboBox.Location = new System.Drawing.Point(172, 25);
            this.ActionComboBox.Name = "ActionComboBox";
            this.ActionComboBox.Size = new System.Drawing.Size(172, 21);
            this.ActionComboBox.TabIndex = 16;
            // 
            // PasswordTextBox
            // 
            this.PasswordTextBox.Location = new System.Drawing.Point(360, 26);
            this.PasswordTextBox.Name = "PasswordTextBox";
            this.PasswordTextBox.Size = new System.Drawing.Size(75, 20);
            this.PasswordTextBox.TabIndex = 17;
            this.PasswordTextBox.Text = "0";
            this.toolTip1.SetToolTip(this.PasswordTextBox, "Insert hexadecimal number. Password is 4 byte (DWord) long.");
            // 
            // MemoryBankLabel
            // 
            this.MemoryBankLabel.AutoSize = true;
            this.MemoryBankLabel.Location = new System.Drawing.Point(10, 9);
            this.MemoryBankLabel.Name = "MemoryBankLabel";
            this.MemoryBankLabel.Size = new System.Drawing.Size(72, 13);
            this.MemoryBankLabel.TabIndex = 7;
            this.MemoryBankLabel.Text = "Memory Bank";
            // 
            // MemBankComboBox
            // 
            this.MemBankComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.MemBankComboBox.FormattingEnabled = true;
            this.MemBankComboBox.Items.AddRange(new object[] {
            "RESERVED (KILL)",
            "RESERVED (ACCESS)",
            "EPC",
            "TID",
            "USER"});
            this.MemBankComboBox.Location = new System.Drawing.Point(13, 25);
            this.MemBankComboBox.Name = "MemBankComboBox";
            this.MemBankComboBox.Size = new System.Drawing.Size(138, 21);
            this.MemBankComboBox.TabIndex = 6;
            // 
            // LockButton
            // 
            this.LockButton.Location = new System.Drawing.Point(444, 17);
            this.LockButton.Name = "LockButton";
            this.LockButton.Size = new System.Drawing.Size(75, 34);
            this.LockButton.TabIndex = 0;
            this.LockButton.Text = "Lock";
            this.LockButton.UseVisualStyleBackColor = true;
            this.LockButton.Click += new System.EventHandler(this.LockButton_Click);
            // 
            // LockForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(531, 63);
            this.Controls.Add(this.ActionLabel);
            this.Controls.Add(this.PasswordLabel);
            this.Controls.Add(this.MemoryBankLabel);
            this.Controls.Add(this.ActionComboBox);
            this.Controls.Add(this.LockButton);
            this.Controls.Add(this.PasswordTextBox);
            this.Controls.Add(this.MemBankComboBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "LockForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Lock Tag";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.LockForm_FormClosed);
            this.Load += new System.EventHandler(this.LockForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
