namespace EasyControllerWin
{
    partial class ContinuosOptions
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContinuosOptions));
            this.buttonpressCheckbox = new System.Windows.Forms.CheckBox();
            this.rcmCheckbox = new System.Windows.Forms.CheckBox();
            this.applyButton = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.RCMSourceComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonpressCheckbox
            // 
            this.buttonpressCheckbox.AutoSize = true;
            this.buttonpressCheckbox.Location = new System.Drawing.Point(12, 78);
            this.buttonpressCheckbox.Name = "buttonpressCheckbox";
            this.buttonpressCheckbox.Size = new System.Drawing.Size(146, 17);
            this.buttonpressCheckbox.TabIndex = 0;
            this.buttonpressCheckbox.Text = "Inventory on button press";
            this.toolTip1.SetToolTip(this.buttonpressCheckbox, "Reader performs inventory only when the dedicate button is pressed.\r\nRCM must be enabled.\r\n");
            this.buttonpressCheckbox.UseVisualStyleBackColor = true;
            // 
            // rcmCheckbox
            // 
            this.rcmCheckbox.AutoSize = true;
            this.rcmCheckbox.Location = new System.Drawing.Point(12, 12);
            this.rcmCheckbox.Name = "rcmCheckbox";
            this.rcmCheckbox.Size = new System.Drawing.Size(206, 17);
            this.rcmCheckbox.TabIndex = 2;
            this.rcmCheckbox.Text = "ContOpt_RCM (Real Continuos Mode)";
            this.toolTip1.SetToolTip(this.rcmCheckbox, resources.GetString("rcmCheckbox.ToolTip"));
            this.rcmCheckbox.UseVisualStyleBackColor = true;
            // 
            // applyButton
            // 
            this.applyButton.Location = new System.Drawing.Point(56, 107);
            this.applyButton.Name = "applyButton";
            this.applyButton.Size = new System.Drawing.Size(116, 26);
            this.applyButton.TabIndex = 3;
            this.applyButton.Text = "Apply";
            this.applyButton.UseVisualStyleBackColor = true;
            this.applyButton.Click += new System.EventHandler(this.applyButton_Click);
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 10000;
            this.toolTip1.InitialDelay = 500;
            this.toolTip1.ReshowDelay = 100;
            this.toolTip1.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            // 
            // RCMSourceComboBox
            // 
            this.RCMSourceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.RCMSourceComboBox.DropDownWidth = 4;
            this.RCMSourceComboBox.FormattingEnabled = true;
            this.RCMSourceComboBox.Items.AddRange(new object[] {
            "Source_0",
            "Source_1",
            "Source_2",
            "Source_3"});
            this.RCMSourceComboBox.Location = new System.Drawing.Point(76, 35);
            this.RCMSourceComboBox.Name = "RCMSourceComboBox";
            this.RCMSourceComboBox.Size = new System.Drawing.Size(81, 21);
            this.RCMSourceComboBox.TabIndex = 4;
            this.toolTip1.SetToolTip(this.RCMSourceComboBox, "This is the  logical source where ContOpt_RCM is performed. Note that ContOpt_RCM requires\r\na single logical source.");
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(22, 38);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(44, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Source:";
            // 
            // ContinuosOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(224, 145);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.RCMSourceComboBox);
            this.Controls.Add(this.applyButton);
            this.Controls.Add(this.rcmCheckbox);
            this.Controls.Add(this.buttonpressCheckbox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ContinuosOptions";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Continuos Inventory Options";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ContinuosOptions_FormClosing);
            this.Load += new System.EventHandler(this.ContinuosOptions_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckBox buttonpressCheckbox;
        private System.Windows.Forms.CheckBox rcmCheckbox;
        private System.Windows.Forms.Button applyButton;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ComboBox RCMSourceComboBox;
        private System.Windows.Forms.Label label1;
    }
}
