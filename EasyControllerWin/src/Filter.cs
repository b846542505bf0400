/*
 * Edits one filter row: a column (EPC, TID or RSSI), a comparator, a value, an AND/OR join and
 * Active and Select flags. Data moves one way at a time. UpdateVal reads the child controls into
 * the private fields. UpdateFVal and UpdateAllFrom write fields back into the controls. Writing
 * the column raises ColumnComboBox_SelectedIndexChanged, which refills the comparators and empties
 * the value, so every writer must set the column, then the comparator, and the value last. Key
 * presses in the value box are filtered by column, allowing hex digits for EPC and TID and a
 * signed 16-bit number for RSSI.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace EasyControllerWin
{
    /// <summary>
    /// One row of the filter list. Each setting is held twice: the plain properties are the
    /// committed copy, and the F-prefixed properties read and write the live controls. UpdateVal
    /// and UpdateFVal copy between the two.
    /// </summary>
    public class Filter : UserControl
    {
        /// <summary>
        /// Only the property setters and UpdateVal write these fields. The checkbox handlers also
        /// write _activated and _selected, so those two follow the controls at once, while the
        /// others keep their old values until UpdateVal runs.
        /// </summary>
        private string _value;
        private bool _booleanCondition;
        private string _criterion;
        private string _column;
        private bool _activated;
        private bool _selected;
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
        public bool BooleanCondition
        {
            get { return _booleanCondition; }
            set { _booleanCondition = value; }
        }
        public string  Column
        {
            get { return _column; }
            set { _column = value; }
        }
        public string Criterion
        {
            get { return _criterion; }
            set { _criterion = value; }
        }
        public bool Activated
        {
            get { return _activated; }
            set { _activated = value; }
        }

        public bool Selected
        {
            get { return _selected; }
            set { _selected = value; }
        }

        public string FValue
        {
            get { return FilterValueTextBox.Text; }
            set { FilterValueTextBox.Text = value; }
        }
        /// <summary>
        /// True means AND, false means OR. The setter unchecks one button and checks the other, so
        /// exactly one is set.
        /// </summary>
        public bool FBooleanCondition
        {
            get { return FilterAndRadioButton.Checked; }
            set 
            {
                if (value)
                {
                    this.FilterOrRadioButton.Checked = false;
                    this.FilterAndRadioButton.Checked = true;
                }
                else
                {
                    this.FilterAndRadioButton.Checked = false;
                    this.FilterOrRadioButton.Checked = true;
                }
            }
        }
        public string  FColumn
        {
            // The selected item is cast to string, so this yields null while nothing is selected.
            get { return (string)ColumnComboBox.SelectedItem; }
            // Choosing a different item raises ColumnComboBox_SelectedIndexChanged, which resets
            // the comparator list and empties FValue.
            set { ColumnComboBox.SelectedItem = value; }
        }
        public string FCriteria
        {
            get { return (string)CriteriaComboBox.SelectedItem; }
            set { CriteriaComboBox.SelectedItem = value; }
        }
        public bool FActivated
        {
            get { return EnableFilterCheckBox.Checked; }
            set { EnableFilterCheckBox.Checked = value; }
        }
        /// <summary>
        /// The last filter in the chain has nothing to join to, so its AND/OR buttons are hidden.
        /// </summary>
        public void HideCondition(bool hide)
        {
            if (hide)
            {
                FilterAndRadioButton.Hide();
                FilterOrRadioButton.Hide();
            }
            else
            {
                FilterAndRadioButton.Show();
                FilterOrRadioButton.Show();
            }
        }

        public bool FSelected
        {
            get { return FilterSelectCheckBox.Checked; }
            set { FilterSelectCheckBox.Checked = value; }
        }
        /// <summary>
        /// These strings are matched by value against the items of ColumnComboBox. Their spelling
        /// and order must stay equal to the designer list, and index 2 must be RSSI.
        /// </summary>
        public static String[] FilterColumn = new String[] {"EPC", "TID", "RSSI" };
        /// <summary>
        /// These are the comparators offered for EPC and TID. The chosen string itself is what
        /// Criterion stores, so changing this text changes the stored values and what FCriteria can
        /// match.
        /// </summary>
        public static String[] ByteFilterComparator = { "starting with", "ending with", "contains", "not contains" };
        /// <summary>
        /// These are the comparators offered for RSSI, loaded when the column switches to
        /// FilterColumn[2].
        /// </summary>
        public static String[] numericFilterComparator = { "greater than", "lesser than", "equal to" };
        /// <summary>
        /// These are the key sets for FilterValueTextBox_KeyPress. Each typed key is tested as a
        /// one-character substring of them.
        /// </summary>
        private static string HexCodeU = "0123456789ABCDEF";
        private static string HexCode = "0123456789abcdef";
        private static string NumCode = "-0123456789";

        /// <summary>
        /// The copy is built from the committed properties, not from the other row's controls.
        /// Edits in the dialog therefore do not touch the source until they are committed.
        /// </summary>
        public static Filter instanceNewCopy(Filter f)
        {
            Filter newInstance = new Filter();
            newInstance.UpdateAllFrom(f);
            return newInstance;
        }
        public Filter()
        {
            // InitializeComponent must run first, because it creates the controls and wires the
            // handlers that the next lines trigger.
            InitializeComponent();

            EnableFilterCheckBox.Checked = false;
            // Moving from no selection to index 0 raises ColumnComboBox_SelectedIndexChanged. That
            // replaces the designer's comparator items with ByteFilterComparator, so a new row
            // starts on EPC with the byte comparators.
            ColumnComboBox.SelectedIndex = 0;
            CriteriaComboBox.SelectedItem = 0;
            FilterAndRadioButton.Checked = true;
            FilterOrRadioButton.Checked = false;  
        }

        private void ColumnComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // RSSI is numeric, so it gets the numeric comparators. EPC and TID get the
            // byte-pattern ones. The value is cleared because text valid for one kind is not valid
            // for the other.
            if (ColumnComboBox.SelectedItem.Equals(FilterColumn[2]))
            {
                CriteriaComboBox.Items.Clear();
                CriteriaComboBox.Items.AddRange(numericFilterComparator);
                CriteriaComboBox.SelectedIndex = 0;
            }
            else
            {
                CriteriaComboBox.Items.Clear();
                CriteriaComboBox.Items.AddRange(ByteFilterComparator);
                CriteriaComboBox.SelectedIndex = 0;
            }

            this.FValue = "";

        }

        /// <summary>
        /// Only fields are written here, so no control events fire and the order of these lines
        /// does not matter, unlike the reverse copy. FColumn and FCriteria may give null if nothing
        /// is selected.
        /// </summary>
        public void UpdateVal()
        {
            this.Value = this.FValue;
            this.BooleanCondition = this.FBooleanCondition;
            this.Criterion = this.FCriteria;
            this.Column = this.FColumn;
            this.Activated = this.FActivated;
            this.Selected = this.FSelected;
        }

        public void UpdateFVal()
        {
            // Same order as UpdateAllFrom: FColumn clears the criterion and the text box.
            this.FBooleanCondition = this.BooleanCondition;
            this.FColumn = this.Column;
            this.FCriteria = this.Criterion;
            this.FActivated = this.Activated;
            this.FSelected = this.Selected;         
            this.FValue = this.Value;
        }

        public void UpdateAllFrom(Filter f)
        {
            // Keep this order. Setting FColumn raises ColumnComboBox_SelectedIndexChanged, which
            // refills the criteria list and clears the text box. FCriteria must therefore follow
            // FColumn, and FValue must come last, or both would be lost.
            this.FBooleanCondition = f.BooleanCondition;
            this.FColumn = f.Column;
            this.FCriteria = f.Criterion;
            // Setting FActivated and FSelected raises the checkbox handlers when the value
            // changes, so this row's Activated and Selected match the source at once. Value,
            // Column and Criterion of this row stay unset until UpdateVal.
            this.FActivated = f.Activated;
            this.FSelected = f.Selected;
            this.FValue = f.Value;
        }

        private void FilterValueTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // EPC and TID take hex digits in either case plus backspace (char 8). Any other key is
            // swallowed by setting Handled.
            if (FColumn.Equals(FilterColumn[0]) || FColumn.Equals(FilterColumn[1]))
            {
                // The three nested checks together reject a key only when it is in neither hex set
                // and is not backspace. For example, 'g' fails all three and is swallowed, while
                // 'F' is found in HexCodeU and passes.
                if (!HexCode.Contains(e.KeyChar.ToString()))
                {
                    if (!HexCodeU.Contains(e.KeyChar.ToString()))
                        if (e.KeyChar != (char)8)
                        {
                            e.Handled = true;
                        }
                }
            }
            else
            {
                // This branch covers RSSI. A key outside "-0123456789" that is not backspace is
                // swallowed here; for example, '.' never reaches the parse.
                if (!NumCode.Contains(e.KeyChar.ToString()))
                {
                    if (e.KeyChar != (char)8)
                    {
                        e.Handled = true;
                        return;
                    }
                }

                string newValue = "";

                // The text the box would hold: the key replaces the selection at the caret. A '-'
                // typed after "5" gives "5-", which fails to parse and is rejected.
                newValue = FValue.Remove(FilterValueTextBox.SelectionStart, FilterValueTextBox.SelectionLength)
                    .Insert(FilterValueTextBox.SelectionStart, e.KeyChar.ToString());

                // Checks the whole resulting text, not only the new key. A keystroke is refused
                // while the box holds anything but digits or '-'.
                foreach (char c in newValue)
                {
                    // '\b' is allowed because on backspace the key itself was inserted into
                    // newValue above, rather than a character being deleted.
                    if (!char.IsDigit(c) && !c.Equals('-') && !c.Equals('\b'))
                    {
                        e.Handled = true;
                        return;
                    }

                }

                // A lone "-" is let through as a half-typed number. Backspace is also let through
                // without the range check.
                if (newValue == "-" || e.KeyChar.Equals('\b'))
                    return;

                // The RSSI value must fit a short (-32768..32767). Typing "8" after "3276" gives
                // 32768 and is rejected.
                short dummy;
                // A single minus sign is still accepted, so "-5" parses and passes, while "--5"
                // does not parse and the key is swallowed.
                if (!Int16.TryParse(newValue, out dummy))
                    e.Handled = true;
            }
        }

        private void FilterSelectCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps Selected in step with the checkbox, so RemoveFilterButton_Click can read
            // Selected without calling UpdateVal first.
            _selected = FilterSelectCheckBox.Checked;
        }

        private void CriteriaComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
                
        }

        private void EnableFilterCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Like FilterSelectCheckBox_CheckedChanged, this keeps Activated in step with its
            // checkbox without a call to UpdateVal.
            _activated = EnableFilterCheckBox.Checked;
        }

        #region Component Designer generated code

        /// <summary>
        /// This stays null unless the designer adds components, so Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ComboBox ColumnComboBox;
        private System.Windows.Forms.CheckBox EnableFilterCheckBox;
        private System.Windows.Forms.TextBox FilterValueTextBox;
        private System.Windows.Forms.ComboBox CriteriaComboBox;
        private System.Windows.Forms.SplitContainer FilterSplitContainer;
        private System.Windows.Forms.RadioButton FilterOrRadioButton;
        private System.Windows.Forms.RadioButton FilterAndRadioButton;
        private System.Windows.Forms.CheckBox FilterSelectCheckBox;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the row in a split container. Select, column, comparator, value and Active sit in
        /// the fixed left panel, and the AND/OR buttons sit in the right panel that HideCondition
        /// toggles. The event wiring for the key filter and the three change handlers is done here
        /// too.
        /// </summary>
        private void InitializeComponent()
        {
            this.ColumnComboBox = new System.Windows.Forms.ComboBox();
            this.EnableFilterCheckBox = new System.Windows.Forms.CheckBox();
            this.FilterValueTextBox = new System.Windows.Forms.TextBox();
            this.CriteriaComboBox = new System.Windows.Forms.ComboBox();
            this.FilterSplitContainer = new System.Windows.Forms.SplitContainer();
            this.FilterSelectCheckBox = new System.Windows.Forms.CheckBox();
            this.FilterOrRadioButton = new System.Windows.Forms.RadioButton();
            this.FilterAndRadioButton = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.FilterSplitContainer)).BeginInit();
            this.FilterSplitContainer.Panel1.SuspendLayout();
            this.FilterSplitContainer.Panel2.SuspendLayout();
            this.FilterSplitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // ColumnComboBox
            // 
            this.ColumnComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ColumnComboBox.FormattingEnabled = true;
            this.ColumnComboBox.Items.AddRange(new object[] {
            "EPC",
            "TID",
            "RSSI"});
            this.ColumnComboBox.Location = new System.Drawing.Point(68, 6);
            this.ColumnComboBox.MaxDropDownItems = 3;
            this.ColumnComboBox.Name = "ColumnComboBox";
            this.ColumnComboBox.Size = new System.Drawing.Size(121, 21);
            this.ColumnComboBox.TabIndex = 0;
            this.ColumnComboBox.SelectedIndexChanged += new System.EventHandler(this.ColumnComboBox_SelectedIndexChanged);
            // 
            // EnableFilterCheckBox
            // 
            this.EnableFilterCheckBox.AutoSize = true;
            this.EnableFilterCheckBox.Location = new System.Drawing.Point(475, 8);
            this.EnableFilterCheckBox.Name = "EnableFilterCheckBox";
            this.EnableFilterCheckBox.Size = new System.Drawing.Size(62, 17);
            this.EnableFilterCheckBox.TabIndex = 1;
            this.EnableFilterCheckBox.Text = "Active?";
            this.EnableFilterCheckBox.UseVisualStyleBackColor = true;
            this.EnableFilterCheckBox.CheckedChanged += new System.EventHandler(this.EnableFilterCheckBox_CheckedChanged);
            // 
            // FilterValueTextBox
            // 
            this.FilterValueTextBox.Location = new System.Drawing.Point(322, 6);
            this.FilterValueTextBox.Name = "FilterValueTextBox";
            this.FilterValueTextBox.Size = new System.Drawing.Size(138, 20);
            this.FilterValueTextBox.TabIndex = 2;
            this.FilterValueTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FilterValueTextBox_KeyPress);
            // 
            // CriteriaComboBox
            // 
            this.CriteriaComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CriteriaComboBox.FormattingEnabled = true;
            this.CriteriaComboBox.Items.AddRange(new object[] {
            "All tags starting with",
            "All tags ending with",
            "All tags containing "});
            this.CriteriaComboBox.Location = new System.Drawing.Point(195, 6);
            this.CriteriaComboBox.MaxDropDownItems = 3;
            this.CriteriaComboBox.Name = "CriteriaComboBox";
            this.CriteriaComboBox.Size = new System.Drawing.Size(121, 21);
            this.CriteriaComboBox.TabIndex = 3;
            this.CriteriaComboBox.SelectedIndexChanged += new System.EventHandler(this.CriteriaComboBox_SelectedIndexChanged);
            // 
            // FilterSplitContainer
            // 
            this.FilterSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FilterSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.FilterSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.FilterSplitContainer.Name = "FilterSplitContainer";
            // 
            // FilterSplitContainer.Panel1
            // 
            this.FilterSplitContainer.Panel1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.FilterSplitContainer.Panel1.Controls.Add(this.FilterSelectCheckBox);
            this.FilterSplitContainer.Panel1.Controls.Add(this.ColumnComboBox);
            this.FilterSplitContainer.Panel1.Controls.Add(this.CriteriaComboBox);
            this.FilterSplitContainer.Panel1.Controls.Add(this.EnableFilterCheckBox);
            this.FilterSplitContainer.Panel1.Controls.Add(this.FilterValueTextBox);
            // 
            // FilterSplitContainer.Panel2
            // 
            this.FilterSplitContainer.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.FilterSplitContainer.Panel2.Controls.Add(this.FilterOrRadioButton);
            this.FilterSplitContainer.Panel2.Controls.Add(this.FilterAndRadioButton);
            this.FilterSplitContainer.Size = new System.Drawing.Size(658, 31);
            this.FilterSplitContainer.SplitterDistance = 540;
            this.FilterSplitContainer.TabIndex = 4;
            // 
            // FilterSelectCheckBox
            // 
            this.FilterSelectCheckBox.AutoSize = true;
            this.FilterSelectCheckBox.Location = new System.Drawing.Point(6, 8);
            this.FilterSelectCheckBox.Name = "FilterSelectCheckBox";
            this.FilterSelectCheckBox.Size = new System.Drawing.Size(56, 17);
            this.FilterSelectCheckBox.TabIndex = 4;
            this.FilterSelectCheckBox.Text = "Select";
            this.FilterSelectCheckBox.UseVisualStyleBackColor = true;
            this.FilterSelectCheckBox.CheckedChanged += new System.EventHandler(this.FilterSelectCheckBox_CheckedChanged);
            // 
            // FilterOrRadioButton
            // 
            this.FilterOrRadioButton.AutoSize = true;
            this.FilterOrRadioButton.Location = new System.Drawing.Point(67, 7);
            this.FilterOrRadioButton.Name = "FilterOrRadioButton";
            this.FilterOrRadioButton.Size = new System.Drawing.Size(41, 17);
            this.FilterOrRadioButton.TabIndex = 1;
            this.FilterOrRadioButton.TabStop = true;
            this.FilterOrRadioButton.Text = "OR";
            this.FilterOrRadioButton.UseVisualStyleBackColor = true;
            // 
            // FilterAndRadioButton
            // 
            this.FilterAndRadioButton.AutoSize = true;
            this.FilterAndRadioButton.Location = new System.Drawing.Point(13, 7);
            this.FilterAndRadioButton.Name = "FilterAndRadioButton";
            this.FilterAndRadioButton.Size = new System.Drawing.Size(48, 17);
            this.FilterAndRadioButton.TabIndex = 0;
            this.FilterAndRadioButton.TabStop = true;
            this.FilterAndRadioButton.Text = "AND";
            this.FilterAndRadioButton.UseVisualStyleBackColor = true;
            // 
            // Filter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.FilterSplitContainer);
            this.MinimumSize = new System.Drawing.Size(627, 32);
            this.Name = "Filter";
            this.Size = new System.Drawing.Size(658, 31);
            this.FilterSplitContainer.Panel1.ResumeLayout(false);
            this.FilterSplitContainer.Panel1.PerformLayout();
            this.FilterSplitContainer.Panel2.ResumeLayout(false);
            this.FilterSplitContainer.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FilterSplitContainer)).EndInit();
            this.FilterSplitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
