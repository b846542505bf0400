namespace EasyControllerWin
{
	partial class GPIOControl
	{
		/// <summary> 
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		#region Instance variables
		private System.Windows.Forms.GroupBox DirectionGroupBox;
		private System.Windows.Forms.RadioButton DirOutputRadioButton;
		private System.Windows.Forms.RadioButton DirInputRadioButton;
		private System.Windows.Forms.CheckBox ValueCheckBox;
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
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.DirectionGroupBox = new System.Windows.Forms.GroupBox();
			this.DirOutputRadioButton = new System.Windows.Forms.RadioButton();
			this.DirInputRadioButton = new System.Windows.Forms.RadioButton();
			this.ValueCheckBox = new System.Windows.Forms.CheckBox();
			this.DirectionGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// DirectionGroupBox
			// 
			this.DirectionGroupBox.Controls.Add(this.DirOutputRadioButton);
			this.DirectionGroupBox.Controls.Add(this.DirInputRadioButton);
			this.DirectionGroupBox.Location = new System.Drawing.Point(0, 0);
			this.DirectionGroupBox.Name = "DirectionGroupBox";
			this.DirectionGroupBox.Size = new System.Drawing.Size(17, 53);
			this.DirectionGroupBox.TabIndex = 4;
			this.DirectionGroupBox.TabStop = false;
			// 
			// DirOutputRadioButton
			// 
			this.DirOutputRadioButton.AutoSize = true;
			this.DirOutputRadioButton.Location = new System.Drawing.Point(2, 34);
			this.DirOutputRadioButton.Name = "DirOutputRadioButton";
			this.DirOutputRadioButton.Size = new System.Drawing.Size(14, 13);
			this.DirOutputRadioButton.TabIndex = 2;
			this.DirOutputRadioButton.TabStop = true;
			this.DirOutputRadioButton.UseVisualStyleBackColor = true;
			this.DirOutputRadioButton.Click += new System.EventHandler(this.DirOutputRadioButton_Click);
			// 
			// DirInputRadioButton
			// 
			this.DirInputRadioButton.AutoSize = true;
			this.DirInputRadioButton.Location = new System.Drawing.Point(2, 10);
			this.DirInputRadioButton.Name = "DirInputRadioButton";
			this.DirInputRadioButton.Size = new System.Drawing.Size(14, 13);
			this.DirInputRadioButton.TabIndex = 1;
			this.DirInputRadioButton.TabStop = true;
			this.DirInputRadioButton.UseVisualStyleBackColor = true;
			this.DirInputRadioButton.Click += new System.EventHandler(this.DirInputRadioButton_Click);
			this.DirInputRadioButton.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
			// 
			// ValueCheckBox
			// 
			this.ValueCheckBox.AutoSize = true;
			this.ValueCheckBox.Location = new System.Drawing.Point(2, 65);
			this.ValueCheckBox.Name = "ValueCheckBox";
			this.ValueCheckBox.Size = new System.Drawing.Size(15, 14);
			this.ValueCheckBox.TabIndex = 3;
			this.ValueCheckBox.UseVisualStyleBackColor = true;
			this.ValueCheckBox.Click += new System.EventHandler(this.ValueCheckBox_Click);
			// 
			// GPIOControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.DirectionGroupBox);
			this.Controls.Add(this.ValueCheckBox);
			this.Name = "GPIOControl";
			this.Size = new System.Drawing.Size(18, 81);
			this.DirectionGroupBox.ResumeLayout(false);
			this.DirectionGroupBox.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
