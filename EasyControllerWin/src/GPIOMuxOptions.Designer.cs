using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace EasyControllerWin
{
    public partial class GPIOMuxOptions : global::System.Windows.Forms.Form
    {
        private IContainer components;
        private PictureBox pictureBox1;
        private CheckBox Mux0RFOut0CheckBox;
        private CheckBox Mux0RFOut1CheckBox;
        private CheckBox Mux0RFOut2CheckBox;
        private CheckBox Mux0RFOut3CheckBox;
        private GroupBox groupBox1;
        private Label label1;
        private GroupBox groupBox2;
        private PictureBox pictureBox2;
        private CheckBox Mux1RFOut3CheckBox;
        private CheckBox Mux1RFOut0CheckBox;
        private CheckBox Mux1RFOut2CheckBox;
        private CheckBox Mux1RFOut1CheckBox;
        private GroupBox groupBox3;
        private PictureBox pictureBox3;
        private CheckBox Mux2RFOut3CheckBox;
        private CheckBox Mux2RFOut0CheckBox;
        private CheckBox Mux2RFOut2CheckBox;
        private CheckBox Mux2RFOut1CheckBox;
        private GroupBox groupBox4;
        private PictureBox pictureBox4;
        private CheckBox Mux3RFOut3CheckBox;
        private CheckBox Mux3RFOut0CheckBox;
        private CheckBox Mux3RFOut2CheckBox;
        private CheckBox Mux3RFOut1CheckBox;
        private Button MuxOKButton;
        private Button MuxCancelButton;
        private GroupBox groupBox5;
        private Label label3;
        private Label label2;
        private NumericUpDown MUXA0NumericUpDown;
        private NumericUpDown MUXA1NumericUpDown;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pictureBox1 = new PictureBox();
            this.Mux0RFOut0CheckBox = new CheckBox();
            this.Mux0RFOut1CheckBox = new CheckBox();
            this.Mux0RFOut2CheckBox = new CheckBox();
            this.Mux0RFOut3CheckBox = new CheckBox();
            this.groupBox1 = new GroupBox();
            this.label1 = new Label();
            this.groupBox2 = new GroupBox();
            this.pictureBox2 = new PictureBox();
            this.Mux1RFOut3CheckBox = new CheckBox();
            this.Mux1RFOut0CheckBox = new CheckBox();
            this.Mux1RFOut2CheckBox = new CheckBox();
            this.Mux1RFOut1CheckBox = new CheckBox();
            this.groupBox3 = new GroupBox();
            this.pictureBox3 = new PictureBox();
            this.Mux2RFOut3CheckBox = new CheckBox();
            this.Mux2RFOut0CheckBox = new CheckBox();
            this.Mux2RFOut2CheckBox = new CheckBox();
            this.Mux2RFOut1CheckBox = new CheckBox();
            this.groupBox4 = new GroupBox();
            this.pictureBox4 = new PictureBox();
            this.Mux3RFOut3CheckBox = new CheckBox();
            this.Mux3RFOut0CheckBox = new CheckBox();
            this.Mux3RFOut2CheckBox = new CheckBox();
            this.Mux3RFOut1CheckBox = new CheckBox();
            this.MuxOKButton = new Button();
            this.MuxCancelButton = new Button();
            this.groupBox5 = new GroupBox();
            this.MUXA0NumericUpDown = new NumericUpDown();
            this.MUXA1NumericUpDown = new NumericUpDown();
            this.label3 = new Label();
            this.label2 = new Label();
            ((ISupportInitialize)this.pictureBox1).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((ISupportInitialize)this.pictureBox2).BeginInit();
            this.groupBox3.SuspendLayout();
            ((ISupportInitialize)this.pictureBox3).BeginInit();
            this.groupBox4.SuspendLayout();
            ((ISupportInitialize)this.pictureBox4).BeginInit();
            this.groupBox5.SuspendLayout();
            ((ISupportInitialize)this.MUXA0NumericUpDown).BeginInit();
            ((ISupportInitialize)this.MUXA1NumericUpDown).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.BorderStyle = BorderStyle.Fixed3D;
            this.pictureBox1.Image = global::EasyControllerWin.Properties.Resources.multiplexer;
            this.pictureBox1.Location = new Point(6, 19);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(125, 94);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // Mux0RFOut0CheckBox
            // 
            this.Mux0RFOut0CheckBox.AutoSize = true;
            this.Mux0RFOut0CheckBox.Location = new Point(142, 24);
            this.Mux0RFOut0CheckBox.Name = "Mux0RFOut0CheckBox";
            this.Mux0RFOut0CheckBox.Size = new Size(69, 17);
            this.Mux0RFOut0CheckBox.TabIndex = 1;
            this.Mux0RFOut0CheckBox.Text = "RF Out 0";
            this.Mux0RFOut0CheckBox.UseVisualStyleBackColor = true;
            // 
            // Mux0RFOut1CheckBox
            // 
            this.Mux0RFOut1CheckBox.AutoSize = true;
            this.Mux0RFOut1CheckBox.Location = new Point(142, 47);
            this.Mux0RFOut1CheckBox.Name = "Mux0RFOut1CheckBox";
            this.Mux0RFOut1CheckBox.Size = new Size(69, 17);
            this.Mux0RFOut1CheckBox.TabIndex = 2;
            this.Mux0RFOut1CheckBox.Text = "RF Out 1";
            this.Mux0RFOut1CheckBox.UseVisualStyleBackColor = true;
            // 
            // Mux0RFOut2CheckBox
            // 
            this.Mux0RFOut2CheckBox.AutoSize = true;
            this.Mux0RFOut2CheckBox.Location = new Point(142, 70);
            this.Mux0RFOut2CheckBox.Name = "Mux0RFOut2CheckBox";
            this.Mux0RFOut2CheckBox.Size = new Size(69, 17);
            this.Mux0RFOut2CheckBox.TabIndex = 3;
            this.Mux0RFOut2CheckBox.Text = "RF Out 2";
            this.Mux0RFOut2CheckBox.UseVisualStyleBackColor = true;
            // 
            // Mux0RFOut3CheckBox
            // 
            this.Mux0RFOut3CheckBox.AutoSize = true;
            this.Mux0RFOut3CheckBox.Location = new Point(142, 93);
            this.Mux0RFOut3CheckBox.Name = "Mux0RFOut3CheckBox";
            this.Mux0RFOut3CheckBox.Size = new Size(69, 17);
            this.Mux0RFOut3CheckBox.TabIndex = 4;
            this.Mux0RFOut3CheckBox.Text = "RF Out 3";
            this.Mux0RFOut3CheckBox.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.pictureBox1);
            this.groupBox1.Controls.Add(this.Mux0RFOut3CheckBox);
            this.groupBox1.Controls.Add(this.Mux0RFOut0CheckBox);
            this.groupBox1.Controls.Add(this.Mux0RFOut2CheckBox);
            this.groupBox1.Controls.Add(this.Mux0RFOut1CheckBox);
            this.groupBox1.Location = new Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(215, 121);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Multiplexer on Ant 0";
            // 
            // label1
            // 
            this.label1.Location = new Point(240, 318);
            this.label1.Name = "label1";
            this.label1.Size = new Size(184, 36);
            this.label1.TabIndex = 9;
            this.label1.Text = "NOTE:  To disable multiplexing on an antenna,  just detick all its RF Out";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.pictureBox2);
            this.groupBox2.Controls.Add(this.Mux1RFOut3CheckBox);
            this.groupBox2.Controls.Add(this.Mux1RFOut0CheckBox);
            this.groupBox2.Controls.Add(this.Mux1RFOut2CheckBox);
            this.groupBox2.Controls.Add(this.Mux1RFOut1CheckBox);
            this.groupBox2.Location = new Point(243, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(215, 121);
            this.groupBox2.TabIndex = 10;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Multiplexer on Ant 1";
            // 
            // pictureBox2
            // 
            this.pictureBox2.BorderStyle = BorderStyle.Fixed3D;
            this.pictureBox2.Image = global::EasyControllerWin.Properties.Resources.multiplexer;
            this.pictureBox2.Location = new Point(6, 19);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new Size(125, 94);
            this.pictureBox2.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBox2.TabIndex = 0;
            this.pictureBox2.TabStop = false;
            // 
            // Mux1RFOut3CheckBox
            // 
            this.Mux1RFOut3CheckBox.AutoSize = true;
            this.Mux1RFOut3CheckBox.Location = new Point(142, 93);
            this.Mux1RFOut3CheckBox.Name = "Mux1RFOut3CheckBox";
            this.Mux1RFOut3CheckBox.Size = new Size(69, 17);
            this.Mux1RFOut3CheckBox.TabIndex = 4;
            this.Mux1RFOut3CheckBox.Text = "RF Out 3";
            this.Mux1RFOut3CheckBox.UseVisualStyleBackColor = true;
            // 
            // Mux1RFOut0CheckBox
            // 
            this.Mux1RFOut0CheckBox.AutoSize = true;
            this.Mux1RFOut0CheckBox.Location = new Point(142, 24);
            this.Mux1RFOut0CheckBox.Name = "Mux1RFOut0CheckBox";
            this.Mux1RFOut0CheckBox.Size = new Size(69, 17);
            this.Mux1RFOut0CheckBox.TabIndex = 1;
            this.Mux1RFOut0CheckBox.Text = "RF Out 0";
            this.Mux1RFOut0CheckBox.UseVisualStyleBackColor = true;
            // 
            // Mux1RFOut2CheckBox
            // 
            this.Mux1RFOut2CheckBox.AutoSize = true;
            this.Mux1RFOut2CheckBox.Location = new Point(142, 70);
            this.Mux1RFOut2CheckBox.Name = "Mux1RFOut2CheckBox";
            this.Mux1RFOut2CheckBox.Size = new Size(69, 17);
            this.Mux1RFOut2CheckBox.TabIndex = 3;
            this.Mux1RFOut2CheckBox.Text = "RF Out 2";
            this.Mux1RFOut2CheckBox.UseVisualStyleBackColor = true;
            // 
            // Mux1RFOut1CheckBox
            // 
            this.Mux1RFOut1CheckBox.AutoSize = true;
            this.Mux1RFOut1CheckBox.Location = new Point(142, 47);
            this.Mux1RFOut1CheckBox.Name = "Mux1RFOut1CheckBox";
            this.Mux1RFOut1CheckBox.Size = new Size(69, 17);
            this.Mux1RFOut1CheckBox.TabIndex = 2;
            this.Mux1RFOut1CheckBox.Text = "RF Out 1";
            this.Mux1RFOut1CheckBox.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.pictureBox3);
            this.groupBox3.Controls.Add(this.Mux2RFOut3CheckBox);
            this.groupBox3.Controls.Add(this.Mux2RFOut0CheckBox);
            this.groupBox3.Controls.Add(this.Mux2RFOut2CheckBox);
            this.groupBox3.Controls.Add(this.Mux2RFOut1CheckBox);
            this.groupBox3.Location = new Point(12, 149);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(215, 121);
            this.groupBox3.TabIndex = 11;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Multiplexer on Ant 2";
            // 
            // pictureBox3
            // 
            this.pictureBox3.BorderStyle = BorderStyle.Fixed3D;
            this.pictureBox3.Image = global::EasyControllerWin.Properties.Resources.multiplexer;
            this.pictureBox3.Location = new Point(6, 19);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new Size(125, 94);
            this.pictureBox3.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBox3.TabIndex = 0;
            this.pictureBox3.TabStop = false;
            // 
            // Mux2RFOut3CheckBox
            // 
            this.Mux2RFOut3CheckBox.AutoSize = true;
            this.Mux2RFOut3CheckBox.Location = new Point(142, 93);
            this.Mux2RFOut3CheckBox.Name = "Mux2RFOut3CheckBox";
            this.Mux2RFOut3CheckBox.Size = new Size(69, 17);
            this.Mux2RFOut3CheckBox.TabIndex = 4;
            this.Mux2RFOut3CheckBox.Text = "RF Out 3";
            this.Mux2RFOut3CheckBox.UseVisualStyleBackColor = true;
            // 
            // Mux2RFOut0CheckBox
            // 
            this.Mux2RFOut0CheckBox.AutoSize = true;
            this.Mux2RFOut0CheckBox.Location = new Point(142, 24);
            this.Mux2RFOut0CheckBox.Name = "Mux2RFOut0CheckBox";
            this.Mux2RFOut0CheckBox.Size = new Size(69, 17);
            this.Mux2RFOut0CheckBox.TabIndex = 1;
            this.Mux2RFOut0CheckBox.Text = "RF Out 0";
            this.Mux2RFOut0CheckBox.UseVisualStyleBackColor = true;
            // 
            // Mux2RFOut2CheckBox
            // 
            this.Mux2RFOut2CheckBox.AutoSize = true;
            this.Mux2RFOut2CheckBox.Location = new Point(142, 70);
            this.Mux2RFOut2CheckBox.Name = "Mux2RFOut2CheckBox";
            this.Mux2RFOut2CheckBox.Size = new Size(69, 17);
            this.Mux2RFOut2CheckBox.TabIndex = 3;
            this.Mux2RFOut2CheckBox.Text = "RF Out 2";
            this.Mux2RFOut2CheckBox.UseVisualStyleBackColor = true;
            // 
            // Mux2RFOut1CheckBox
            // 
            this.Mux2RFOut1CheckBox.AutoSize = true;
            this.Mux2RFOut1CheckBox.Location = new Point(142, 47);
            this.Mux2RFOut1CheckBox.Name = "Mux2RFOut1CheckBox";
            this.Mux2RFOut1CheckBox.Size = new Size(69, 17);
            this.Mux2RFOut1CheckBox.TabIndex = 2;
            this.Mux2RFOut1CheckBox.Text = "RF Out 1";
            this.Mux2RFOut1CheckBox.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.pictureBox4);
            this.groupBox4.Controls.Add(this.Mux3RFOut3CheckBox);
            this.groupBox4.Controls.Add(this.Mux3RFOut0CheckBox);
            this.groupBox4.Controls.Add(this.Mux3RFOut2CheckBox);
            this.groupBox4.Controls.Add(this.Mux3RFOut1CheckBox);
            this.groupBox4.Location = new Point(243, 149);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new Size(215, 121);
            this.groupBox4.TabIndex = 6;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Multiplexer on Ant 3";
            // 
            // pictureBox4
            // 
            this.pictureBox4.BorderStyle = BorderStyle.Fixed3D;
            this.pictureBox4.Image = global::EasyControllerWin.Properties.Resources.multiplexer;
            this.pictureBox4.Location = new Point(6, 19);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new Size(125, 94);
            this.pictureBox4.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBox4.TabIndex = 0;
            this.pictureBox4.TabStop = false;
            // 
            // Mux3RFOut3CheckBox
            // 
            this.Mux3RFOut3CheckBox.AutoSize = true;
            this.Mux3RFOut3CheckBox.Location = new Point(142, 93);
            this.Mux3RFOut3CheckBox.Name = "Mux3RFOut3CheckBox";
            this.Mux3RFOut3CheckBox.Size = new Size(69, 17);
            this.Mux3RFOut3CheckBox.TabIndex = 4;
            this.Mux3RFOut3CheckBox.Text = "RF Out 3";
            this.Mux3RFOut3CheckBox.UseVisualStyleBackColor = true;
            // 
            // Mux3RFOut0CheckBox
            // 
            this.Mux3RFOut0CheckBox.AutoSize = true;
            this.Mux3RFOut0CheckBox.Location = new Point(142, 24);
            this.Mux3RFOut0CheckBox.Name = "Mux3RFOut0CheckBox";
            this.Mux3RFOut0CheckBox.Size = new Size(69, 17);
            this.Mux3RFOut0CheckBox.TabIndex = 1;
            this.Mux3RFOut0CheckBox.Text = "RF Out 0";
            this.Mux3RFOut0CheckBox.UseVisualStyleBackColor = true;
            // 
            // Mux3RFOut2CheckBox
            // 
            this.Mux3RFOut2CheckBox.AutoSize = true;
            this.Mux3RFOut2CheckBox.Location = new Point(142, 70);
            this.Mux3RFOut2CheckBox.Name = "Mux3RFOut2CheckBox";
            this.Mux3RFOut2CheckBox.Size = new Size(69, 17);
            this.Mux3RFOut2CheckBox.TabIndex = 3;
            this.Mux3RFOut2CheckBox.Text = "RF Out 2";
            this.Mux3RFOut2CheckBox.UseVisualStyleBackColor = true;
            // 
            // Mux3RFOut1CheckBox
            // 
            this.Mux3RFOut1CheckBox.AutoSize = true;
            this.Mux3RFOut1CheckBox.Location = new Point(142, 47);
            this.Mux3RFOut1CheckBox.Name = "Mux3RFOut1CheckBox";
            this.Mux3RFOut1CheckBox.Size = new Size(69, 17);
            this.Mux3RFOut1CheckBox.TabIndex = 2;
            this.Mux3RFOut1CheckBox.Text = "RF Out 1";
            this.Mux3RFOut1CheckBox.UseVisualStyleBackColor = true;
            // 
            // MuxOKButton
            // 
            this.MuxOKButton.Location = new Point(249, 378);
            this.MuxOKButton.Name = "MuxOKButton";
            this.MuxOKButton.Size = new Size(94, 33);
            this.MuxOKButton.TabIndex = 12;
            this.MuxOKButton.Text = "OK";
            this.MuxOKButton.UseVisualStyleBackColor = true;
            this.MuxOKButton.Click += new System.EventHandler(this.MuxOKButton_Click);
            // 
            // MuxCancelButton
            // 
            this.MuxCancelButton.Location = new Point(364, 378);
            this.MuxCancelButton.Name = "MuxCancelButton";
            this.MuxCancelButton.Size = new Size(94, 33);
            this.MuxCancelButton.TabIndex = 13;
            this.MuxCancelButton.Text = "Cancel";
            this.MuxCancelButton.UseVisualStyleBackColor = true;
            this.MuxCancelButton.Click += new System.EventHandler(this.MuxCancelButton_Click);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.MUXA0NumericUpDown);
            this.groupBox5.Controls.Add(this.MUXA1NumericUpDown);
            this.groupBox5.Controls.Add(this.label3);
            this.groupBox5.Controls.Add(this.label2);
            this.groupBox5.Location = new Point(12, 289);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new Size(215, 67);
            this.groupBox5.TabIndex = 14;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "GPIO Selection";
            // 
            // MUXA0NumericUpDown
            // 
            this.MUXA0NumericUpDown.Location = new Point(51, 27);
            this.MUXA0NumericUpDown.Maximum = new decimal(new int[] { 12, 0, 0, 0 });
            this.MUXA0NumericUpDown.Name = "MUXA0NumericUpDown";
            this.MUXA0NumericUpDown.Size = new Size(34, 20);
            this.MUXA0NumericUpDown.TabIndex = 6;
            this.MUXA0NumericUpDown.ValueChanged += new System.EventHandler(this.MUXA0NumericUpDown_ValueChanged);
            // 
            // MUXA1NumericUpDown
            // 
            this.MUXA1NumericUpDown.Location = new Point(150, 27);
            this.MUXA1NumericUpDown.Maximum = new decimal(new int[] { 12, 0, 0, 0 });
            this.MUXA1NumericUpDown.Name = "MUXA1NumericUpDown";
            this.MUXA1NumericUpDown.Size = new Size(34, 20);
            this.MUXA1NumericUpDown.TabIndex = 5;
            this.MUXA1NumericUpDown.ValueChanged += new System.EventHandler(this.MUXA1NumericUpDown_ValueChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new Point(114, 29);
            this.label3.Name = "label3";
            this.label3.Size = new Size(30, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = " A1:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new Point(15, 29);
            this.label2.Name = "label2";
            this.label2.Size = new Size(30, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = " A0:";
            // 
            // GPIOMuxOptions
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(464, 419);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.MuxCancelButton);
            this.Controls.Add(this.MuxOKButton);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GPIOMuxOptions";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Multiplexer Management";
            this.TopMost = true;
            this.FormClosed += new FormClosedEventHandler(this.GPIOMuxOptions_FormClosed);
            this.Load += new System.EventHandler(this.GPIOMuxOptions_Load);
            ((ISupportInitialize)this.pictureBox1).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((ISupportInitialize)this.pictureBox2).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((ISupportInitialize)this.pictureBox3).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((ISupportInitialize)this.pictureBox4).EndInit();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            ((ISupportInitialize)this.MUXA0NumericUpDown).EndInit();
            ((ISupportInitialize)this.MUXA1NumericUpDown).EndInit();
            this.ResumeLayout(false);
        }
    }
}
