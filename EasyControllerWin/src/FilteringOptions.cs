/*
 * Runs a dialog that edits the owner's filter list as rows of Filter controls stacked in a
 * one-column table. Load fills the table with copies of the owner's filters. Add and Remove change
 * the rows and keep the AND/OR buttons hidden on the last row only. OK commits each row and hands
 * these row controls to the owner as its new FilterList, or null when there are none. While a
 * reader exists, owner operations are switched off on Load and back on in FormClosed. Each access
 * to the owner casts Owner to Main, so the dialog has to be shown with a Main owner.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace EasyControllerWin
{
    //Form for setting and updating the filters applied during an inventory rounds
    public class FilteringOptions : Form
    {
        public FilteringOptions()
        {
            InitializeComponent();
        }
        //FormLoad
        private void FilteringOptions_Load(object sender, EventArgs e)
        {
            // Owner operations are turned off while the dialog is open with a reader present.
            // FilteringOptions_FormClosed turns them back on.
            if (BaseUtils.GData.instance().reader != null)
            {
                ((Main)this.Owner).OperationDisabling(false, false);
            }
           
            // The dialog's checkbox starts from the owner's current FilteringON.
            EnableFilteringOptionsCheckBox.Checked = ((Main)this.Owner).FilteringON;
            // A null FilterList means no filters, which is what OKButton_Click stores when the
            // table is empty.
            if (((Main)this.Owner).FilterList != null)
            {
                foreach (Filter f in ((Main)this.Owner).FilterList)
                {
                    // Rows are copies of the owner's filters. Cancel therefore leaves the owner's
                    // FilterList as it was.
                    this.FiltersTableLayout.Controls.Add(Filter.instanceNewCopy(f), 0, this.FiltersTableLayout.RowCount-1);
                    // Each copy goes into the current last row, and then one more row is added.
                    // With two filters and the designer's RowCount of 1, they land in rows 0 and 1
                    // and RowCount ends at 3.
                    this.FiltersTableLayout.RowCount++;
                }
            }

            // New Filter rows show their AND/OR buttons, so only the last row needs hiding.
            if (FiltersTableLayout.Controls.Count > 0)
            {
                ((Filter)this.FiltersTableLayout.Controls[this.FiltersTableLayout.Controls.Count - 1]).HideCondition(true);
            }

        }

        private void AddFilterButton_Click(object sender, EventArgs e)
        {
            // The new row carries the constructor defaults: EPC, AND, inactive and unselected.
            Filter f = new Filter();
            this.FiltersTableLayout.RowCount++;
            this.FiltersTableLayout.Controls.Add(f, 0, this.FiltersTableLayout.RowCount);

            // Every condition is shown again, and then only the last row is hidden. The row that
            // was last before now joins to the new one.
            for (int i = 0; i < this.FiltersTableLayout.Controls.Count; i++)
            {
                ((Filter)this.FiltersTableLayout.Controls[i]).HideCondition(false);
            }

            if (FiltersTableLayout.Controls.Count > 0)
            {
                ((Filter)this.FiltersTableLayout.Controls[this.FiltersTableLayout.Controls.Count - 1]).HideCondition(true);
            }

        }

        private void RemoveFilterButton_Click(object sender, EventArgs e)
        {
            // Selected is kept in step by the row's Select checkbox handler or set by
            // SelectAllCheckBox_CheckedChanged, so no UpdateVal call is needed before counting.
            int selectedCount = 0;
            foreach (Control f in FiltersTableLayout.Controls)
            {
                if (((Filter)f).Selected)
                    selectedCount++;
            }

            // Removes one match per pass and starts the scan again. RemoveAt shifts the later
            // controls down, so indexes after it are no longer valid.
            while (selectedCount > 0)
            {
                for (int i = 0; i < this.FiltersTableLayout.RowCount; i++)
                {
                    if (((Filter)this.FiltersTableLayout.Controls[i]).Selected)
                    {
                        Control removed = this.FiltersTableLayout.Controls[i];
                        this.FiltersTableLayout.Controls.RemoveAt(i);
                        // Removing a control from Controls does not dispose it, so the row is
                        // disposed here.
                        removed.Dispose();
                        selectedCount--;
                        break;
                    }
                }
            }

            // Removal may have taken away the last row, so the buttons are shown everywhere and
            // then hidden on the new last row.
            for (int i = 0; i < this.FiltersTableLayout.Controls.Count; i++)
            {
                ((Filter)this.FiltersTableLayout.Controls[i]).HideCondition(false);
            }

            if (FiltersTableLayout.Controls.Count > 0)
            {
                ((Filter)this.FiltersTableLayout.Controls[this.FiltersTableLayout.Controls.Count - 1]).HideCondition(true);
            }
        }

        /// <summary>
        /// This marks every row through Selected, the flag that RemoveFilterButton_Click counts and
        /// removes by.
        /// </summary>
        private void SelectAllCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (SelectAllCheckBox.Checked)
            {
                foreach (Control f in this.FiltersTableLayout.Controls)
                {
                    ((Filter)f).Selected = true;
                }
            }
            else
            {
                foreach (Control f in this.FiltersTableLayout.Controls)
                {
                    ((Filter)f).Selected = false;
                }
            }
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            // Closing without setting DialogResult to OK means FilteringOptions_FormClosed skips
            // the FilteringON write-back.
            this.Close();
        }

        //Filter options are updated and the FilteringOptions form is closed
        private void OKButton_Click(object sender, EventArgs e)
        {
                            
                // UpdateVal commits each row's controls before the rows are handed over. The
                // owner's list then holds these same Filter controls. When there are no rows, the
                // list is null.
                if (this.FiltersTableLayout.Controls.Count != 0)
                {
                    foreach (Control f in this.FiltersTableLayout.Controls)
                    {
                        ((Filter)f).UpdateVal();
                    }

                    ((Main)this.Owner).FilterList = new Filter[this.FiltersTableLayout.Controls.Count];
                    // The target is a Filter array, so each control in the table has to be a
                    // Filter for the copy to succeed.
                    this.FiltersTableLayout.Controls.CopyTo(((Main)this.Owner).FilterList, 0);
                }
                else
                    ((Main)this.Owner).FilterList = null;
                ((Main)this.Owner).FilteringON = EnableFilteringOptionsCheckBox.Checked;
                // FilteringOptions_FormClosed checks this value before writing FilteringON.
                this.DialogResult = DialogResult.OK;
                this.Close();
            
        }

        //On the owner's form enables the possibility to access the same dialog and set filters
        private void FilteringOptions_FormClosed(object sender, FormClosedEventArgs e)
        {
            // This also runs after Cancel, so the Enable Filtering checkbox is written back to the
            // owner only when OK closed the dialog.
            if (BaseUtils.GData.instance().reader != null)
            {
                ((Main)this.Owner).OperationDisabling(true, true);
            }
            ((Main)this.Owner).EnableColumnsItem(8);
            if (this.DialogResult == DialogResult.OK)
                ((Main)this.Owner).FilteringON = EnableFilteringOptionsCheckBox.Checked;
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.CheckBox EnableFilteringOptionsCheckBox;
        private System.Windows.Forms.GroupBox FilteringGroupBox;
        /// <summary>
        /// This is a single-column table whose RowCount starts at 1 and is grown in code, one row
        /// per Filter.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel FiltersTableLayout;
        private System.Windows.Forms.Button AddFilterButton;
        private System.Windows.Forms.Button RemoveFilterButton;
        private System.Windows.Forms.CheckBox SelectAllCheckBox;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Button CancelFilterButton;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This ties CancelFilterButton to CancelButton_Click, and Load and FormClosed to the two
        /// lifecycle handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this.EnableFilteringOptionsCheckBox = new System.Windows.Forms.CheckBox();
            this.FilteringGroupBox = new System.Windows.Forms.GroupBox();
            this.FiltersTableLayout = new System.Windows.Forms.TableLayoutPanel();
            this.AddFilterButton = new System.Windows.Forms.Button();
            this.RemoveFilterButton = new System.Windows.Forms.Button();
            this.SelectAllCheckBox = new System.Windows.Forms.CheckBox();
            this.OKButton = new System.Windows.Forms.Button();
            this.CancelFilterButton = new System.Windows.Forms.Button();
            this.FilteringGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // EnableFilteringOptionsCheckBox
            // 
            this.EnableFilteringOptionsCheckBox.AutoSize = true;
            this.EnableFilteringOptionsCheckBox.Location = new System.Drawing.Point(7, 12);
            this.EnableFilteringOptionsCheckBox.Name = "EnableFilteringOptionsCheckBox";
            this.EnableFilteringOptionsCheckBox.Size = new System.Drawing.Size(98, 17);
            this.EnableFilteringOptionsCheckBox.TabIndex = 0;
            this.EnableFilteringOptionsCheckBox.Text = "Enable Filtering";
            this.EnableFilteringOptionsCheckBox.UseVisualStyleBackColor = true;
            // 
            // FilteringGroupBox
            // 
            this.FilteringGroupBox.BackColor = System.Drawing.SystemColors.Control;
            this.FilteringGroupBox.Controls.Add(this.FiltersTableLayout);
            this.FilteringGroupBox.Location = new System.Drawing.Point(4, 35);
            this.FilteringGroupBox.Name = "FilteringGroupBox";
            this.FilteringGroupBox.Size = new System.Drawing.Size(688, 263);
            this.FilteringGroupBox.TabIndex = 1;
            this.FilteringGroupBox.TabStop = false;
            this.FilteringGroupBox.Text = "Filters";
            // 
            // FiltersTableLayout
            // 
            this.FiltersTableLayout.AutoScroll = true;
            this.FiltersTableLayout.AutoSize = true;
            this.FiltersTableLayout.BackColor = System.Drawing.SystemColors.Menu;
            this.FiltersTableLayout.ColumnCount = 1;
            this.FiltersTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.FiltersTableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FiltersTableLayout.Location = new System.Drawing.Point(3, 16);
            this.FiltersTableLayout.Name = "FiltersTableLayout";
            this.FiltersTableLayout.RowCount = 1;
            this.FiltersTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.FiltersTableLayout.Size = new System.Drawing.Size(682, 244);
            this.FiltersTableLayout.TabIndex = 0;
            // 
            // AddFilterButton
            // 
            this.AddFilterButton.Location = new System.Drawing.Point(698, 51);
            this.AddFilterButton.Name = "AddFilterButton";
            this.AddFilterButton.Size = new System.Drawing.Size(117, 36);
            this.AddFilterButton.TabIndex = 2;
            this.AddFilterButton.Text = "Add New Filter";
            this.AddFilterButton.UseVisualStyleBackColor = true;
            this.AddFilterButton.Click += new System.EventHandler(this.AddFilterButton_Click);
            // 
            // RemoveFilterButton
            // 
            this.RemoveFilterButton.Location = new System.Drawing.Point(698, 102);
            this.RemoveFilterButton.Name = "RemoveFilterButton";
            this.RemoveFilterButton.Size = new System.Drawing.Size(117, 35);
            this.RemoveFilterButton.TabIndex = 3;
            this.RemoveFilterButton.Text = "Remove Selected";
            this.RemoveFilterButton.UseVisualStyleBackColor = true;
            this.RemoveFilterButton.Click += new System.EventHandler(this.RemoveFilterButton_Click);
            // 
            // SelectAllCheckBox
            // 
            this.SelectAllCheckBox.AutoSize = true;
            this.SelectAllCheckBox.Location = new System.Drawing.Point(118, 12);
            this.SelectAllCheckBox.Name = "SelectAllCheckBox";
            this.SelectAllCheckBox.Size = new System.Drawing.Size(70, 17);
            this.SelectAllCheckBox.TabIndex = 4;
            this.SelectAllCheckBox.Text = "Select All";
            this.SelectAllCheckBox.UseVisualStyleBackColor = true;
            this.SelectAllCheckBox.CheckedChanged += new System.EventHandler(this.SelectAllCheckBox_CheckedChanged);
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(698, 213);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(117, 31);
            this.OKButton.TabIndex = 5;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // CancelFilterButton
            // 
            this.CancelFilterButton.Location = new System.Drawing.Point(698, 260);
            this.CancelFilterButton.Name = "CancelFilterButton";
            this.CancelFilterButton.Size = new System.Drawing.Size(117, 31);
            this.CancelFilterButton.TabIndex = 6;
            this.CancelFilterButton.Text = "Cancel";
            this.CancelFilterButton.UseVisualStyleBackColor = true;
            this.CancelFilterButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // FilteringOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(817, 303);
            this.Controls.Add(this.CancelFilterButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.SelectAllCheckBox);
            this.Controls.Add(this.RemoveFilterButton);
            this.Controls.Add(this.AddFilterButton);
            this.Controls.Add(this.FilteringGroupBox);
            this.Controls.Add(this.EnableFilteringOptionsCheckBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FilteringOptions";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Filtering options...";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FilteringOptions_FormClosed);
            this.Load += new System.EventHandler(this.FilteringOptions_Load);
            this.FilteringGroupBox.ResumeLayout(false);
            this.FilteringGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
