namespace EasyControllerWin
{
    partial class Main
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
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.ConnectionMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.ConnectMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DisconnectMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.InventoryMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.InventoryMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.StartContinuousMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.StopContinuousMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ContinuousOptionsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ColumnsMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.EpcColumnMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SourceColumnMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ReadPointColumnMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TidColumnMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RssiColumnMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CountColumnMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LastSeenColumnMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PcColumnMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.FilteringMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TagMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.ProgramIDMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TagMenuSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.LockMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.KillMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OptionsMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.EpcAsciiMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MuxAttachedMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MuxOptionsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.GPIOMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.StatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.TagListView = new EasyControllerWin.ListViewNF();
            this.EpcColumn = new System.Windows.Forms.ColumnHeader();
            this.SourceColumn = new System.Windows.Forms.ColumnHeader();
            this.ReadPointColumn = new System.Windows.Forms.ColumnHeader();
            this.TidColumn = new System.Windows.Forms.ColumnHeader();
            this.RssiColumn = new System.Windows.Forms.ColumnHeader();
            this.CountColumn = new System.Windows.Forms.ColumnHeader();
            this.LastSeenColumn = new System.Windows.Forms.ColumnHeader();
            this.PcColumn = new System.Windows.Forms.ColumnHeader();
            this.LeftPanel = new System.Windows.Forms.Panel();
            this.ReaderInfoGroupBox = new System.Windows.Forms.GroupBox();
            this.ModelLabel = new System.Windows.Forms.Label();
            this.SerialLabel = new System.Windows.Forms.Label();
            this.FirmwareLabel = new System.Windows.Forms.Label();
            this.SourcesGroupBox = new System.Windows.Forms.GroupBox();
            this.SourcesTree = new EasyControllerWin.MyTree();
            this.StatsGroupBox = new System.Windows.Forms.GroupBox();
            this.StatsTable = new System.Windows.Forms.TableLayoutPanel();
            this.StatsHeader0Label = new System.Windows.Forms.Label();
            this.StatsHeader1Label = new System.Windows.Forms.Label();
            this.StatsHeader2Label = new System.Windows.Forms.Label();
            this.StatsHeader3Label = new System.Windows.Forms.Label();
            this.StatsSource0Label = new System.Windows.Forms.Label();
            this.S0res_AcqSecLabel = new System.Windows.Forms.Label();
            this.S0res_TagSecLabel = new System.Windows.Forms.Label();
            this.S0res_TotTagsLabel = new System.Windows.Forms.Label();
            this.S0res_EffLabel = new System.Windows.Forms.Label();
            this.StatsSource1Label = new System.Windows.Forms.Label();
            this.S1res_AcqSecLabel = new System.Windows.Forms.Label();
            this.S1res_TagSecLabel = new System.Windows.Forms.Label();
            this.S1res_TotTagsLabel = new System.Windows.Forms.Label();
            this.S1res_EffLabel = new System.Windows.Forms.Label();
            this.StatsSource2Label = new System.Windows.Forms.Label();
            this.S2res_AcqSecLabel = new System.Windows.Forms.Label();
            this.S2res_TagSecLabel = new System.Windows.Forms.Label();
            this.S2res_TotTagsLabel = new System.Windows.Forms.Label();
            this.S2res_EffLabel = new System.Windows.Forms.Label();
            this.StatsSource3Label = new System.Windows.Forms.Label();
            this.S3res_AcqSecLabel = new System.Windows.Forms.Label();
            this.S3res_TagSecLabel = new System.Windows.Forms.Label();
            this.S3res_TotTagsLabel = new System.Windows.Forms.Label();
            this.S3res_EffLabel = new System.Windows.Forms.Label();
            this.ReaderGroupBox = new System.Windows.Forms.GroupBox();
            this.PowerLabel = new System.Windows.Forms.Label();
            this.PowerComboBox = new System.Windows.Forms.ComboBox();
            this.ProtocolLabel = new System.Windows.Forms.Label();
            this.ProtocolComboBox = new System.Windows.Forms.ComboBox();
            this.RegulationLabel = new System.Windows.Forms.Label();
            this.RegulationComboBox = new System.Windows.Forms.ComboBox();
            this.ChannelLabel = new System.Windows.Forms.Label();
            this.ChannelComboBox = new System.Windows.Forms.ComboBox();
            this.LinkProfileLabel = new System.Windows.Forms.Label();
            this.LinkProfileComboBox = new System.Windows.Forms.ComboBox();
            this.PowerValueLabel = new System.Windows.Forms.Label();
            this.RadiatedGroupBox = new System.Windows.Forms.GroupBox();
            this.CableLossHeaderLabel = new System.Windows.Forms.Label();
            this.GainHeaderLabel = new System.Windows.Forms.Label();
            this.GainUnitHeaderLabel = new System.Windows.Forms.Label();
            this.AntennaLabel0 = new System.Windows.Forms.Label();
            this.CableLossTextBox0 = new System.Windows.Forms.TextBox();
            this.GainTextBox0 = new System.Windows.Forms.TextBox();
            this.GainUnitsComboBox0 = new System.Windows.Forms.ComboBox();
            this.EvaluateButton0 = new System.Windows.Forms.Button();
            this.RadiatedValueLabel0 = new System.Windows.Forms.Label();
            this.AntennaLabel1 = new System.Windows.Forms.Label();
            this.CableLossTextBox1 = new System.Windows.Forms.TextBox();
            this.GainTextBox1 = new System.Windows.Forms.TextBox();
            this.GainUnitsComboBox1 = new System.Windows.Forms.ComboBox();
            this.EvaluateButton1 = new System.Windows.Forms.Button();
            this.RadiatedValueLabel1 = new System.Windows.Forms.Label();
            this.AntennaLabel2 = new System.Windows.Forms.Label();
            this.CableLossTextBox2 = new System.Windows.Forms.TextBox();
            this.GainTextBox2 = new System.Windows.Forms.TextBox();
            this.GainUnitsComboBox2 = new System.Windows.Forms.ComboBox();
            this.EvaluateButton2 = new System.Windows.Forms.Button();
            this.RadiatedValueLabel2 = new System.Windows.Forms.Label();
            this.AntennaLabel3 = new System.Windows.Forms.Label();
            this.CableLossTextBox3 = new System.Windows.Forms.TextBox();
            this.GainTextBox3 = new System.Windows.Forms.TextBox();
            this.GainUnitsComboBox3 = new System.Windows.Forms.ComboBox();
            this.EvaluateButton3 = new System.Windows.Forms.Button();
            this.RadiatedValueLabel3 = new System.Windows.Forms.Label();
            this.RadiatedKindPanel = new System.Windows.Forms.Panel();
            this.RadiatedUnitPanel = new System.Windows.Forms.Panel();
            this.ErpRadioButton = new System.Windows.Forms.RadioButton();
            this.EirpRadioButton = new System.Windows.Forms.RadioButton();
            this.MwRadioButton = new System.Windows.Forms.RadioButton();
            this.DbmRadioButton = new System.Windows.Forms.RadioButton();
            this.ImpedanceGroupBox0 = new System.Windows.Forms.GroupBox();
            this.MatchButton0 = new System.Windows.Forms.Button();
            this.ImpedanceValueLabel0 = new System.Windows.Forms.Label();
            this.ImpedanceGroupBox1 = new System.Windows.Forms.GroupBox();
            this.MatchButton1 = new System.Windows.Forms.Button();
            this.ImpedanceValueLabel1 = new System.Windows.Forms.Label();
            this.ImpedanceGroupBox2 = new System.Windows.Forms.GroupBox();
            this.MatchButton2 = new System.Windows.Forms.Button();
            this.ImpedanceValueLabel2 = new System.Windows.Forms.Label();
            this.ImpedanceGroupBox3 = new System.Windows.Forms.GroupBox();
            this.MatchButton3 = new System.Windows.Forms.Button();
            this.ImpedanceValueLabel3 = new System.Windows.Forms.Label();
            this.ContinuousTimer = new System.Windows.Forms.Timer(this.components);
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.LeftPanel.SuspendLayout();
            this.ReaderInfoGroupBox.SuspendLayout();
            this.SourcesGroupBox.SuspendLayout();
            this.StatsGroupBox.SuspendLayout();
            this.StatsTable.SuspendLayout();
            this.ReaderGroupBox.SuspendLayout();
            this.RadiatedGroupBox.SuspendLayout();
            this.RadiatedKindPanel.SuspendLayout();
            this.RadiatedUnitPanel.SuspendLayout();
            this.ImpedanceGroupBox0.SuspendLayout();
            this.ImpedanceGroupBox1.SuspendLayout();
            this.ImpedanceGroupBox2.SuspendLayout();
            this.ImpedanceGroupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ConnectionMenu,
            this.InventoryMenu,
            this.ColumnsMenu,
            this.TagMenu,
            this.OptionsMenu});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1100, 24);
            this.menuStrip1.TabIndex = 0;
            // 
            // ConnectionMenu
            // 
            this.ConnectionMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ConnectMenuItem,
            this.DisconnectMenuItem});
            this.ConnectionMenu.Name = "ConnectionMenu";
            this.ConnectionMenu.Text = "&Connection";
            // 
            // ConnectMenuItem
            // 
            this.ConnectMenuItem.Name = "ConnectMenuItem";
            this.ConnectMenuItem.Text = "&Connect...";
            this.ConnectMenuItem.Click += new System.EventHandler(this.ConnectMenuItem_Click);
            // 
            // DisconnectMenuItem
            // 
            this.DisconnectMenuItem.Name = "DisconnectMenuItem";
            this.DisconnectMenuItem.Text = "&Disconnect";
            this.DisconnectMenuItem.Click += new System.EventHandler(this.DisconnectMenuItem_Click);
            // 
            // InventoryMenu
            // 
            this.InventoryMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.InventoryMenuItem,
            this.StartContinuousMenuItem,
            this.StopContinuousMenuItem,
            this.ContinuousOptionsMenuItem});
            this.InventoryMenu.Name = "InventoryMenu";
            this.InventoryMenu.Text = "&Inventory";
            // 
            // InventoryMenuItem
            // 
            this.InventoryMenuItem.Name = "InventoryMenuItem";
            this.InventoryMenuItem.Text = "&Inventory";
            this.InventoryMenuItem.Click += new System.EventHandler(this.InventoryMenuItem_Click);
            // 
            // StartContinuousMenuItem
            // 
            this.StartContinuousMenuItem.Name = "StartContinuousMenuItem";
            this.StartContinuousMenuItem.Text = "&Start continuous";
            this.StartContinuousMenuItem.Click += new System.EventHandler(this.StartContinuousMenuItem_Click);
            // 
            // StopContinuousMenuItem
            // 
            this.StopContinuousMenuItem.Name = "StopContinuousMenuItem";
            this.StopContinuousMenuItem.Text = "S&top continuous";
            this.StopContinuousMenuItem.Click += new System.EventHandler(this.StopContinuousMenuItem_Click);
            // 
            // ContinuousOptionsMenuItem
            // 
            this.ContinuousOptionsMenuItem.Name = "ContinuousOptionsMenuItem";
            this.ContinuousOptionsMenuItem.Text = "Continuous &options...";
            this.ContinuousOptionsMenuItem.Click += new System.EventHandler(this.ContinuousOptionsMenuItem_Click);
            // 
            // ColumnsMenu
            // 
            this.ColumnsMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.EpcColumnMenuItem,
            this.SourceColumnMenuItem,
            this.ReadPointColumnMenuItem,
            this.TidColumnMenuItem,
            this.RssiColumnMenuItem,
            this.CountColumnMenuItem,
            this.LastSeenColumnMenuItem,
            this.PcColumnMenuItem,
            this.FilteringMenuItem});
            this.ColumnsMenu.Name = "ColumnsMenu";
            this.ColumnsMenu.Text = "C&olumns";
            // 
            // EpcColumnMenuItem
            // 
            this.EpcColumnMenuItem.Name = "EpcColumnMenuItem";
            this.EpcColumnMenuItem.Text = "EPC";
            this.EpcColumnMenuItem.CheckOnClick = true;
            this.EpcColumnMenuItem.Checked = true;
            this.EpcColumnMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.EpcColumnMenuItem.Click += new System.EventHandler(this.ColumnMenuItem_Click);
            // 
            // SourceColumnMenuItem
            // 
            this.SourceColumnMenuItem.Name = "SourceColumnMenuItem";
            this.SourceColumnMenuItem.Text = "Source";
            this.SourceColumnMenuItem.CheckOnClick = true;
            this.SourceColumnMenuItem.Checked = true;
            this.SourceColumnMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.SourceColumnMenuItem.Click += new System.EventHandler(this.ColumnMenuItem_Click);
            // 
            // ReadPointColumnMenuItem
            // 
            this.ReadPointColumnMenuItem.Name = "ReadPointColumnMenuItem";
            this.ReadPointColumnMenuItem.Text = "Read Point";
            this.ReadPointColumnMenuItem.CheckOnClick = true;
            this.ReadPointColumnMenuItem.Checked = true;
            this.ReadPointColumnMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ReadPointColumnMenuItem.Click += new System.EventHandler(this.ColumnMenuItem_Click);
            // 
            // TidColumnMenuItem
            // 
            this.TidColumnMenuItem.Name = "TidColumnMenuItem";
            this.TidColumnMenuItem.Text = "TID";
            this.TidColumnMenuItem.CheckOnClick = true;
            this.TidColumnMenuItem.Checked = true;
            this.TidColumnMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.TidColumnMenuItem.Click += new System.EventHandler(this.ColumnMenuItem_Click);
            // 
            // RssiColumnMenuItem
            // 
            this.RssiColumnMenuItem.Name = "RssiColumnMenuItem";
            this.RssiColumnMenuItem.Text = "RSSI";
            this.RssiColumnMenuItem.CheckOnClick = true;
            this.RssiColumnMenuItem.Checked = true;
            this.RssiColumnMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.RssiColumnMenuItem.Click += new System.EventHandler(this.ColumnMenuItem_Click);
            // 
            // CountColumnMenuItem
            // 
            this.CountColumnMenuItem.Name = "CountColumnMenuItem";
            this.CountColumnMenuItem.Text = "Count";
            this.CountColumnMenuItem.CheckOnClick = true;
            this.CountColumnMenuItem.Checked = true;
            this.CountColumnMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CountColumnMenuItem.Click += new System.EventHandler(this.ColumnMenuItem_Click);
            // 
            // LastSeenColumnMenuItem
            // 
            this.LastSeenColumnMenuItem.Name = "LastSeenColumnMenuItem";
            this.LastSeenColumnMenuItem.Text = "Last Seen";
            this.LastSeenColumnMenuItem.CheckOnClick = true;
            this.LastSeenColumnMenuItem.Checked = true;
            this.LastSeenColumnMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.LastSeenColumnMenuItem.Click += new System.EventHandler(this.ColumnMenuItem_Click);
            // 
            // PcColumnMenuItem
            // 
            this.PcColumnMenuItem.Name = "PcColumnMenuItem";
            this.PcColumnMenuItem.Text = "PC";
            this.PcColumnMenuItem.CheckOnClick = true;
            this.PcColumnMenuItem.Checked = true;
            this.PcColumnMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.PcColumnMenuItem.Click += new System.EventHandler(this.ColumnMenuItem_Click);
            // 
            // FilteringMenuItem
            // 
            this.FilteringMenuItem.Name = "FilteringMenuItem";
            this.FilteringMenuItem.Text = "&Filtering...";
            this.FilteringMenuItem.Click += new System.EventHandler(this.FilteringMenuItem_Click);
            // 
            // TagMenu
            // 
            this.TagMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ProgramIDMenuItem,
            this.TagMenuSeparator,
            this.LockMenuItem,
            this.KillMenuItem});
            this.TagMenu.Name = "TagMenu";
            this.TagMenu.Text = "&Tag";
            // 
            // ProgramIDMenuItem
            // 
            this.ProgramIDMenuItem.Name = "ProgramIDMenuItem";
            this.ProgramIDMenuItem.Text = "&Program ID...";
            this.ProgramIDMenuItem.Click += new System.EventHandler(this.ProgramIDMenuItem_Click);
            // 
            // TagMenuSeparator
            // 
            this.TagMenuSeparator.Name = "TagMenuSeparator";
            // 
            // LockMenuItem
            // 
            this.LockMenuItem.Name = "LockMenuItem";
            this.LockMenuItem.Text = "&Lock...";
            this.LockMenuItem.Click += new System.EventHandler(this.LockMenuItem_Click);
            // 
            // KillMenuItem
            // 
            this.KillMenuItem.Name = "KillMenuItem";
            this.KillMenuItem.Text = "&Kill...";
            this.KillMenuItem.Click += new System.EventHandler(this.KillMenuItem_Click);
            // 
            // OptionsMenu
            // 
            this.OptionsMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.EpcAsciiMenuItem,
            this.MuxAttachedMenuItem,
            this.MuxOptionsMenuItem,
            this.GPIOMenuItem});
            this.OptionsMenu.Name = "OptionsMenu";
            this.OptionsMenu.Text = "O&ptions";
            // 
            // EpcAsciiMenuItem
            // 
            this.EpcAsciiMenuItem.Name = "EpcAsciiMenuItem";
            this.EpcAsciiMenuItem.Text = "EPC as &ASCII";
            this.EpcAsciiMenuItem.CheckOnClick = true;
            this.EpcAsciiMenuItem.CheckedChanged += new System.EventHandler(this.EpcAsciiMenuItem_CheckedChanged);
            // 
            // MuxAttachedMenuItem
            // 
            this.MuxAttachedMenuItem.Name = "MuxAttachedMenuItem";
            this.MuxAttachedMenuItem.Text = "&Mux attached";
            this.MuxAttachedMenuItem.CheckOnClick = true;
            // 
            // MuxOptionsMenuItem
            // 
            this.MuxOptionsMenuItem.Name = "MuxOptionsMenuItem";
            this.MuxOptionsMenuItem.Text = "Mu&x options...";
            this.MuxOptionsMenuItem.Click += new System.EventHandler(this.MuxOptionsMenuItem_Click);
            // 
            // GPIOMenuItem
            // 
            this.GPIOMenuItem.Name = "GPIOMenuItem";
            this.GPIOMenuItem.Text = "&GPIO...";
            this.GPIOMenuItem.Click += new System.EventHandler(this.GPIOMenuItem_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatusLabel});
            this.statusStrip1.Location = new System.Drawing.Point(0, 698);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1100, 22);
            this.statusStrip1.TabIndex = 4;
            // 
            // StatusLabel
            // 
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.Text = "Not connected";
            // 
            // TagListView
            // 
            this.TagListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.EpcColumn,
            this.SourceColumn,
            this.ReadPointColumn,
            this.TidColumn,
            this.RssiColumn,
            this.CountColumn,
            this.LastSeenColumn,
            this.PcColumn});
            this.TagListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TagListView.FullRowSelect = true;
            this.TagListView.GridLines = true;
            this.TagListView.HideSelection = false;
            this.TagListView.Location = new System.Drawing.Point(260, 24);
            this.TagListView.MultiSelect = false;
            this.TagListView.Name = "TagListView";
            this.TagListView.Size = new System.Drawing.Size(840, 424);
            this.TagListView.TabIndex = 1;
            this.TagListView.UseCompatibleStateImageBehavior = false;
            this.TagListView.View = System.Windows.Forms.View.Details;
            this.TagListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.TagListView_ColumnClick);
            // 
            // EpcColumn
            // 
            this.EpcColumn.Text = "EPC";
            this.EpcColumn.Width = 220;
            // 
            // SourceColumn
            // 
            this.SourceColumn.Text = "Source";
            this.SourceColumn.Width = 70;
            // 
            // ReadPointColumn
            // 
            this.ReadPointColumn.Text = "Read Point";
            this.ReadPointColumn.Width = 110;
            // 
            // TidColumn
            // 
            this.TidColumn.Text = "TID";
            this.TidColumn.Width = 200;
            // 
            // RssiColumn
            // 
            this.RssiColumn.Text = "RSSI";
            this.RssiColumn.Width = 50;
            // 
            // CountColumn
            // 
            this.CountColumn.Text = "Count";
            this.CountColumn.Width = 50;
            // 
            // LastSeenColumn
            // 
            this.LastSeenColumn.Text = "Last Seen";
            this.LastSeenColumn.Width = 130;
            // 
            // PcColumn
            // 
            this.PcColumn.Text = "PC";
            this.PcColumn.Width = 50;
            // 
            // LeftPanel
            // 
            this.LeftPanel.Controls.Add(this.SourcesGroupBox);
            this.LeftPanel.Controls.Add(this.StatsGroupBox);
            this.LeftPanel.Controls.Add(this.ReaderInfoGroupBox);
            this.LeftPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.LeftPanel.Location = new System.Drawing.Point(0, 24);
            this.LeftPanel.Name = "LeftPanel";
            this.LeftPanel.Size = new System.Drawing.Size(260, 424);
            this.LeftPanel.TabIndex = 2;
            // 
            // ReaderInfoGroupBox
            // 
            this.ReaderInfoGroupBox.Controls.Add(this.ModelLabel);
            this.ReaderInfoGroupBox.Controls.Add(this.SerialLabel);
            this.ReaderInfoGroupBox.Controls.Add(this.FirmwareLabel);
            this.ReaderInfoGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.ReaderInfoGroupBox.Location = new System.Drawing.Point(0, 0);
            this.ReaderInfoGroupBox.Name = "ReaderInfoGroupBox";
            this.ReaderInfoGroupBox.Size = new System.Drawing.Size(260, 80);
            this.ReaderInfoGroupBox.TabIndex = 0;
            this.ReaderInfoGroupBox.TabStop = false;
            this.ReaderInfoGroupBox.Text = "Reader";
            // 
            // ModelLabel
            // 
            this.ModelLabel.AutoSize = true;
            this.ModelLabel.Location = new System.Drawing.Point(8, 18);
            this.ModelLabel.Name = "ModelLabel";
            this.ModelLabel.Size = new System.Drawing.Size(60, 13);
            this.ModelLabel.TabIndex = 0;
            this.ModelLabel.Text = "Model: -";
            // 
            // SerialLabel
            // 
            this.SerialLabel.AutoSize = true;
            this.SerialLabel.Location = new System.Drawing.Point(8, 37);
            this.SerialLabel.Name = "SerialLabel";
            this.SerialLabel.Size = new System.Drawing.Size(60, 13);
            this.SerialLabel.TabIndex = 1;
            this.SerialLabel.Text = "Serial: -";
            // 
            // FirmwareLabel
            // 
            this.FirmwareLabel.AutoSize = true;
            this.FirmwareLabel.Location = new System.Drawing.Point(8, 56);
            this.FirmwareLabel.Name = "FirmwareLabel";
            this.FirmwareLabel.Size = new System.Drawing.Size(60, 13);
            this.FirmwareLabel.TabIndex = 2;
            this.FirmwareLabel.Text = "Firmware: -";
            // 
            // SourcesGroupBox
            // 
            this.SourcesGroupBox.Controls.Add(this.SourcesTree);
            this.SourcesGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SourcesGroupBox.Location = new System.Drawing.Point(0, 80);
            this.SourcesGroupBox.Name = "SourcesGroupBox";
            this.SourcesGroupBox.Size = new System.Drawing.Size(260, 194);
            this.SourcesGroupBox.TabIndex = 1;
            this.SourcesGroupBox.TabStop = false;
            this.SourcesGroupBox.Text = "Sources and read points";
            // 
            // SourcesTree
            // 
            this.SourcesTree.CheckBoxes = true;
            this.SourcesTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SourcesTree.Location = new System.Drawing.Point(3, 16);
            this.SourcesTree.Name = "SourcesTree";
            this.SourcesTree.Size = new System.Drawing.Size(254, 175);
            this.SourcesTree.TabIndex = 0;
            this.SourcesTree.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.SourcesTree_AfterCheck);
            // 
            // StatsGroupBox
            // 
            this.StatsGroupBox.Controls.Add(this.StatsTable);
            this.StatsGroupBox.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.StatsGroupBox.Location = new System.Drawing.Point(0, 274);
            this.StatsGroupBox.Name = "StatsGroupBox";
            this.StatsGroupBox.Size = new System.Drawing.Size(260, 150);
            this.StatsGroupBox.TabIndex = 2;
            this.StatsGroupBox.TabStop = false;
            this.StatsGroupBox.Text = "Statistics";
            // 
            // StatsTable
            // 
            this.StatsTable.ColumnCount = 5;
            this.StatsTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.StatsTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.StatsTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.StatsTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.StatsTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.StatsTable.Controls.Add(this.StatsHeader0Label, 1, 0);
            this.StatsTable.Controls.Add(this.StatsHeader1Label, 2, 0);
            this.StatsTable.Controls.Add(this.StatsHeader2Label, 3, 0);
            this.StatsTable.Controls.Add(this.StatsHeader3Label, 4, 0);
            this.StatsTable.Controls.Add(this.StatsSource0Label, 0, 1);
            this.StatsTable.Controls.Add(this.S0res_AcqSecLabel, 1, 1);
            this.StatsTable.Controls.Add(this.S0res_TagSecLabel, 2, 1);
            this.StatsTable.Controls.Add(this.S0res_TotTagsLabel, 3, 1);
            this.StatsTable.Controls.Add(this.S0res_EffLabel, 4, 1);
            this.StatsTable.Controls.Add(this.StatsSource1Label, 0, 2);
            this.StatsTable.Controls.Add(this.S1res_AcqSecLabel, 1, 2);
            this.StatsTable.Controls.Add(this.S1res_TagSecLabel, 2, 2);
            this.StatsTable.Controls.Add(this.S1res_TotTagsLabel, 3, 2);
            this.StatsTable.Controls.Add(this.S1res_EffLabel, 4, 2);
            this.StatsTable.Controls.Add(this.StatsSource2Label, 0, 3);
            this.StatsTable.Controls.Add(this.S2res_AcqSecLabel, 1, 3);
            this.StatsTable.Controls.Add(this.S2res_TagSecLabel, 2, 3);
            this.StatsTable.Controls.Add(this.S2res_TotTagsLabel, 3, 3);
            this.StatsTable.Controls.Add(this.S2res_EffLabel, 4, 3);
            this.StatsTable.Controls.Add(this.StatsSource3Label, 0, 4);
            this.StatsTable.Controls.Add(this.S3res_AcqSecLabel, 1, 4);
            this.StatsTable.Controls.Add(this.S3res_TagSecLabel, 2, 4);
            this.StatsTable.Controls.Add(this.S3res_TotTagsLabel, 3, 4);
            this.StatsTable.Controls.Add(this.S3res_EffLabel, 4, 4);
            this.StatsTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.StatsTable.Location = new System.Drawing.Point(3, 16);
            this.StatsTable.Name = "StatsTable";
            this.StatsTable.RowCount = 5;
            this.StatsTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.StatsTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.StatsTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.StatsTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.StatsTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.StatsTable.Size = new System.Drawing.Size(254, 131);
            this.StatsTable.TabIndex = 0;
            // 
            // StatsHeader0Label
            // 
            this.StatsHeader0Label.AutoSize = true;
            this.StatsHeader0Label.Name = "StatsHeader0Label";
            this.StatsHeader0Label.TabIndex = 0;
            this.StatsHeader0Label.Text = "Acq/s";
            // 
            // StatsHeader1Label
            // 
            this.StatsHeader1Label.AutoSize = true;
            this.StatsHeader1Label.Name = "StatsHeader1Label";
            this.StatsHeader1Label.TabIndex = 1;
            this.StatsHeader1Label.Text = "Tags/s";
            // 
            // StatsHeader2Label
            // 
            this.StatsHeader2Label.AutoSize = true;
            this.StatsHeader2Label.Name = "StatsHeader2Label";
            this.StatsHeader2Label.TabIndex = 2;
            this.StatsHeader2Label.Text = "Total";
            // 
            // StatsHeader3Label
            // 
            this.StatsHeader3Label.AutoSize = true;
            this.StatsHeader3Label.Name = "StatsHeader3Label";
            this.StatsHeader3Label.TabIndex = 3;
            this.StatsHeader3Label.Text = "Eff.";
            // 
            // StatsSource0Label
            // 
            this.StatsSource0Label.AutoSize = true;
            this.StatsSource0Label.Name = "StatsSource0Label";
            this.StatsSource0Label.TabIndex = 4;
            this.StatsSource0Label.Text = "S0";
            // 
            // S0res_AcqSecLabel
            // 
            this.S0res_AcqSecLabel.AutoSize = true;
            this.S0res_AcqSecLabel.Name = "S0res_AcqSecLabel";
            this.S0res_AcqSecLabel.TabIndex = 5;
            this.S0res_AcqSecLabel.Text = "-";
            // 
            // S0res_TagSecLabel
            // 
            this.S0res_TagSecLabel.AutoSize = true;
            this.S0res_TagSecLabel.Name = "S0res_TagSecLabel";
            this.S0res_TagSecLabel.TabIndex = 6;
            this.S0res_TagSecLabel.Text = "-";
            // 
            // S0res_TotTagsLabel
            // 
            this.S0res_TotTagsLabel.AutoSize = true;
            this.S0res_TotTagsLabel.Name = "S0res_TotTagsLabel";
            this.S0res_TotTagsLabel.TabIndex = 7;
            this.S0res_TotTagsLabel.Text = "-";
            // 
            // S0res_EffLabel
            // 
            this.S0res_EffLabel.AutoSize = true;
            this.S0res_EffLabel.Name = "S0res_EffLabel";
            this.S0res_EffLabel.TabIndex = 8;
            this.S0res_EffLabel.Text = "-";
            // 
            // StatsSource1Label
            // 
            this.StatsSource1Label.AutoSize = true;
            this.StatsSource1Label.Name = "StatsSource1Label";
            this.StatsSource1Label.TabIndex = 9;
            this.StatsSource1Label.Text = "S1";
            // 
            // S1res_AcqSecLabel
            // 
            this.S1res_AcqSecLabel.AutoSize = true;
            this.S1res_AcqSecLabel.Name = "S1res_AcqSecLabel";
            this.S1res_AcqSecLabel.TabIndex = 10;
            this.S1res_AcqSecLabel.Text = "-";
            // 
            // S1res_TagSecLabel
            // 
            this.S1res_TagSecLabel.AutoSize = true;
            this.S1res_TagSecLabel.Name = "S1res_TagSecLabel";
            this.S1res_TagSecLabel.TabIndex = 11;
            this.S1res_TagSecLabel.Text = "-";
            // 
            // S1res_TotTagsLabel
            // 
            this.S1res_TotTagsLabel.AutoSize = true;
            this.S1res_TotTagsLabel.Name = "S1res_TotTagsLabel";
            this.S1res_TotTagsLabel.TabIndex = 12;
            this.S1res_TotTagsLabel.Text = "-";
            // 
            // S1res_EffLabel
            // 
            this.S1res_EffLabel.AutoSize = true;
            this.S1res_EffLabel.Name = "S1res_EffLabel";
            this.S1res_EffLabel.TabIndex = 13;
            this.S1res_EffLabel.Text = "-";
            // 
            // StatsSource2Label
            // 
            this.StatsSource2Label.AutoSize = true;
            this.StatsSource2Label.Name = "StatsSource2Label";
            this.StatsSource2Label.TabIndex = 14;
            this.StatsSource2Label.Text = "S2";
            // 
            // S2res_AcqSecLabel
            // 
            this.S2res_AcqSecLabel.AutoSize = true;
            this.S2res_AcqSecLabel.Name = "S2res_AcqSecLabel";
            this.S2res_AcqSecLabel.TabIndex = 15;
            this.S2res_AcqSecLabel.Text = "-";
            // 
            // S2res_TagSecLabel
            // 
            this.S2res_TagSecLabel.AutoSize = true;
            this.S2res_TagSecLabel.Name = "S2res_TagSecLabel";
            this.S2res_TagSecLabel.TabIndex = 16;
            this.S2res_TagSecLabel.Text = "-";
            // 
            // S2res_TotTagsLabel
            // 
            this.S2res_TotTagsLabel.AutoSize = true;
            this.S2res_TotTagsLabel.Name = "S2res_TotTagsLabel";
            this.S2res_TotTagsLabel.TabIndex = 17;
            this.S2res_TotTagsLabel.Text = "-";
            // 
            // S2res_EffLabel
            // 
            this.S2res_EffLabel.AutoSize = true;
            this.S2res_EffLabel.Name = "S2res_EffLabel";
            this.S2res_EffLabel.TabIndex = 18;
            this.S2res_EffLabel.Text = "-";
            // 
            // StatsSource3Label
            // 
            this.StatsSource3Label.AutoSize = true;
            this.StatsSource3Label.Name = "StatsSource3Label";
            this.StatsSource3Label.TabIndex = 19;
            this.StatsSource3Label.Text = "S3";
            // 
            // S3res_AcqSecLabel
            // 
            this.S3res_AcqSecLabel.AutoSize = true;
            this.S3res_AcqSecLabel.Name = "S3res_AcqSecLabel";
            this.S3res_AcqSecLabel.TabIndex = 20;
            this.S3res_AcqSecLabel.Text = "-";
            // 
            // S3res_TagSecLabel
            // 
            this.S3res_TagSecLabel.AutoSize = true;
            this.S3res_TagSecLabel.Name = "S3res_TagSecLabel";
            this.S3res_TagSecLabel.TabIndex = 21;
            this.S3res_TagSecLabel.Text = "-";
            // 
            // S3res_TotTagsLabel
            // 
            this.S3res_TotTagsLabel.AutoSize = true;
            this.S3res_TotTagsLabel.Name = "S3res_TotTagsLabel";
            this.S3res_TotTagsLabel.TabIndex = 22;
            this.S3res_TotTagsLabel.Text = "-";
            // 
            // S3res_EffLabel
            // 
            this.S3res_EffLabel.AutoSize = true;
            this.S3res_EffLabel.Name = "S3res_EffLabel";
            this.S3res_EffLabel.TabIndex = 23;
            this.S3res_EffLabel.Text = "-";
            // 
            // ReaderGroupBox
            // 
            this.ReaderGroupBox.Controls.Add(this.PowerLabel);
            this.ReaderGroupBox.Controls.Add(this.PowerComboBox);
            this.ReaderGroupBox.Controls.Add(this.PowerValueLabel);
            this.ReaderGroupBox.Controls.Add(this.ProtocolLabel);
            this.ReaderGroupBox.Controls.Add(this.ProtocolComboBox);
            this.ReaderGroupBox.Controls.Add(this.RegulationLabel);
            this.ReaderGroupBox.Controls.Add(this.RegulationComboBox);
            this.ReaderGroupBox.Controls.Add(this.ChannelLabel);
            this.ReaderGroupBox.Controls.Add(this.ChannelComboBox);
            this.ReaderGroupBox.Controls.Add(this.LinkProfileLabel);
            this.ReaderGroupBox.Controls.Add(this.LinkProfileComboBox);
            this.ReaderGroupBox.Controls.Add(this.RadiatedGroupBox);
            this.ReaderGroupBox.Controls.Add(this.ImpedanceGroupBox0);
            this.ReaderGroupBox.Controls.Add(this.ImpedanceGroupBox1);
            this.ReaderGroupBox.Controls.Add(this.ImpedanceGroupBox2);
            this.ReaderGroupBox.Controls.Add(this.ImpedanceGroupBox3);
            this.ReaderGroupBox.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ReaderGroupBox.Location = new System.Drawing.Point(0, 448);
            this.ReaderGroupBox.Name = "ReaderGroupBox";
            this.ReaderGroupBox.Size = new System.Drawing.Size(1100, 250);
            this.ReaderGroupBox.TabIndex = 3;
            this.ReaderGroupBox.TabStop = false;
            this.ReaderGroupBox.Text = "Reader settings";
            // 
            // PowerLabel
            // 
            this.PowerLabel.AutoSize = true;
            this.PowerLabel.Location = new System.Drawing.Point(10, 25);
            this.PowerLabel.Name = "PowerLabel";
            this.PowerLabel.Size = new System.Drawing.Size(60, 13);
            this.PowerLabel.TabIndex = 0;
            this.PowerLabel.Text = "Power (mW)";
            // 
            // PowerComboBox
            // 
            this.PowerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PowerComboBox.FormattingEnabled = true;
            this.PowerComboBox.Location = new System.Drawing.Point(85, 22);
            this.PowerComboBox.Name = "PowerComboBox";
            this.PowerComboBox.Size = new System.Drawing.Size(80, 21);
            this.PowerComboBox.TabIndex = 1;
            this.PowerComboBox.SelectedIndexChanged += new System.EventHandler(this.PowerComboBox_SelectedIndexChanged);
            // 
            // ProtocolLabel
            // 
            this.ProtocolLabel.AutoSize = true;
            this.ProtocolLabel.Location = new System.Drawing.Point(10, 55);
            this.ProtocolLabel.Name = "ProtocolLabel";
            this.ProtocolLabel.Size = new System.Drawing.Size(60, 13);
            this.ProtocolLabel.TabIndex = 2;
            this.ProtocolLabel.Text = "Protocol";
            // 
            // ProtocolComboBox
            // 
            this.ProtocolComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ProtocolComboBox.FormattingEnabled = true;
            this.ProtocolComboBox.Location = new System.Drawing.Point(85, 52);
            this.ProtocolComboBox.Name = "ProtocolComboBox";
            this.ProtocolComboBox.Size = new System.Drawing.Size(170, 21);
            this.ProtocolComboBox.TabIndex = 3;
            this.ProtocolComboBox.SelectedIndexChanged += new System.EventHandler(this.ProtocolComboBox_SelectedIndexChanged);
            // 
            // RegulationLabel
            // 
            this.RegulationLabel.AutoSize = true;
            this.RegulationLabel.Location = new System.Drawing.Point(10, 85);
            this.RegulationLabel.Name = "RegulationLabel";
            this.RegulationLabel.Size = new System.Drawing.Size(60, 13);
            this.RegulationLabel.TabIndex = 4;
            this.RegulationLabel.Text = "Regulation";
            // 
            // RegulationComboBox
            // 
            this.RegulationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.RegulationComboBox.FormattingEnabled = true;
            this.RegulationComboBox.Location = new System.Drawing.Point(85, 82);
            this.RegulationComboBox.Name = "RegulationComboBox";
            this.RegulationComboBox.Size = new System.Drawing.Size(170, 21);
            this.RegulationComboBox.TabIndex = 5;
            this.RegulationComboBox.SelectedIndexChanged += new System.EventHandler(this.RegulationComboBox_SelectedIndexChanged);
            // 
            // ChannelLabel
            // 
            this.ChannelLabel.AutoSize = true;
            this.ChannelLabel.Location = new System.Drawing.Point(10, 115);
            this.ChannelLabel.Name = "ChannelLabel";
            this.ChannelLabel.Size = new System.Drawing.Size(60, 13);
            this.ChannelLabel.TabIndex = 6;
            this.ChannelLabel.Text = "Channel";
            // 
            // ChannelComboBox
            // 
            this.ChannelComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ChannelComboBox.FormattingEnabled = true;
            this.ChannelComboBox.Location = new System.Drawing.Point(85, 112);
            this.ChannelComboBox.Name = "ChannelComboBox";
            this.ChannelComboBox.Size = new System.Drawing.Size(100, 21);
            this.ChannelComboBox.TabIndex = 7;
            this.ChannelComboBox.SelectedIndexChanged += new System.EventHandler(this.ChannelComboBox_SelectedIndexChanged);
            // 
            // LinkProfileLabel
            // 
            this.LinkProfileLabel.AutoSize = true;
            this.LinkProfileLabel.Location = new System.Drawing.Point(10, 145);
            this.LinkProfileLabel.Name = "LinkProfileLabel";
            this.LinkProfileLabel.Size = new System.Drawing.Size(60, 13);
            this.LinkProfileLabel.TabIndex = 8;
            this.LinkProfileLabel.Text = "Link profile";
            // 
            // LinkProfileComboBox
            // 
            this.LinkProfileComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.LinkProfileComboBox.FormattingEnabled = true;
            this.LinkProfileComboBox.Location = new System.Drawing.Point(85, 142);
            this.LinkProfileComboBox.Name = "LinkProfileComboBox";
            this.LinkProfileComboBox.Size = new System.Drawing.Size(170, 21);
            this.LinkProfileComboBox.TabIndex = 9;
            this.LinkProfileComboBox.SelectedIndexChanged += new System.EventHandler(this.LinkProfileComboBox_SelectedIndexChanged);
            // 
            // PowerValueLabel
            // 
            this.PowerValueLabel.AutoSize = true;
            this.PowerValueLabel.Location = new System.Drawing.Point(175, 25);
            this.PowerValueLabel.Name = "PowerValueLabel";
            this.PowerValueLabel.Size = new System.Drawing.Size(10, 13);
            this.PowerValueLabel.TabIndex = 10;
            this.PowerValueLabel.Text = "-";
            // 
            // RadiatedGroupBox
            // 
            this.RadiatedGroupBox.Controls.Add(this.CableLossHeaderLabel);
            this.RadiatedGroupBox.Controls.Add(this.GainHeaderLabel);
            this.RadiatedGroupBox.Controls.Add(this.GainUnitHeaderLabel);
            this.RadiatedGroupBox.Controls.Add(this.RadiatedKindPanel);
            this.RadiatedGroupBox.Controls.Add(this.RadiatedUnitPanel);
            this.RadiatedGroupBox.Controls.Add(this.AntennaLabel0);
            this.RadiatedGroupBox.Controls.Add(this.CableLossTextBox0);
            this.RadiatedGroupBox.Controls.Add(this.GainTextBox0);
            this.RadiatedGroupBox.Controls.Add(this.GainUnitsComboBox0);
            this.RadiatedGroupBox.Controls.Add(this.EvaluateButton0);
            this.RadiatedGroupBox.Controls.Add(this.RadiatedValueLabel0);
            this.RadiatedGroupBox.Controls.Add(this.AntennaLabel1);
            this.RadiatedGroupBox.Controls.Add(this.CableLossTextBox1);
            this.RadiatedGroupBox.Controls.Add(this.GainTextBox1);
            this.RadiatedGroupBox.Controls.Add(this.GainUnitsComboBox1);
            this.RadiatedGroupBox.Controls.Add(this.EvaluateButton1);
            this.RadiatedGroupBox.Controls.Add(this.RadiatedValueLabel1);
            this.RadiatedGroupBox.Controls.Add(this.AntennaLabel2);
            this.RadiatedGroupBox.Controls.Add(this.CableLossTextBox2);
            this.RadiatedGroupBox.Controls.Add(this.GainTextBox2);
            this.RadiatedGroupBox.Controls.Add(this.GainUnitsComboBox2);
            this.RadiatedGroupBox.Controls.Add(this.EvaluateButton2);
            this.RadiatedGroupBox.Controls.Add(this.RadiatedValueLabel2);
            this.RadiatedGroupBox.Controls.Add(this.AntennaLabel3);
            this.RadiatedGroupBox.Controls.Add(this.CableLossTextBox3);
            this.RadiatedGroupBox.Controls.Add(this.GainTextBox3);
            this.RadiatedGroupBox.Controls.Add(this.GainUnitsComboBox3);
            this.RadiatedGroupBox.Controls.Add(this.EvaluateButton3);
            this.RadiatedGroupBox.Controls.Add(this.RadiatedValueLabel3);
            this.RadiatedGroupBox.Location = new System.Drawing.Point(280, 15);
            this.RadiatedGroupBox.Name = "RadiatedGroupBox";
            this.RadiatedGroupBox.Size = new System.Drawing.Size(430, 225);
            this.RadiatedGroupBox.TabIndex = 11;
            this.RadiatedGroupBox.TabStop = false;
            this.RadiatedGroupBox.Text = "Radiated power";
            // 
            // CableLossHeaderLabel
            // 
            this.CableLossHeaderLabel.AutoSize = true;
            this.CableLossHeaderLabel.Location = new System.Drawing.Point(50, 18);
            this.CableLossHeaderLabel.Name = "CableLossHeaderLabel";
            this.CableLossHeaderLabel.Size = new System.Drawing.Size(40, 13);
            this.CableLossHeaderLabel.TabIndex = 0;
            this.CableLossHeaderLabel.Text = "Cable loss (dB)";
            // 
            // GainHeaderLabel
            // 
            this.GainHeaderLabel.AutoSize = true;
            this.GainHeaderLabel.Location = new System.Drawing.Point(135, 18);
            this.GainHeaderLabel.Name = "GainHeaderLabel";
            this.GainHeaderLabel.Size = new System.Drawing.Size(40, 13);
            this.GainHeaderLabel.TabIndex = 0;
            this.GainHeaderLabel.Text = "Gain";
            // 
            // GainUnitHeaderLabel
            // 
            this.GainUnitHeaderLabel.AutoSize = true;
            this.GainUnitHeaderLabel.Location = new System.Drawing.Point(200, 18);
            this.GainUnitHeaderLabel.Name = "GainUnitHeaderLabel";
            this.GainUnitHeaderLabel.Size = new System.Drawing.Size(40, 13);
            this.GainUnitHeaderLabel.TabIndex = 0;
            this.GainUnitHeaderLabel.Text = "Unit";
            // 
            // AntennaLabel0
            // 
            this.AntennaLabel0.AutoSize = true;
            this.AntennaLabel0.Location = new System.Drawing.Point(8, 39);
            this.AntennaLabel0.Name = "AntennaLabel0";
            this.AntennaLabel0.Size = new System.Drawing.Size(30, 13);
            this.AntennaLabel0.TabIndex = 1;
            this.AntennaLabel0.Text = "Ant0";
            // 
            // CableLossTextBox0
            // 
            this.CableLossTextBox0.Location = new System.Drawing.Point(50, 36);
            this.CableLossTextBox0.Name = "CableLossTextBox0";
            this.CableLossTextBox0.Size = new System.Drawing.Size(75, 20);
            this.CableLossTextBox0.TabIndex = 2;
            // 
            // GainTextBox0
            // 
            this.GainTextBox0.Location = new System.Drawing.Point(135, 36);
            this.GainTextBox0.Name = "GainTextBox0";
            this.GainTextBox0.Size = new System.Drawing.Size(55, 20);
            this.GainTextBox0.TabIndex = 3;
            // 
            // GainUnitsComboBox0
            // 
            this.GainUnitsComboBox0.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.GainUnitsComboBox0.FormattingEnabled = true;
            this.GainUnitsComboBox0.Items.AddRange(new object[] {
            "dBi",
            "dBic"});
            this.GainUnitsComboBox0.Location = new System.Drawing.Point(200, 36);
            this.GainUnitsComboBox0.Name = "GainUnitsComboBox0";
            this.GainUnitsComboBox0.Size = new System.Drawing.Size(60, 21);
            this.GainUnitsComboBox0.TabIndex = 4;
            // 
            // EvaluateButton0
            // 
            this.EvaluateButton0.Location = new System.Drawing.Point(270, 35);
            this.EvaluateButton0.Name = "EvaluateButton0";
            this.EvaluateButton0.Size = new System.Drawing.Size(60, 23);
            this.EvaluateButton0.TabIndex = 5;
            this.EvaluateButton0.Text = "Evaluate";
            this.EvaluateButton0.UseVisualStyleBackColor = true;
            this.EvaluateButton0.Click += new System.EventHandler(this.EvaluateButton_Click);
            // 
            // RadiatedValueLabel0
            // 
            this.RadiatedValueLabel0.AutoSize = true;
            this.RadiatedValueLabel0.Location = new System.Drawing.Point(338, 39);
            this.RadiatedValueLabel0.Name = "RadiatedValueLabel0";
            this.RadiatedValueLabel0.Size = new System.Drawing.Size(10, 13);
            this.RadiatedValueLabel0.TabIndex = 6;
            this.RadiatedValueLabel0.Text = "-";
            // 
            // AntennaLabel1
            // 
            this.AntennaLabel1.AutoSize = true;
            this.AntennaLabel1.Location = new System.Drawing.Point(8, 69);
            this.AntennaLabel1.Name = "AntennaLabel1";
            this.AntennaLabel1.Size = new System.Drawing.Size(30, 13);
            this.AntennaLabel1.TabIndex = 1;
            this.AntennaLabel1.Text = "Ant1";
            // 
            // CableLossTextBox1
            // 
            this.CableLossTextBox1.Location = new System.Drawing.Point(50, 66);
            this.CableLossTextBox1.Name = "CableLossTextBox1";
            this.CableLossTextBox1.Size = new System.Drawing.Size(75, 20);
            this.CableLossTextBox1.TabIndex = 2;
            // 
            // GainTextBox1
            // 
            this.GainTextBox1.Location = new System.Drawing.Point(135, 66);
            this.GainTextBox1.Name = "GainTextBox1";
            this.GainTextBox1.Size = new System.Drawing.Size(55, 20);
            this.GainTextBox1.TabIndex = 3;
            // 
            // GainUnitsComboBox1
            // 
            this.GainUnitsComboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.GainUnitsComboBox1.FormattingEnabled = true;
            this.GainUnitsComboBox1.Items.AddRange(new object[] {
            "dBi",
            "dBic"});
            this.GainUnitsComboBox1.Location = new System.Drawing.Point(200, 66);
            this.GainUnitsComboBox1.Name = "GainUnitsComboBox1";
            this.GainUnitsComboBox1.Size = new System.Drawing.Size(60, 21);
            this.GainUnitsComboBox1.TabIndex = 4;
            // 
            // EvaluateButton1
            // 
            this.EvaluateButton1.Location = new System.Drawing.Point(270, 65);
            this.EvaluateButton1.Name = "EvaluateButton1";
            this.EvaluateButton1.Size = new System.Drawing.Size(60, 23);
            this.EvaluateButton1.TabIndex = 5;
            this.EvaluateButton1.Text = "Evaluate";
            this.EvaluateButton1.UseVisualStyleBackColor = true;
            this.EvaluateButton1.Click += new System.EventHandler(this.EvaluateButton_Click);
            // 
            // RadiatedValueLabel1
            // 
            this.RadiatedValueLabel1.AutoSize = true;
            this.RadiatedValueLabel1.Location = new System.Drawing.Point(338, 69);
            this.RadiatedValueLabel1.Name = "RadiatedValueLabel1";
            this.RadiatedValueLabel1.Size = new System.Drawing.Size(10, 13);
            this.RadiatedValueLabel1.TabIndex = 6;
            this.RadiatedValueLabel1.Text = "-";
            // 
            // AntennaLabel2
            // 
            this.AntennaLabel2.AutoSize = true;
            this.AntennaLabel2.Location = new System.Drawing.Point(8, 99);
            this.AntennaLabel2.Name = "AntennaLabel2";
            this.AntennaLabel2.Size = new System.Drawing.Size(30, 13);
            this.AntennaLabel2.TabIndex = 1;
            this.AntennaLabel2.Text = "Ant2";
            // 
            // CableLossTextBox2
            // 
            this.CableLossTextBox2.Location = new System.Drawing.Point(50, 96);
            this.CableLossTextBox2.Name = "CableLossTextBox2";
            this.CableLossTextBox2.Size = new System.Drawing.Size(75, 20);
            this.CableLossTextBox2.TabIndex = 2;
            // 
            // GainTextBox2
            // 
            this.GainTextBox2.Location = new System.Drawing.Point(135, 96);
            this.GainTextBox2.Name = "GainTextBox2";
            this.GainTextBox2.Size = new System.Drawing.Size(55, 20);
            this.GainTextBox2.TabIndex = 3;
            // 
            // GainUnitsComboBox2
            // 
            this.GainUnitsComboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.GainUnitsComboBox2.FormattingEnabled = true;
            this.GainUnitsComboBox2.Items.AddRange(new object[] {
            "dBi",
            "dBic"});
            this.GainUnitsComboBox2.Location = new System.Drawing.Point(200, 96);
            this.GainUnitsComboBox2.Name = "GainUnitsComboBox2";
            this.GainUnitsComboBox2.Size = new System.Drawing.Size(60, 21);
            this.GainUnitsComboBox2.TabIndex = 4;
            // 
            // EvaluateButton2
            // 
            this.EvaluateButton2.Location = new System.Drawing.Point(270, 95);
            this.EvaluateButton2.Name = "EvaluateButton2";
            this.EvaluateButton2.Size = new System.Drawing.Size(60, 23);
            this.EvaluateButton2.TabIndex = 5;
            this.EvaluateButton2.Text = "Evaluate";
            this.EvaluateButton2.UseVisualStyleBackColor = true;
            this.EvaluateButton2.Click += new System.EventHandler(this.EvaluateButton_Click);
            // 
            // RadiatedValueLabel2
            // 
            this.RadiatedValueLabel2.AutoSize = true;
            this.RadiatedValueLabel2.Location = new System.Drawing.Point(338, 99);
            this.RadiatedValueLabel2.Name = "RadiatedValueLabel2";
            this.RadiatedValueLabel2.Size = new System.Drawing.Size(10, 13);
            this.RadiatedValueLabel2.TabIndex = 6;
            this.RadiatedValueLabel2.Text = "-";
            // 
            // AntennaLabel3
            // 
            this.AntennaLabel3.AutoSize = true;
            this.AntennaLabel3.Location = new System.Drawing.Point(8, 129);
            this.AntennaLabel3.Name = "AntennaLabel3";
            this.AntennaLabel3.Size = new System.Drawing.Size(30, 13);
            this.AntennaLabel3.TabIndex = 1;
            this.AntennaLabel3.Text = "Ant3";
            // 
            // CableLossTextBox3
            // 
            this.CableLossTextBox3.Location = new System.Drawing.Point(50, 126);
            this.CableLossTextBox3.Name = "CableLossTextBox3";
            this.CableLossTextBox3.Size = new System.Drawing.Size(75, 20);
            this.CableLossTextBox3.TabIndex = 2;
            // 
            // GainTextBox3
            // 
            this.GainTextBox3.Location = new System.Drawing.Point(135, 126);
            this.GainTextBox3.Name = "GainTextBox3";
            this.GainTextBox3.Size = new System.Drawing.Size(55, 20);
            this.GainTextBox3.TabIndex = 3;
            // 
            // GainUnitsComboBox3
            // 
            this.GainUnitsComboBox3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.GainUnitsComboBox3.FormattingEnabled = true;
            this.GainUnitsComboBox3.Items.AddRange(new object[] {
            "dBi",
            "dBic"});
            this.GainUnitsComboBox3.Location = new System.Drawing.Point(200, 126);
            this.GainUnitsComboBox3.Name = "GainUnitsComboBox3";
            this.GainUnitsComboBox3.Size = new System.Drawing.Size(60, 21);
            this.GainUnitsComboBox3.TabIndex = 4;
            // 
            // EvaluateButton3
            // 
            this.EvaluateButton3.Location = new System.Drawing.Point(270, 125);
            this.EvaluateButton3.Name = "EvaluateButton3";
            this.EvaluateButton3.Size = new System.Drawing.Size(60, 23);
            this.EvaluateButton3.TabIndex = 5;
            this.EvaluateButton3.Text = "Evaluate";
            this.EvaluateButton3.UseVisualStyleBackColor = true;
            this.EvaluateButton3.Click += new System.EventHandler(this.EvaluateButton_Click);
            // 
            // RadiatedValueLabel3
            // 
            this.RadiatedValueLabel3.AutoSize = true;
            this.RadiatedValueLabel3.Location = new System.Drawing.Point(338, 129);
            this.RadiatedValueLabel3.Name = "RadiatedValueLabel3";
            this.RadiatedValueLabel3.Size = new System.Drawing.Size(10, 13);
            this.RadiatedValueLabel3.TabIndex = 6;
            this.RadiatedValueLabel3.Text = "-";
            // 
            // RadiatedKindPanel
            // 
            this.RadiatedKindPanel.Controls.Add(this.ErpRadioButton);
            this.RadiatedKindPanel.Controls.Add(this.EirpRadioButton);
            this.RadiatedKindPanel.Location = new System.Drawing.Point(8, 160);
            this.RadiatedKindPanel.Name = "RadiatedKindPanel";
            this.RadiatedKindPanel.Size = new System.Drawing.Size(150, 25);
            this.RadiatedKindPanel.TabIndex = 7;
            // 
            // RadiatedUnitPanel
            // 
            this.RadiatedUnitPanel.Controls.Add(this.MwRadioButton);
            this.RadiatedUnitPanel.Controls.Add(this.DbmRadioButton);
            this.RadiatedUnitPanel.Location = new System.Drawing.Point(170, 160);
            this.RadiatedUnitPanel.Name = "RadiatedUnitPanel";
            this.RadiatedUnitPanel.Size = new System.Drawing.Size(150, 25);
            this.RadiatedUnitPanel.TabIndex = 8;
            // 
            // ErpRadioButton
            // 
            this.ErpRadioButton.AutoSize = true;
            this.ErpRadioButton.Checked = true;
            this.ErpRadioButton.Location = new System.Drawing.Point(0, 3);
            this.ErpRadioButton.Name = "ErpRadioButton";
            this.ErpRadioButton.Size = new System.Drawing.Size(50, 17);
            this.ErpRadioButton.TabIndex = 0;
            this.ErpRadioButton.TabStop = true;
            this.ErpRadioButton.Text = "ERP";
            this.ErpRadioButton.UseVisualStyleBackColor = true;
            // 
            // EirpRadioButton
            // 
            this.EirpRadioButton.AutoSize = true;
            this.EirpRadioButton.Location = new System.Drawing.Point(60, 3);
            this.EirpRadioButton.Name = "EirpRadioButton";
            this.EirpRadioButton.Size = new System.Drawing.Size(50, 17);
            this.EirpRadioButton.TabIndex = 0;
            this.EirpRadioButton.Text = "EIRP";
            this.EirpRadioButton.UseVisualStyleBackColor = true;
            // 
            // MwRadioButton
            // 
            this.MwRadioButton.AutoSize = true;
            this.MwRadioButton.Checked = true;
            this.MwRadioButton.Location = new System.Drawing.Point(0, 3);
            this.MwRadioButton.Name = "MwRadioButton";
            this.MwRadioButton.Size = new System.Drawing.Size(50, 17);
            this.MwRadioButton.TabIndex = 0;
            this.MwRadioButton.TabStop = true;
            this.MwRadioButton.Text = "mW";
            this.MwRadioButton.UseVisualStyleBackColor = true;
            // 
            // DbmRadioButton
            // 
            this.DbmRadioButton.AutoSize = true;
            this.DbmRadioButton.Location = new System.Drawing.Point(60, 3);
            this.DbmRadioButton.Name = "DbmRadioButton";
            this.DbmRadioButton.Size = new System.Drawing.Size(50, 17);
            this.DbmRadioButton.TabIndex = 0;
            this.DbmRadioButton.Text = "dBm";
            this.DbmRadioButton.UseVisualStyleBackColor = true;
            // 
            // ImpedanceGroupBox0
            // 
            this.ImpedanceGroupBox0.Controls.Add(this.MatchButton0);
            this.ImpedanceGroupBox0.Controls.Add(this.ImpedanceValueLabel0);
            this.ImpedanceGroupBox0.Location = new System.Drawing.Point(720, 15);
            this.ImpedanceGroupBox0.Name = "ImpedanceGroupBox0";
            this.ImpedanceGroupBox0.Size = new System.Drawing.Size(170, 52);
            this.ImpedanceGroupBox0.TabIndex = 12;
            this.ImpedanceGroupBox0.TabStop = false;
            this.ImpedanceGroupBox0.Text = "Ant0 impedance (VSWR)";
            // 
            // MatchButton0
            // 
            this.MatchButton0.Location = new System.Drawing.Point(8, 20);
            this.MatchButton0.Name = "MatchButton0";
            this.MatchButton0.Size = new System.Drawing.Size(60, 23);
            this.MatchButton0.TabIndex = 0;
            this.MatchButton0.Text = "Match";
            this.MatchButton0.UseVisualStyleBackColor = true;
            this.MatchButton0.Click += new System.EventHandler(this.MatchButton_Click);
            // 
            // ImpedanceValueLabel0
            // 
            this.ImpedanceValueLabel0.AutoSize = true;
            this.ImpedanceValueLabel0.Location = new System.Drawing.Point(80, 25);
            this.ImpedanceValueLabel0.Name = "ImpedanceValueLabel0";
            this.ImpedanceValueLabel0.Size = new System.Drawing.Size(10, 13);
            this.ImpedanceValueLabel0.TabIndex = 1;
            this.ImpedanceValueLabel0.Text = "-";
            // 
            // ImpedanceGroupBox1
            // 
            this.ImpedanceGroupBox1.Controls.Add(this.MatchButton1);
            this.ImpedanceGroupBox1.Controls.Add(this.ImpedanceValueLabel1);
            this.ImpedanceGroupBox1.Location = new System.Drawing.Point(720, 72);
            this.ImpedanceGroupBox1.Name = "ImpedanceGroupBox1";
            this.ImpedanceGroupBox1.Size = new System.Drawing.Size(170, 52);
            this.ImpedanceGroupBox1.TabIndex = 13;
            this.ImpedanceGroupBox1.TabStop = false;
            this.ImpedanceGroupBox1.Text = "Ant1 impedance (VSWR)";
            // 
            // MatchButton1
            // 
            this.MatchButton1.Location = new System.Drawing.Point(8, 20);
            this.MatchButton1.Name = "MatchButton1";
            this.MatchButton1.Size = new System.Drawing.Size(60, 23);
            this.MatchButton1.TabIndex = 0;
            this.MatchButton1.Text = "Match";
            this.MatchButton1.UseVisualStyleBackColor = true;
            this.MatchButton1.Click += new System.EventHandler(this.MatchButton_Click);
            // 
            // ImpedanceValueLabel1
            // 
            this.ImpedanceValueLabel1.AutoSize = true;
            this.ImpedanceValueLabel1.Location = new System.Drawing.Point(80, 25);
            this.ImpedanceValueLabel1.Name = "ImpedanceValueLabel1";
            this.ImpedanceValueLabel1.Size = new System.Drawing.Size(10, 13);
            this.ImpedanceValueLabel1.TabIndex = 1;
            this.ImpedanceValueLabel1.Text = "-";
            // 
            // ImpedanceGroupBox2
            // 
            this.ImpedanceGroupBox2.Controls.Add(this.MatchButton2);
            this.ImpedanceGroupBox2.Controls.Add(this.ImpedanceValueLabel2);
            this.ImpedanceGroupBox2.Location = new System.Drawing.Point(720, 129);
            this.ImpedanceGroupBox2.Name = "ImpedanceGroupBox2";
            this.ImpedanceGroupBox2.Size = new System.Drawing.Size(170, 52);
            this.ImpedanceGroupBox2.TabIndex = 14;
            this.ImpedanceGroupBox2.TabStop = false;
            this.ImpedanceGroupBox2.Text = "Ant2 impedance (VSWR)";
            // 
            // MatchButton2
            // 
            this.MatchButton2.Location = new System.Drawing.Point(8, 20);
            this.MatchButton2.Name = "MatchButton2";
            this.MatchButton2.Size = new System.Drawing.Size(60, 23);
            this.MatchButton2.TabIndex = 0;
            this.MatchButton2.Text = "Match";
            this.MatchButton2.UseVisualStyleBackColor = true;
            this.MatchButton2.Click += new System.EventHandler(this.MatchButton_Click);
            // 
            // ImpedanceValueLabel2
            // 
            this.ImpedanceValueLabel2.AutoSize = true;
            this.ImpedanceValueLabel2.Location = new System.Drawing.Point(80, 25);
            this.ImpedanceValueLabel2.Name = "ImpedanceValueLabel2";
            this.ImpedanceValueLabel2.Size = new System.Drawing.Size(10, 13);
            this.ImpedanceValueLabel2.TabIndex = 1;
            this.ImpedanceValueLabel2.Text = "-";
            // 
            // ImpedanceGroupBox3
            // 
            this.ImpedanceGroupBox3.Controls.Add(this.MatchButton3);
            this.ImpedanceGroupBox3.Controls.Add(this.ImpedanceValueLabel3);
            this.ImpedanceGroupBox3.Location = new System.Drawing.Point(720, 186);
            this.ImpedanceGroupBox3.Name = "ImpedanceGroupBox3";
            this.ImpedanceGroupBox3.Size = new System.Drawing.Size(170, 52);
            this.ImpedanceGroupBox3.TabIndex = 15;
            this.ImpedanceGroupBox3.TabStop = false;
            this.ImpedanceGroupBox3.Text = "Ant3 impedance (VSWR)";
            // 
            // MatchButton3
            // 
            this.MatchButton3.Location = new System.Drawing.Point(8, 20);
            this.MatchButton3.Name = "MatchButton3";
            this.MatchButton3.Size = new System.Drawing.Size(60, 23);
            this.MatchButton3.TabIndex = 0;
            this.MatchButton3.Text = "Match";
            this.MatchButton3.UseVisualStyleBackColor = true;
            this.MatchButton3.Click += new System.EventHandler(this.MatchButton_Click);
            // 
            // ImpedanceValueLabel3
            // 
            this.ImpedanceValueLabel3.AutoSize = true;
            this.ImpedanceValueLabel3.Location = new System.Drawing.Point(80, 25);
            this.ImpedanceValueLabel3.Name = "ImpedanceValueLabel3";
            this.ImpedanceValueLabel3.Size = new System.Drawing.Size(10, 13);
            this.ImpedanceValueLabel3.TabIndex = 1;
            this.ImpedanceValueLabel3.Text = "-";
            // 
            // ContinuousTimer
            // 
            this.ContinuousTimer.Interval = 200;
            this.ContinuousTimer.Tick += new System.EventHandler(this.ContinuousTimer_Tick);
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1100, 720);
            this.Controls.Add(this.TagListView);
            this.Controls.Add(this.LeftPanel);
            this.Controls.Add(this.ReaderGroupBox);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Main";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "EasyController";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Main_FormClosing);
            this.ImpedanceGroupBox3.ResumeLayout(false);
            this.ImpedanceGroupBox3.PerformLayout();
            this.ImpedanceGroupBox2.ResumeLayout(false);
            this.ImpedanceGroupBox2.PerformLayout();
            this.ImpedanceGroupBox1.ResumeLayout(false);
            this.ImpedanceGroupBox1.PerformLayout();
            this.ImpedanceGroupBox0.ResumeLayout(false);
            this.ImpedanceGroupBox0.PerformLayout();
            this.RadiatedUnitPanel.ResumeLayout(false);
            this.RadiatedUnitPanel.PerformLayout();
            this.RadiatedKindPanel.ResumeLayout(false);
            this.RadiatedKindPanel.PerformLayout();
            this.RadiatedGroupBox.ResumeLayout(false);
            this.RadiatedGroupBox.PerformLayout();
            this.ReaderGroupBox.ResumeLayout(false);
            this.ReaderGroupBox.PerformLayout();
            this.StatsTable.ResumeLayout(false);
            this.StatsTable.PerformLayout();
            this.StatsGroupBox.ResumeLayout(false);
            this.SourcesGroupBox.ResumeLayout(false);
            this.ReaderInfoGroupBox.ResumeLayout(false);
            this.ReaderInfoGroupBox.PerformLayout();
            this.LeftPanel.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem ConnectionMenu;
        private System.Windows.Forms.ToolStripMenuItem ConnectMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DisconnectMenuItem;
        private System.Windows.Forms.ToolStripMenuItem InventoryMenu;
        private System.Windows.Forms.ToolStripMenuItem InventoryMenuItem;
        private System.Windows.Forms.ToolStripMenuItem StartContinuousMenuItem;
        private System.Windows.Forms.ToolStripMenuItem StopContinuousMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ContinuousOptionsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ColumnsMenu;
        private System.Windows.Forms.ToolStripMenuItem EpcColumnMenuItem;
        private System.Windows.Forms.ToolStripMenuItem SourceColumnMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ReadPointColumnMenuItem;
        private System.Windows.Forms.ToolStripMenuItem TidColumnMenuItem;
        private System.Windows.Forms.ToolStripMenuItem RssiColumnMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CountColumnMenuItem;
        private System.Windows.Forms.ToolStripMenuItem LastSeenColumnMenuItem;
        private System.Windows.Forms.ToolStripMenuItem PcColumnMenuItem;
        private System.Windows.Forms.ToolStripMenuItem FilteringMenuItem;
        private System.Windows.Forms.ToolStripMenuItem TagMenu;
        private System.Windows.Forms.ToolStripMenuItem ProgramIDMenuItem;
        private System.Windows.Forms.ToolStripSeparator TagMenuSeparator;
        private System.Windows.Forms.ToolStripMenuItem LockMenuItem;
        private System.Windows.Forms.ToolStripMenuItem KillMenuItem;
        private System.Windows.Forms.ToolStripMenuItem OptionsMenu;
        private System.Windows.Forms.ToolStripMenuItem EpcAsciiMenuItem;
        private System.Windows.Forms.ToolStripMenuItem MuxAttachedMenuItem;
        private System.Windows.Forms.ToolStripMenuItem MuxOptionsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem GPIOMenuItem;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel StatusLabel;
        private EasyControllerWin.ListViewNF TagListView;
        private System.Windows.Forms.ColumnHeader EpcColumn;
        private System.Windows.Forms.ColumnHeader SourceColumn;
        private System.Windows.Forms.ColumnHeader ReadPointColumn;
        private System.Windows.Forms.ColumnHeader TidColumn;
        private System.Windows.Forms.ColumnHeader RssiColumn;
        private System.Windows.Forms.ColumnHeader CountColumn;
        private System.Windows.Forms.ColumnHeader LastSeenColumn;
        private System.Windows.Forms.ColumnHeader PcColumn;
        private System.Windows.Forms.Panel LeftPanel;
        private System.Windows.Forms.GroupBox ReaderInfoGroupBox;
        private System.Windows.Forms.Label ModelLabel;
        private System.Windows.Forms.Label SerialLabel;
        private System.Windows.Forms.Label FirmwareLabel;
        private System.Windows.Forms.GroupBox SourcesGroupBox;
        private EasyControllerWin.MyTree SourcesTree;
        private System.Windows.Forms.GroupBox StatsGroupBox;
        private System.Windows.Forms.TableLayoutPanel StatsTable;
        private System.Windows.Forms.Label StatsHeader0Label;
        private System.Windows.Forms.Label StatsHeader1Label;
        private System.Windows.Forms.Label StatsHeader2Label;
        private System.Windows.Forms.Label StatsHeader3Label;
        private System.Windows.Forms.Label StatsSource0Label;
        private System.Windows.Forms.Label S0res_AcqSecLabel;
        private System.Windows.Forms.Label S0res_TagSecLabel;
        private System.Windows.Forms.Label S0res_TotTagsLabel;
        private System.Windows.Forms.Label S0res_EffLabel;
        private System.Windows.Forms.Label StatsSource1Label;
        private System.Windows.Forms.Label S1res_AcqSecLabel;
        private System.Windows.Forms.Label S1res_TagSecLabel;
        private System.Windows.Forms.Label S1res_TotTagsLabel;
        private System.Windows.Forms.Label S1res_EffLabel;
        private System.Windows.Forms.Label StatsSource2Label;
        private System.Windows.Forms.Label S2res_AcqSecLabel;
        private System.Windows.Forms.Label S2res_TagSecLabel;
        private System.Windows.Forms.Label S2res_TotTagsLabel;
        private System.Windows.Forms.Label S2res_EffLabel;
        private System.Windows.Forms.Label StatsSource3Label;
        private System.Windows.Forms.Label S3res_AcqSecLabel;
        private System.Windows.Forms.Label S3res_TagSecLabel;
        private System.Windows.Forms.Label S3res_TotTagsLabel;
        private System.Windows.Forms.Label S3res_EffLabel;
        private System.Windows.Forms.GroupBox ReaderGroupBox;
        private System.Windows.Forms.Label PowerLabel;
        private System.Windows.Forms.ComboBox PowerComboBox;
        private System.Windows.Forms.Label ProtocolLabel;
        private System.Windows.Forms.ComboBox ProtocolComboBox;
        private System.Windows.Forms.Label RegulationLabel;
        private System.Windows.Forms.ComboBox RegulationComboBox;
        private System.Windows.Forms.Label ChannelLabel;
        private System.Windows.Forms.ComboBox ChannelComboBox;
        private System.Windows.Forms.Label LinkProfileLabel;
        private System.Windows.Forms.ComboBox LinkProfileComboBox;
        private System.Windows.Forms.Label PowerValueLabel;
        private System.Windows.Forms.GroupBox RadiatedGroupBox;
        private System.Windows.Forms.Label CableLossHeaderLabel;
        private System.Windows.Forms.Label GainHeaderLabel;
        private System.Windows.Forms.Label GainUnitHeaderLabel;
        private System.Windows.Forms.Label AntennaLabel0;
        private System.Windows.Forms.TextBox CableLossTextBox0;
        private System.Windows.Forms.TextBox GainTextBox0;
        private System.Windows.Forms.ComboBox GainUnitsComboBox0;
        private System.Windows.Forms.Button EvaluateButton0;
        private System.Windows.Forms.Label RadiatedValueLabel0;
        private System.Windows.Forms.Label AntennaLabel1;
        private System.Windows.Forms.TextBox CableLossTextBox1;
        private System.Windows.Forms.TextBox GainTextBox1;
        private System.Windows.Forms.ComboBox GainUnitsComboBox1;
        private System.Windows.Forms.Button EvaluateButton1;
        private System.Windows.Forms.Label RadiatedValueLabel1;
        private System.Windows.Forms.Label AntennaLabel2;
        private System.Windows.Forms.TextBox CableLossTextBox2;
        private System.Windows.Forms.TextBox GainTextBox2;
        private System.Windows.Forms.ComboBox GainUnitsComboBox2;
        private System.Windows.Forms.Button EvaluateButton2;
        private System.Windows.Forms.Label RadiatedValueLabel2;
        private System.Windows.Forms.Label AntennaLabel3;
        private System.Windows.Forms.TextBox CableLossTextBox3;
        private System.Windows.Forms.TextBox GainTextBox3;
        private System.Windows.Forms.ComboBox GainUnitsComboBox3;
        private System.Windows.Forms.Button EvaluateButton3;
        private System.Windows.Forms.Label RadiatedValueLabel3;
        private System.Windows.Forms.Panel RadiatedKindPanel;
        private System.Windows.Forms.Panel RadiatedUnitPanel;
        private System.Windows.Forms.RadioButton ErpRadioButton;
        private System.Windows.Forms.RadioButton EirpRadioButton;
        private System.Windows.Forms.RadioButton MwRadioButton;
        private System.Windows.Forms.RadioButton DbmRadioButton;
        private System.Windows.Forms.GroupBox ImpedanceGroupBox0;
        private System.Windows.Forms.Button MatchButton0;
        private System.Windows.Forms.Label ImpedanceValueLabel0;
        private System.Windows.Forms.GroupBox ImpedanceGroupBox1;
        private System.Windows.Forms.Button MatchButton1;
        private System.Windows.Forms.Label ImpedanceValueLabel1;
        private System.Windows.Forms.GroupBox ImpedanceGroupBox2;
        private System.Windows.Forms.Button MatchButton2;
        private System.Windows.Forms.Label ImpedanceValueLabel2;
        private System.Windows.Forms.GroupBox ImpedanceGroupBox3;
        private System.Windows.Forms.Button MatchButton3;
        private System.Windows.Forms.Label ImpedanceValueLabel3;
        private System.Windows.Forms.Timer ContinuousTimer;
    }
}
