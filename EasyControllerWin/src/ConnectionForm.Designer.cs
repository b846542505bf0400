namespace EasyControllerWin
{
    partial class ConnectionForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectionForm));
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.DStatusBar = new System.Windows.Forms.ToolStripStatusLabel();
            this.InformationStatusToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.ConnectionComboBox = new System.Windows.Forms.ComboBox();
            this.ConnectionAddressLabel = new System.Windows.Forms.Label();
            this.ConnectionTypeLabel = new System.Windows.Forms.Label();
            this.ConnectionButton = new System.Windows.Forms.Button();
            this.PortComboBox = new System.Windows.Forms.ComboBox();
            this.ConnectionAddressComboBox = new System.Windows.Forms.ComboBox();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DStatusBar,
            this.InformationStatusToolStripStatusLabel});
            this.statusStrip1.Location = new System.Drawing.Point(0, 178);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(240, 22);
            this.statusStrip1.TabIndex = 13;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // DStatusBar
            // 
            this.DStatusBar.Name = "DStatusBar";
            this.DStatusBar.Size = new System.Drawing.Size(0, 17);
            // 
            // InformationStatusToolStripStatusLabel
            // 
            this.InformationStatusToolStripStatusLabel.AccessibleName = "";
            this.InformationStatusToolStripStatusLabel.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.InformationStatusToolStripStatusLabel.Name = "InformationStatusToolStripStatusLabel";
            this.InformationStatusToolStripStatusLabel.Size = new System.Drawing.Size(156, 17);
            this.InformationStatusToolStripStatusLabel.Text = "Choose a Connection type";
            // 
            // ConnectionComboBox
            // 
            this.ConnectionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ConnectionComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ConnectionComboBox.FormattingEnabled = true;
            this.ConnectionComboBox.Items.AddRange(new object[] {
            "RS232 Connection",
            "TCP/IP Connection"});
            this.ConnectionComboBox.Location = new System.Drawing.Point(12, 24);
            this.ConnectionComboBox.Name = "ConnectionComboBox";
            this.ConnectionComboBox.Size = new System.Drawing.Size(216, 32);
            this.ConnectionComboBox.TabIndex = 9;
            this.ConnectionComboBox.SelectedIndexChanged += new System.EventHandler(this.ConnectionComboBox_SelectedIndexChanged);
            // 
            // ConnectionAddressLabel
            // 
            this.ConnectionAddressLabel.AutoSize = true;
            this.ConnectionAddressLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ConnectionAddressLabel.Location = new System.Drawing.Point(9, 69);
            this.ConnectionAddressLabel.Name = "ConnectionAddressLabel";
            this.ConnectionAddressLabel.Size = new System.Drawing.Size(85, 16);
            this.ConnectionAddressLabel.TabIndex = 10;
            this.ConnectionAddressLabel.Text = "RS232 Port";
            // 
            // ConnectionTypeLabel
            // 
            this.ConnectionTypeLabel.AutoSize = true;
            this.ConnectionTypeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ConnectionTypeLabel.Location = new System.Drawing.Point(12, 5);
            this.ConnectionTypeLabel.Name = "ConnectionTypeLabel";
            this.ConnectionTypeLabel.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.ConnectionTypeLabel.Size = new System.Drawing.Size(125, 16);
            this.ConnectionTypeLabel.TabIndex = 8;
            this.ConnectionTypeLabel.Text = "Connection Type";
            // 
            // ConnectionButton
            // 
            this.ConnectionButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ConnectionButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ConnectionButton.Location = new System.Drawing.Point(73, 132);
            this.ConnectionButton.Name = "ConnectionButton";
            this.ConnectionButton.Size = new System.Drawing.Size(88, 35);
            this.ConnectionButton.TabIndex = 11;
            this.ConnectionButton.Text = "Connect";
            this.ConnectionButton.UseVisualStyleBackColor = true;
            this.ConnectionButton.Click += new System.EventHandler(this.ConnectionButton_Click);
            // 
            // PortComboBox
            // 
            this.PortComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PortComboBox.FormattingEnabled = true;
            this.PortComboBox.Location = new System.Drawing.Point(12, 94);
            this.PortComboBox.Name = "PortComboBox";
            this.PortComboBox.Size = new System.Drawing.Size(216, 32);
            this.PortComboBox.TabIndex = 14;
            this.PortComboBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.PortComboBox_KeyPress);
            // 
            // ConnectionAddressComboBox
            // 
            this.ConnectionAddressComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ConnectionAddressComboBox.FormattingEnabled = true;
            this.ConnectionAddressComboBox.Location = new System.Drawing.Point(12, 94);
            this.ConnectionAddressComboBox.Name = "ConnectionAddressComboBox";
            this.ConnectionAddressComboBox.Size = new System.Drawing.Size(216, 32);
            this.ConnectionAddressComboBox.TabIndex = 15;
            this.ConnectionAddressComboBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ConnectionAddressComboBox_KeyPress);
            // 
            // ConnectionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(240, 200);
            this.Controls.Add(this.ConnectionAddressComboBox);
            this.Controls.Add(this.PortComboBox);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.ConnectionComboBox);
            this.Controls.Add(this.ConnectionAddressLabel);
            this.Controls.Add(this.ConnectionTypeLabel);
            this.Controls.Add(this.ConnectionButton);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ConnectionForm";
            this.Text = "Connection";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ConnectionForm_FormClosed);
            this.Load += new System.EventHandler(this.ConnectionForm_Load);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel DStatusBar;
        protected internal System.Windows.Forms.ToolStripStatusLabel InformationStatusToolStripStatusLabel;
        private System.Windows.Forms.ComboBox ConnectionComboBox;
        private System.Windows.Forms.Label ConnectionAddressLabel;
        private System.Windows.Forms.Label ConnectionTypeLabel;
        private System.Windows.Forms.Button ConnectionButton;
        private System.Windows.Forms.ComboBox PortComboBox;
        private System.Windows.Forms.ComboBox ConnectionAddressComboBox;
    }
}
