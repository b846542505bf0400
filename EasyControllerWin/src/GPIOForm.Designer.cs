namespace EasyControllerWin
{
	partial class GPIOForm
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		#region Instance variables
		private System.Windows.Forms.Label GPIO_0_7_Label;
		private System.Windows.Forms.Label GPIO_15_8_Label;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox GPIODirectionsHexTextBox;
		private System.Windows.Forms.TextBox GPIOValuesHexTextBox;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button GPIOOkButton;
		private System.Windows.Forms.Button GPIOApplyButton;
		private System.Windows.Forms.Button GPIORefreshActiveSettingsButton;
		private EasyControllerWin.GPIOControl gpioControl15;
		private EasyControllerWin.GPIOControl gpioControl14;
		private EasyControllerWin.GPIOControl gpioControl13;
		private EasyControllerWin.GPIOControl gpioControl12;
		private EasyControllerWin.GPIOControl gpioControl11;
		private EasyControllerWin.GPIOControl gpioControl10;
		private EasyControllerWin.GPIOControl gpioControl9;
		private EasyControllerWin.GPIOControl gpioControl8;
		private EasyControllerWin.GPIOControl gpioControl0;
		private EasyControllerWin.GPIOControl gpioControl1;
		private EasyControllerWin.GPIOControl gpioControl2;
		private EasyControllerWin.GPIOControl gpioControl3;
		private EasyControllerWin.GPIOControl gpioControl4;
		private EasyControllerWin.GPIOControl gpioControl5;
		private EasyControllerWin.GPIOControl gpioControl6;
		private EasyControllerWin.GPIOControl gpioControl7;
		private System.Windows.Forms.Label GPIOLabel;
		private System.Windows.Forms.Label GPIODIrInputLabel;
		private System.Windows.Forms.Label GPIODIrOutputLabel;
		private System.Windows.Forms.Label GPIOStatusLabel;
		#endregion
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		#region Windows Form Designer generated code
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.GPIO_0_7_Label = new System.Windows.Forms.Label();
			this.GPIO_15_8_Label = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.GPIODirectionsHexTextBox = new System.Windows.Forms.TextBox();
			this.GPIOValuesHexTextBox = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.GPIOOkButton = new System.Windows.Forms.Button();
			this.GPIOApplyButton = new System.Windows.Forms.Button();
			this.GPIORefreshActiveSettingsButton = new System.Windows.Forms.Button();
			this.GPIOLabel = new System.Windows.Forms.Label();
			this.GPIODIrInputLabel = new System.Windows.Forms.Label();
			this.GPIODIrOutputLabel = new System.Windows.Forms.Label();
			this.GPIOStatusLabel = new System.Windows.Forms.Label();
			this.gpioControl0 = new EasyControllerWin.GPIOControl();
			this.gpioControl1 = new EasyControllerWin.GPIOControl();
			this.gpioControl2 = new EasyControllerWin.GPIOControl();
			this.gpioControl3 = new EasyControllerWin.GPIOControl();
			this.gpioControl4 = new EasyControllerWin.GPIOControl();
			this.gpioControl5 = new EasyControllerWin.GPIOControl();
			this.gpioControl6 = new EasyControllerWin.GPIOControl();
			this.gpioControl7 = new EasyControllerWin.GPIOControl();
			this.gpioControl8 = new EasyControllerWin.GPIOControl();
			this.gpioControl9 = new EasyControllerWin.GPIOControl();
			this.gpioControl10 = new EasyControllerWin.GPIOControl();
			this.gpioControl11 = new EasyControllerWin.GPIOControl();
			this.gpioControl12 = new EasyControllerWin.GPIOControl();
			this.gpioControl13 = new EasyControllerWin.GPIOControl();
			this.gpioControl14 = new EasyControllerWin.GPIOControl();
			this.gpioControl15 = new EasyControllerWin.GPIOControl();
			this.SuspendLayout();
			// 
			// GPIO_0_7_Label
			// 
			this.GPIO_0_7_Label.AutoSize = true;
			this.GPIO_0_7_Label.Location = new System.Drawing.Point(394, 9);
			this.GPIO_0_7_Label.Name = "GPIO_0_7_Label";
			this.GPIO_0_7_Label.Size = new System.Drawing.Size(181, 13);
			this.GPIO_0_7_Label.TabIndex = 0;
			this.GPIO_0_7_Label.Text = "7      6      5      4      3      2      1      0";
			// 
			// GPIO_15_8_Label
			// 
			this.GPIO_15_8_Label.AutoSize = true;
			this.GPIO_15_8_Label.Location = new System.Drawing.Point(183, 9);
			this.GPIO_15_8_Label.Name = "GPIO_15_8_Label";
			this.GPIO_15_8_Label.Size = new System.Drawing.Size(184, 13);
			this.GPIO_15_8_Label.TabIndex = 2;
			this.GPIO_15_8_Label.Text = "15     14    13    12    11   10     9      8";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(12, 43);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(57, 13);
			this.label3.TabIndex = 6;
			this.label3.Text = "Directions:";
			// 
			// GPIODirectionsHexTextBox
			// 
			this.GPIODirectionsHexTextBox.Location = new System.Drawing.Point(67, 40);
			this.GPIODirectionsHexTextBox.MaxLength = 6;
			this.GPIODirectionsHexTextBox.Name = "GPIODirectionsHexTextBox";
			this.GPIODirectionsHexTextBox.Size = new System.Drawing.Size(44, 20);
			this.GPIODirectionsHexTextBox.TabIndex = 7;
			this.GPIODirectionsHexTextBox.Text = "0x12AB";
			this.GPIODirectionsHexTextBox.Leave += new System.EventHandler(this.GPIODirectionsHexTextBox_Leave);
			this.GPIODirectionsHexTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.GPIODirectionsHexTextBox_KeyPress);
			// 
			// GPIOValuesHexTextBox
			// 
			this.GPIOValuesHexTextBox.Location = new System.Drawing.Point(67, 86);
			this.GPIOValuesHexTextBox.MaxLength = 6;
			this.GPIOValuesHexTextBox.Name = "GPIOValuesHexTextBox";
			this.GPIOValuesHexTextBox.Size = new System.Drawing.Size(44, 20);
			this.GPIOValuesHexTextBox.TabIndex = 9;
			this.GPIOValuesHexTextBox.Text = "0x12AB";
			this.GPIOValuesHexTextBox.Leave += new System.EventHandler(this.GPIOValuesHexTextBox_Leave);
			this.GPIOValuesHexTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.GPIOValuesHexTextBox_KeyPress);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(12, 89);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(42, 13);
			this.label4.TabIndex = 8;
			this.label4.Text = "Values:";
			// 
			// GPIOOkButton
			// 
			this.GPIOOkButton.Location = new System.Drawing.Point(397, 134);
			this.GPIOOkButton.Name = "GPIOOkButton";
			this.GPIOOkButton.Size = new System.Drawing.Size(82, 32);
			this.GPIOOkButton.TabIndex = 10;
			this.GPIOOkButton.Text = "&Ok";
			this.GPIOOkButton.UseVisualStyleBackColor = true;
			this.GPIOOkButton.Click += new System.EventHandler(this.GPIOOkButton_Click);
			// 
			// GPIOApplyButton
			// 
			this.GPIOApplyButton.Location = new System.Drawing.Point(485, 134);
			this.GPIOApplyButton.Name = "GPIOApplyButton";
			this.GPIOApplyButton.Size = new System.Drawing.Size(82, 32);
			this.GPIOApplyButton.TabIndex = 11;
			this.GPIOApplyButton.Text = "&Apply";
			this.GPIOApplyButton.UseVisualStyleBackColor = true;
			this.GPIOApplyButton.Click += new System.EventHandler(this.GPIOApplyButton_Click);
			// 
			// GPIORefreshActiveSettingsButton
			// 
			this.GPIORefreshActiveSettingsButton.Location = new System.Drawing.Point(12, 134);
			this.GPIORefreshActiveSettingsButton.Name = "GPIORefreshActiveSettingsButton";
			this.GPIORefreshActiveSettingsButton.Size = new System.Drawing.Size(143, 32);
			this.GPIORefreshActiveSettingsButton.TabIndex = 12;
			this.GPIORefreshActiveSettingsButton.Text = "&Refresh active settings";
			this.GPIORefreshActiveSettingsButton.UseVisualStyleBackColor = true;
			this.GPIORefreshActiveSettingsButton.Click += new System.EventHandler(this.GPIORefreshActiveSettingsButton_Click);
			// 
			// GPIOLabel
			// 
			this.GPIOLabel.AutoSize = true;
			this.GPIOLabel.Location = new System.Drawing.Point(128, 9);
			this.GPIOLabel.Name = "GPIOLabel";
			this.GPIOLabel.Size = new System.Drawing.Size(36, 13);
			this.GPIOLabel.TabIndex = 29;
			this.GPIOLabel.Text = "GPIO:";
			// 
			// GPIODIrInputLabel
			// 
			this.GPIODIrInputLabel.AutoSize = true;
			this.GPIODIrInputLabel.Location = new System.Drawing.Point(128, 33);
			this.GPIODIrInputLabel.Name = "GPIODIrInputLabel";
			this.GPIODIrInputLabel.Size = new System.Drawing.Size(19, 13);
			this.GPIODIrInputLabel.TabIndex = 30;
			this.GPIODIrInputLabel.Text = "In:";
			// 
			// GPIODIrOutputLabel
			// 
			this.GPIODIrOutputLabel.AutoSize = true;
			this.GPIODIrOutputLabel.Location = new System.Drawing.Point(128, 58);
			this.GPIODIrOutputLabel.Name = "GPIODIrOutputLabel";
			this.GPIODIrOutputLabel.Size = new System.Drawing.Size(27, 13);
			this.GPIODIrOutputLabel.TabIndex = 31;
			this.GPIODIrOutputLabel.Text = "Out:";
			// 
			// GPIOStatusLabel
			// 
			this.GPIOStatusLabel.AutoSize = true;
			this.GPIOStatusLabel.Location = new System.Drawing.Point(128, 89);
			this.GPIOStatusLabel.Name = "GPIOStatusLabel";
			this.GPIOStatusLabel.Size = new System.Drawing.Size(40, 13);
			this.GPIOStatusLabel.TabIndex = 32;
			this.GPIOStatusLabel.Text = "Status:";
			// 
			// gpioControl0
			// 
			this.gpioControl0.Location = new System.Drawing.Point(560, 25);
			this.gpioControl0.Name = "gpioControl0";
			this.gpioControl0.Size = new System.Drawing.Size(18, 81);
			this.gpioControl0.TabIndex = 28;
			this.gpioControl0.ControlClicked += new EasyControllerWin.GPIOControl.ClickHandler(this.gpioControlX_ControlClicked);
			// 
			// gpioControl1
			// 
			this.gpioControl1.Location = new System.Drawing.Point(536, 25);
			this.gpioControl1.Name = "gpioControl1";
			this.gpioControl1.Size = new System.Drawing.Size(18, 81);
			this.gpioControl1.TabIndex = 27;
			this.gpioControl1.ControlClicked += new EasyControllerWin.GPIOControl.ClickHandler(this.gpioControlX_ControlClicked);
			// 
			// gpioControl2
			// 
			this.gpioControl2.Location = new System.Drawing.Point(512, 25);
			this.gpioControl2.Name = "gpioControl2";
			this.gpioControl2.Size = new System.Drawing.Size(18, 81);
			this.gpioControl2.TabIndex = 26;
			this.gpioControl2.ControlClicked += new EasyControllerWin.GPIOControl.ClickHandler(this.gpioControlX_ControlClicked);
			// 
			// gpioControl3
			// 
			this.gpioControl3.Location = new System.Drawing.Point(488, 25);
			this.gpioControl3.Name = "gpioControl3";
			this.gpioControl3.Size = new System.Drawing.Size(18, 81);
			this.gpioControl3.TabIndex = 25;
			this.gpioControl3.ControlClicked += new EasyControllerWin.GPIOControl.ClickHandler(this.gpioControlX_ControlClicked);
			// 
			// gpioControl4
			// 
			this.gpioControl4.Location = new System.Drawing.Point(464, 25);
			this.gpioControl4.Name = "gpioControl4";
			this.gpioControl4.Size = new System.Drawing.Size(18, 81);
			this.gpioControl4.TabIndex = 24;
			this.gpioControl4.ControlClicked += new EasyControllerWin.GPIOControl.ClickHandler(this.gpioControlX_ControlClicked);
			// 
			// gpioControl5
			// 
			this.gpioControl5.Location = new System.Drawing.Point(440, 25);
			this.gpioControl5.Name = "gpioControl5";
			this.gpioControl5.Size = new System.Drawing.Size(18, 81);
			this.gpioControl5.TabIndex = 23;
			this.gpioControl5.ControlClicked += new EasyControllerWin.GPIOControl.ClickHandler(this.gpioControlX_ControlClicked);
			// 
			// gpioControl6
			// 
			this.gpioControl6.Location = new System.Drawing.Point(416, 25);
			this.gpioControl6.Name = "gpioControl6";
			this.gpioControl6.Size = new System.Drawing.Size(18, 81);
			this.gpioControl6.TabIndex = 22;
			this.gpioControl6.ControlClicked += new EasyControllerWin.GPIOControl.ClickHandler(this.gpioControlX_ControlClicked);
			// 
			// gpioControl7
			// 
			this.gpioControl7.Location = new System.Drawing.Point(392, 25);
			this.gpioControl7.Name = "gpioControl7";
			this.gpioControl7.Size = new System.Drawing.Size(18, 81);
			this.gpioControl7.TabIndex = 21;
			this.gpioControl7.ControlClicked += new EasyControllerWin.GPIOControl.ClickHandler(this.gpioControlX_ControlClicked);
			// 
			// gpioControl8
			// 
			this.gpioControl8.Location = new System.Drawing.Point(354, 25);
			this.gpioControl8.Name = "gpioControl8";
			this.gpioControl8.Size = new System.Drawing.Size(18, 81);
			this.gpioControl8.TabIndex = 20;
			this.gpioControl8.ControlClicked += new EasyControllerWin.GPIOControl.ClickHandler(this.gpioControlX_ControlClicked);
			// 
			// gpioControl9
			// 
			this.gpioControl9.Location = new System.Drawing.Point(330, 25);
			this.gpioControl9.Name = "gpioControl9";
			this.gpioControl9.Size = new System.Drawing.Size(18, 81);
			this.gpioControl9.TabIndex = 19;
			this.gpioControl9.ControlClicked += new EasyControllerWin.GPIOControl.ClickHandler(this.gpioControlX_ControlClicked);
			// 
			// gpioControl10
			// 
			this.gpioControl10.Location = new System.Drawing.Point(306, 25);
			this.gpioControl10.Name = "gpioControl10";
			this.gpioControl10.Size = new System.Drawing.Size(18, 81);
			this.gpioControl10.TabIndex = 18;
			this.gpioControl10.ControlClicked += new EasyControllerWin.GPIOControl.ClickHandler(this.gpioControlX_ControlClicked);
			// 
			// gpioControl11
			// 
			this.gpioControl11.Location = new System.Drawing.Point(282, 25);
			this.gpioControl11.Name = "gpioControl11";
			this.gpioControl11.Size = new System.Drawing.Size(18, 81);
			this.gpioControl11.TabIndex = 17;
			this.gpioControl11.ControlClicked += new EasyControllerWin.GPIOControl.ClickHandler(this.gpioControlX_ControlClicked);
			// 
			// gpioControl12
			// 
			this.gpioControl12.Location = new System.Drawing.Point(258, 25);
			this.gpioControl12.Name = "gpioControl12";
			this.gpioControl12.Size = new System.Drawing.Size(18, 81);
			this.gpioControl12.TabIndex = 16;
			this.gpioControl12.ControlClicked += new EasyControllerWin.GPIOControl.ClickHandler(this.gpioControlX_ControlClicked);
			// 
			// gpioControl13
			// 
			this.gpioControl13.Location = new System.Drawing.Point(234, 25);
			this.gpioControl13.Name = "gpioControl13";
			this.gpioControl13.Size = new System.Drawing.Size(18, 81);
			this.gpioControl13.TabIndex = 15;
			this.gpioControl13.ControlClicked += new EasyControllerWin.GPIOControl.ClickHandler(this.gpioControlX_ControlClicked);
			// 
			// gpioControl14
			// 
			this.gpioControl14.Location = new System.Drawing.Point(210, 25);
			this.gpioControl14.Name = "gpioControl14";
			this.gpioControl14.Size = new System.Drawing.Size(18, 81);
			this.gpioControl14.TabIndex = 14;
			this.gpioControl14.ControlClicked += new EasyControllerWin.GPIOControl.ClickHandler(this.gpioControlX_ControlClicked);
			// 
			// gpioControl15
			// 
			this.gpioControl15.Location = new System.Drawing.Point(186, 25);
			this.gpioControl15.Name = "gpioControl15";
			this.gpioControl15.Size = new System.Drawing.Size(18, 81);
			this.gpioControl15.TabIndex = 13;
			this.gpioControl15.ControlClicked += new EasyControllerWin.GPIOControl.ClickHandler(this.gpioControlX_ControlClicked);
			// 
			// GPIOForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(584, 174);
			this.Controls.Add(this.GPIOStatusLabel);
			this.Controls.Add(this.GPIODIrOutputLabel);
			this.Controls.Add(this.GPIODIrInputLabel);
			this.Controls.Add(this.GPIOLabel);
			this.Controls.Add(this.gpioControl0);
			this.Controls.Add(this.gpioControl1);
			this.Controls.Add(this.gpioControl2);
			this.Controls.Add(this.gpioControl3);
			this.Controls.Add(this.gpioControl4);
			this.Controls.Add(this.gpioControl5);
			this.Controls.Add(this.gpioControl6);
			this.Controls.Add(this.gpioControl7);
			this.Controls.Add(this.gpioControl8);
			this.Controls.Add(this.gpioControl9);
			this.Controls.Add(this.gpioControl10);
			this.Controls.Add(this.gpioControl11);
			this.Controls.Add(this.gpioControl12);
			this.Controls.Add(this.gpioControl13);
			this.Controls.Add(this.gpioControl14);
			this.Controls.Add(this.gpioControl15);
			this.Controls.Add(this.GPIORefreshActiveSettingsButton);
			this.Controls.Add(this.GPIOApplyButton);
			this.Controls.Add(this.GPIOOkButton);
			this.Controls.Add(this.GPIOValuesHexTextBox);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.GPIODirectionsHexTextBox);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.GPIO_15_8_Label);
			this.Controls.Add(this.GPIO_0_7_Label);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "GPIOForm";
			this.Text = "GPIO Management";
			this.Load += new System.EventHandler(this.GPIO_Load);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.GPIOForm_FormClosed);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
