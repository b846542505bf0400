/*
 * Lets the user enter a new EPC, its byte length and a hex access password, then writes that EPC
 * and a matching protocol control word into the tag passed to the constructor. Load fills the
 * fields from the tag and turns off Main's operations, and FormClosed turns them back on, so the
 * two bracket the dialog's lifetime. Key and text handlers on the ID and length boxes filter input
 * and report problems in the status label, but they never disable the Program button. The button
 * handler checks the input again, writes the ID, rebuilds TheTag around the new ID, writes the
 * control word, and then closes the dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Text.RegularExpressions;
using com.renvolor.RFIDLibrary;
using BaseUtils;
using System.Text;

namespace EasyControllerWin
{
    /// <summary>
    /// Dialog that writes a new EPC into the given tag and then its protocol control word. Owner
    /// must be a Main, since Load and FormClosed cast it.
    /// </summary>
    public class ProgramID : Form
    {
        /// <summary>
        /// \A and \Z anchor the match to the whole string and + needs at least one digit, so an
        /// empty string fails.
        /// </summary>
        private static bool isHexString(string test)
        {
            return System.Text.RegularExpressions.Regex.IsMatch(test, @"\A\b[0-9a-fA-F]+\b\Z");
        }

        /// <summary>
        /// Set only by the two-argument constructor. Load reads it for the window title and the
        /// default byte length, so it must be set before the form is shown.
        /// </summary>
        private string Active_EPC;
        /// <summary>
        /// Replaced in button1_Click after the ID write, so later writes address the tag by its new
        /// ID.
        /// </summary>
        CAENRFIDTag TheTag;

        /// <summary>
        /// CTOR
        /// </summary>
        public ProgramID()
        {
            InitializeComponent();
        }

        public ProgramID(CAENRFIDTag tag, string ActiveEPC)
        {
            InitializeComponent();

            this.Active_EPC = ActiveEPC;
            this.TheTag = tag;
        }

        /// <summary>
        /// The checks run in this order: password, confirmation dialog, hex ID, length box, length
        /// match. Each failure shows a message and returns before the tag is touched. Only after
        /// all of them pass does the handler write the ID and then the control word.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            UInt32 pass;
            byte[] newID = null;

            // Password Parsing
            try
            {
                // The password is read as hexadecimal, so "11223344" becomes 0x11223344. Empty,
                // non-hex or over-long text throws and is reported as an invalid password.
                pass = UInt32.Parse(this.PassowrdTextBox.Text, System.Globalization.NumberStyles.HexNumber);

                Regex regEx = new Regex(@"\A\b[0-9a-fA-F]+\b\Z");
                
                regEx.IsMatch(this.IDTextBox.Text);
            }
            catch (Exception)
            {
                MessageBox.Show("Invalid password", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Cancel returns without writing and leaves the dialog open.
            if (MessageBox.Show("Be sure that there is only the tag you want to program\n" +
                "under the RF fields of the selected source", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK)
            {
                // EPC parsing
                try
                {
                    // Any exception from the conversion is reported as an invalid ID.
                    newID = GUtils.HexStringToByteArray(this.IDTextBox.Text);
                }
                catch (Exception)
                {
                    MessageBox.Show("Invalid ID.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                int idLength;

                // Reads the box as it is now. The Leave normalisation may not have run yet if the
                // button is clicked by keyboard.
                if (!int.TryParse(IDLengthTextBox.Text, out idLength))
                {
                    MessageBox.Show("Invalid ID Length.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // The typed byte count must equal the number of parsed ID bytes, so the length box
                // acts as a confirmation.
                if (newID.Length != idLength)
                {
                    MessageBox.Show("ID length and ID doesn't match.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return;
                }

                try
                {
                    // The ID's word count, rounded up, goes into the top five bits. For 12 bytes
                    // that is 6 words, and 6 << 11 = 0x3000. For 13 bytes it is 7 words.
                    byte[] protocol_control_word = BitConverter.GetBytes((Int16)(((short)(newID.Length / 2 + newID.Length % 2)) << 11));
                    // BitConverter uses machine byte order, so on little-endian hosts the bytes
                    // are swapped to send {0x30, 0x00} high byte first.
                    protocol_control_word = BitConverter.IsLittleEndian ? new byte[2] { protocol_control_word[1], protocol_control_word[0] } : protocol_control_word;

                    // A zero password means writing without one.
                    if (pass != 0)
                    {
                        TagNotificationUtils.WriteWithRetry(this.TheTag, 1, 4, newID, (int)pass);
                    }
                    else
                    {
                        TagNotificationUtils.WriteWithRetry(this.TheTag, 1, 4, newID);
                    }

                    // Rebuilds the tag with the new bytes, filling the rest from the old ID up to
                    // the tag's reported length, so the next write addresses the tag by its new
                    // ID. Example: an 8-byte new ID on a 12-byte tag takes bytes 8 to 11 from the
                    // old ID. A longer new ID is truncated by Array.Resize.
                    int old_epc_length = newID.Length;
                    Array.Resize(ref newID, TheTag.GetLength());
                    if (old_epc_length < newID.Length)
                    {
                        Array.Copy(TheTag.GetId(), old_epc_length, newID, old_epc_length, newID.Length - old_epc_length);
                    }
                    // Keeps the tag's reported length and source, so only the ID bytes change.
                    TheTag = new CAENRFIDTag(newID, TheTag.GetLength(), TheTag.GetSource());

                    // Must run after the ID write and the rebuild above, since the tag is now
                    // addressed by its new ID.
                    if (pass != 0)
                    {
                        TagNotificationUtils.WriteWithRetry(this.TheTag, 1, 2, protocol_control_word, (int)pass);
                    }
                    else
                    {
                        TagNotificationUtils.WriteWithRetry(this.TheTag, 1, 2, protocol_control_word);
                    }

                    MessageBox.Show("The Tag was reprogrammed with new ID." + Environment.NewLine + Environment.NewLine + "NOW DO NEW INVENTORY, IN ORDER TO RETRIEVE THIS TAG WITH ITS NEW ID", this.IDTextBox.Text.ToUpper() + " - Successfull programmed! ", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                catch (Exception)
                {
                    // Reached if either write throws. If the control-word write fails, the ID
                    // write has already been made.
                    MessageBox.Show("Tag wasn't program due to an error. If the reader doesn't seems to work" + Environment.NewLine + "please try to disconnect and reconnect, or check connection!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                // Closes on both success and failure. FormClosed then re-enables Main's
                // operations.
                this.Close();
            }
        }


        /// <summary>
        /// Replaces the defaults set in InitializeComponent. Setting each Text fires that box's
        /// TextChanged handler, so the ID is checked against the default length of 12 before the
        /// length box is set. The status label ends up showing whatever the length handler writes
        /// last.
        /// </summary>
        private void ProgramID_Load(object sender, EventArgs e)
        {

            this.IDTextBox.Text = GUtils.RegroupByte(this.TheTag.GetId());
            this.Text = this.Text + " " + this.Active_EPC;

            this.PassowrdTextBox.Text = "0";
            // Half the hex character count, e.g. "AABBCCDDEEFF" gives 6.
            this.IDLengthTextBox.Text = (Active_EPC.Length / 2).ToString();
            ((Main)Owner).OperationDisabling(false, false);
        }

        /// <summary>
        /// Undoes the OperationDisabling(false, false) call made in Load.
        /// </summary>
        private void ProgramID_FormClosed(object sender, FormClosedEventArgs e)
        {
            ((Main)Owner).EnableTagMenuItem(0);

            ((Main)Owner).OperationDisabling(true, true);
        }

        /// <summary>
        /// The word check takes priority over the length check. Example with length 12, so count is
        /// 24: 22 characters gives the word warning, 20 gives the padding warning, and 24 clears
        /// the label. Text longer than count is not flagged here.
        /// </summary>
        private void IDTextBox_TextChanged(object sender, EventArgs e)
        {

            // Counts hex characters, two per byte, so 12 bytes gives 24. An empty or non-numeric
            // length gives -1, which no text length matches.
            int count = int.TryParse(IDLengthTextBox.Text, out count) ? count * 2 : -1;
            // Four hex characters make one 16-bit word.
            if (this.IDTextBox.Text.Length % 4 != 0)
            {
                ProgramIDToolStripStatusLabel.ForeColor = Color.OrangeRed;
                ProgramIDToolStripStatusLabel.Text = "ID length should be word-oriented.";
            } 
            else if (this.IDTextBox.Text.Length < count)
            {
                ProgramIDToolStripStatusLabel.ForeColor = Color.DarkGoldenrod;
                ProgramIDToolStripStatusLabel.Text = "ID Length mismatch. ID will be left-padded with zeros.";
            }
            else
            {
                ProgramIDToolStripStatusLabel.ForeColor = SystemColors.ControlText;
                ProgramIDToolStripStatusLabel.Text = "";
            }
        }

        /// <summary>
        /// Blocks a key only when the text is exactly count characters long. Text that is already
        /// longer, for example after the length box is lowered, does not block further typing here.
        /// </summary>
        private void IDTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            int count = int.TryParse(IDLengthTextBox.Text, out count) ? count * 2 : -1;
            // Backspace is always let through, so text can be deleted even at the length limit.
            if (e.KeyChar.Equals((Char)((Byte)Keys.Back)))
            {
                return;
            }
            // KeyChar.ToString() is a single character, so Contains checks whether that character
            // is in the set. Control keys other than Backspace are marked handled as well.
            if (!allowedChars.Contains(e.KeyChar.ToString())) {
                ProgramIDToolStripStatusLabel.ForeColor = Color.OrangeRed;
                ProgramIDToolStripStatusLabel.Text = "Only hexadecimal character allowed.";
                e.Handled = true;
            }
            else if (this.IDTextBox.Text.Length == count)
            {
                ProgramIDToolStripStatusLabel.ForeColor = Color.OrangeRed;
                ProgramIDToolStripStatusLabel.Text = "ID length reached.";
                e.Handled = true;
            }
            else
            {
                ProgramIDToolStripStatusLabel.ForeColor = SystemColors.ControlText;
                ProgramIDToolStripStatusLabel.Text = "";
            }
        }
        /// <summary>
        /// Both letter cases are listed because each typed character is checked as it is typed,
        /// before any case change.
        /// </summary>
        private static string allowedChars = "0123456789ABCDEFabcdef";

        /// <summary>
        /// Fixes up the length box when focus leaves it. IDLengthTextBox_KeyPress only screens
        /// digits, so letters and '-' can reach here. Examples: "7" becomes "8", "0" becomes "2",
        /// "-4" becomes "2", and "-3" becomes "-4" and then "2".
        /// </summary>
        private void IDLengthTextBox_Leave(object sender, EventArgs e)
        {
            int idLength = -1;
            if (!int.TryParse(IDLengthTextBox.Text, out idLength))
            {
                // Non-numeric input falls back to the ID text's byte count, or 2 when the ID is
                // empty.
                idLength = IDTextBox.Text.Equals("") ? 2 : IDTextBox.Text.Length / 2;
            }
            idLength = idLength == 0 ? 2 : idLength;
            IDLengthTextBox.Text = idLength.ToString();
            // The checks below write the text but don't update idLength, so a later check
            // overwrites an earlier one: 63 becomes "64", then "62".
            if (idLength % 2 != 0)
            {
                // For a positive odd number idLength % 2 is 1, so 7 becomes 8. For a negative odd
                // number it is -1, so -3 becomes -4, and the check below then replaces it.
                IDLengthTextBox.Text = (idLength + idLength % 2).ToString();
            }
            if (idLength > 62)
            {
                IDLengthTextBox.Text = "62";
            }
            if (idLength < 0)
            {
                IDLengthTextBox.Text = "2";
            }
        }

        /// <summary>
        /// Only reports on the value and never changes it. The range limit is enforced by
        /// IDLengthTextBox_KeyPress and IDLengthTextBox_Leave, so a negative even value clears the
        /// label here.
        /// </summary>
        private void IDLengthTextBox_TextChanged(object sender, EventArgs e)
        {
            int idLength;
            if (int.TryParse(IDLengthTextBox.Text, out idLength))
            {
                if (idLength % 2 != 0 || idLength == 0)
                {
                    ProgramIDToolStripStatusLabel.ForeColor = Color.OrangeRed;
                    ProgramIDToolStripStatusLabel.Text = "ID Length must be even and non-zero positive";
                }
                else
                {
                    ProgramIDToolStripStatusLabel.ForeColor = SystemColors.ControlText;
                    ProgramIDToolStripStatusLabel.Text = "";
                }
            }
            else
            {
                ProgramIDToolStripStatusLabel.ForeColor = Color.OrangeRed;
                ProgramIDToolStripStatusLabel.Text = "ID should be a valid number.";
            }
        }

        /// <summary>
        /// Screens only digits typed after text that already parses. An empty box accepts any first
        /// digit, and MaxLength 2 caps the box at two characters. The prediction treats the digit
        /// as added at the end wherever the caret is, so typing '1' before "6" is checked as 61,
        /// not 16.
        /// </summary>
        private void IDLengthTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            int val;
            if (int.TryParse(IDLengthTextBox.Text, out val))
            {
                if (char.IsDigit(e.KeyChar))
                {
                    // Predicts the value as if the digit were appended: "6" followed by '3' gives
                    // 63, which is rejected.
                    val = val * 10;
                    val += int.Parse(e.KeyChar.ToString());
                    if (val > 62)
                    {
                        ProgramIDToolStripStatusLabel.ForeColor = Color.OrangeRed;
                        ProgramIDToolStripStatusLabel.Text = "Max EPC length allowed must be 62 bytes.";
                        e.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Owns toolTip1 and notifyIcon1, which are built with it, and is disposed in Dispose.
        /// </summary>
        private IContainer components;
        private Button ProgramIDButton;
        private Label IDLabel;
        private TextBox IDTextBox;
        private NotifyIcon notifyIcon1;
        private Label PasswordLabel;
        private TextBox PassowrdTextBox;
        private ToolTip toolTip1;
        private TextBox IDLengthTextBox;
        private Label IDLengthLabel;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel ProgramIDToolStripStatusLabel;

        /// <summary>
        /// Disposes the components container before the base class disposes the form and its child
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The default texts set here (ID, password "11223344", length "12") are replaced in Load
        /// before the user sees them. Any handler wired here must also exist on the class.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.ProgramIDButton = new Button();
            this.IDLabel = new Label();
            this.IDTextBox = new TextBox();
            this.notifyIcon1 = new NotifyIcon(this.components);
            this.PasswordLabel = new Label();
            this.PassowrdTextBox = new TextBox();
            this.toolTip1 = new ToolTip(this.components);
            this.IDLengthTextBox = new TextBox();
            this.IDLengthLabel = new Label();
            this.statusStrip1 = new StatusStrip();
            this.ProgramIDToolStripStatusLabel = new ToolStripStatusLabel();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ProgramIDButton
            // 
            this.ProgramIDButton.Location = new Point(438, 12);
            this.ProgramIDButton.Name = "ProgramIDButton";
            this.ProgramIDButton.Size = new Size(73, 37);
            this.ProgramIDButton.TabIndex = 0;
            this.ProgramIDButton.Text = "Program";
            this.ProgramIDButton.UseVisualStyleBackColor = true;
            this.ProgramIDButton.Click += new EventHandler(this.button1_Click);
            // 
            // IDLabel
            // 
            this.IDLabel.AutoSize = true;
            this.IDLabel.Location = new Point(112, 6);
            this.IDLabel.Name = "IDLabel";
            this.IDLabel.Size = new Size(46, 13);
            this.IDLabel.TabIndex = 1;
            this.IDLabel.Text = "ID (Hex)";
            // 
            // IDTextBox
            // 
            this.IDTextBox.Location = new Point(115, 24);
            this.IDTextBox.Name = "IDTextBox";
            this.IDTextBox.Size = new Size(213, 20);
            this.IDTextBox.TabIndex = 2;
            this.IDTextBox.Text = "00112233445566778899AABBCCDDEEFF";
            this.toolTip1.SetToolTip(this.IDTextBox, "Insert the new EPC (ID) code here.\r\nID must be in hex number format. The Standard length of ID is 12 byte.");
            this.IDTextBox.TextChanged += new EventHandler(this.IDTextBox_TextChanged);
            this.IDTextBox.KeyPress += new KeyPressEventHandler(this.IDTextBox_KeyPress);
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.Text = "notifyIcon1";
            this.notifyIcon1.Visible = true;
            // 
            // PasswordLabel
            // 
            this.PasswordLabel.AutoSize = true;
            this.PasswordLabel.Location = new Point(337, 6);
            this.PasswordLabel.Name = "PasswordLabel";
            this.PasswordLabel.Size = new Size(81, 13);
            this.PasswordLabel.TabIndex = 18;
            this.PasswordLabel.Text = "Password (Hex)";
            // 
            // PassowrdTextBox
            // 
            this.PassowrdTextBox.Location = new Point(340, 24);
            this.PassowrdTextBox.Name = "PassowrdTextBox";
            this.PassowrdTextBox.Size = new Size(78, 20);
            this.PassowrdTextBox.TabIndex = 17;
            this.PassowrdTextBox.Text = "11223344";
            this.toolTip1.SetToolTip(this.PassowrdTextBox, "Insert hexadecimal number. Password is 4 byte (DWord) long.");
            // 
            // IDLengthTextBox
            // 
            this.IDLengthTextBox.Location = new Point(22, 24);
            this.IDLengthTextBox.MaxLength = 2;
            this.IDLengthTextBox.Name = "IDLengthTextBox";
            this.IDLengthTextBox.Size = new Size(78, 20);
            this.IDLengthTextBox.TabIndex = 19;
            this.IDLengthTextBox.Text = "12";
            this.IDLengthTextBox.TextChanged += new EventHandler(this.IDLengthTextBox_TextChanged);
            this.IDLengthTextBox.KeyPress += new KeyPressEventHandler(this.IDLengthTextBox_KeyPress);
            this.IDLengthTextBox.Leave += new EventHandler(this.IDLengthTextBox_Leave);
            // 
            // IDLengthLabel
            // 
            this.IDLengthLabel.AutoSize = true;
            this.IDLengthLabel.Location = new Point(19, 6);
            this.IDLengthLabel.Name = "IDLengthLabel";
            this.IDLengthLabel.Size = new Size(84, 13);
            this.IDLengthLabel.TabIndex = 20;
            this.IDLengthLabel.Text = "ID length (bytes)";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new ToolStripItem[] { this.ProgramIDToolStripStatusLabel });
            this.statusStrip1.Location = new Point(0, 62);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new Size(523, 22);
            this.statusStrip1.TabIndex = 21;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // ProgramIDToolStripStatusLabel
            // 
            this.ProgramIDToolStripStatusLabel.Name = "ProgramIDToolStripStatusLabel";
            this.ProgramIDToolStripStatusLabel.Size = new Size(0, 17);
            // 
            // ProgramID
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(523, 84);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.IDLengthLabel);
            this.Controls.Add(this.IDLengthTextBox);
            this.Controls.Add(this.PasswordLabel);
            this.Controls.Add(this.PassowrdTextBox);
            this.Controls.Add(this.IDTextBox);
            this.Controls.Add(this.IDLabel);
            this.Controls.Add(this.ProgramIDButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "ProgramID";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "ProgramID";
            this.FormClosed += new FormClosedEventHandler(this.ProgramID_FormClosed);
            this.Load += new EventHandler(this.ProgramID_Load);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
