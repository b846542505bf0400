/*
 * Main window of an RFID reader controller. It takes the connected reader from GData and parses
 * that model's preferences. From them it builds the sources tree and the reader panel. It runs
 * inventories and lists the tags they find, and it sends the user's setting changes back to the
 * reader. Three flags steer it: _connected and _running decide which menus and panels are enabled
 * through SetLook, and _filling stops change handlers from writing back while controls are being
 * filled. Continuous inventory takes one of two paths: a timer repeats InventoryRound, or the
 * reader runs in event mode and raises events whose tag notifications are added to the list on the
 * window's thread.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using com.renvolor.RFIDLibrary;
using BaseUtils;

namespace EasyControllerWin
{
    /// <summary>
    /// The main window: connection, tag list, sources and statistics, tag operations and the reader
    /// panel. Every dialog is opened from here with Owner = this and calls back into it.
    /// </summary>
    public partial class Main : Form
    {
        /// <summary>
        /// When false, Keep passes every tag; when true, tags are passed through FilterList, unless
        /// that list is null.
        /// </summary>
        public bool FilteringON;
        public Filter[] FilterList;
        /// <summary>
        /// Read by InventoryRound per read point and RFOut (slot a * 4 + k) and by MuxSelectorValue
        /// for the GPIO line of each selector bit.
        /// </summary>
        public MuxSettings MuxCurrentSettings = new MuxSettings();

        /// <summary>
        /// These two flags alone decide the enabled state of menus and the reader panel in SetLook
        /// and OperationDisabling.
        /// </summary>
        private bool _connected;
        private bool _running;
        // Set while the window fills its controls from the reader, so their change handlers do not
        // send the same values back.
        private bool _filling;
        /// <summary>
        /// Holds which sources and read points are enabled. It is rebuilt on connect and reset to
        /// zero sources on disconnect, so InventoryRound then loops over nothing.
        /// </summary>
        private SourceAntennaMap _map;
        /// <summary>
        /// One entry per source, indexed by source number. It stays empty until connected and is
        /// cleared when continuous inventory starts.
        /// </summary>
        private SourceStat[] _stats = new SourceStat[0];
        private ItemComparer _sorter = new ItemComparer(0);
        private RadiatedPowerParams _radiated = new RadiatedPowerParams();
        private ImpedanceMatchingParams _impedance = new ImpedanceMatchingParams();
        /// <summary>
        /// Widths saved when a column is hidden, indexed by column. The eight slots match the eight
        /// cells AddRow builds.
        /// </summary>
        private int[] _columnWidths = new int[8];
        /// <summary>
        /// Runs parallel to ChannelComboBox items and holds the number sent to the reader, which is
        /// the channel index or the channel itself, not the shown text.
        /// </summary>
        private List<short> _channelValues = new List<short>();
        /// <summary>
        /// Set only while an event-mode continuous inventory runs. StopContinuous uses it to decide
        /// whether an abort and an event unsubscribe are needed.
        /// </summary>
        private string _rcmSource;
        /// <summary>
        /// These four arrays are indexed by antenna 0 to 3, so the shared click handlers find their
        /// antenna with Array.IndexOf on the sender.
        /// </summary>
        private Button[] EvaluateButtons;
        private Label[] RadiatedValueLabels;
        private GroupBox[] ImpedanceGroupBoxes;
        private Button[] ImpedanceMatchButtons;

        public Main()
        {
            InitializeComponent();
            EvaluateButtons = new Button[] { EvaluateButton0, EvaluateButton1, EvaluateButton2, EvaluateButton3 };
            RadiatedValueLabels = new Label[] { RadiatedValueLabel0, RadiatedValueLabel1, RadiatedValueLabel2, RadiatedValueLabel3 };
            ImpedanceGroupBoxes = new GroupBox[] { ImpedanceGroupBox0, ImpedanceGroupBox1, ImpedanceGroupBox2, ImpedanceGroupBox3 };
            ImpedanceMatchButtons = new Button[] { MatchButton0, MatchButton1, MatchButton2, MatchButton3 };
            // Registers each antenna's cable loss, gain and gain unit controls under its index,
            // for the radiated power evaluation.
            _radiated.addAntennaParams(0, CableLossTextBox0, GainTextBox0, GainUnitsComboBox0);
            _radiated.addAntennaParams(1, CableLossTextBox1, GainTextBox1, GainUnitsComboBox1);
            _radiated.addAntennaParams(2, CableLossTextBox2, GainTextBox2, GainUnitsComboBox2);
            _radiated.addAntennaParams(3, CableLossTextBox3, GainTextBox3, GainUnitsComboBox3);
            // Registers each antenna's impedance box, match button and value label under its
            // index, so they can be shown, hidden or filled by antenna number.
            _impedance.addAntennaParams(0, ImpedanceGroupBox0, MatchButton0, ImpedanceValueLabel0);
            _impedance.addAntennaParams(1, ImpedanceGroupBox1, MatchButton1, ImpedanceValueLabel1);
            _impedance.addAntennaParams(2, ImpedanceGroupBox2, MatchButton2, ImpedanceValueLabel2);
            _impedance.addAntennaParams(3, ImpedanceGroupBox3, MatchButton3, ImpedanceValueLabel3);
            // Starts from the saved setting; the CheckedChanged handler writes any change back to
            // the config.
            EpcAsciiMenuItem.Checked = GConfig.instance().App.Epc2ASCII;
            // The window opens in the disconnected state, with reader controls off.
            UnconnectedLook();
        }

        #region Members the dialogs call

        /// <summary>
        /// With enable false the menus that start reader work are disabled while a dialog is open;
        /// with enable true they come back, the reader ones only when connected.
        /// </summary>
        public void OperationDisabling(bool enable, bool connected)
        {
            // Reader menus need three things: the caller's enable, the caller's connected flag and
            // this window's own _connected.
            bool online = enable && connected && _connected;
            // The connection menu follows enable alone, whether or not a reader is connected.
            ConnectionMenu.Enabled = enable;
            InventoryMenu.Enabled = online;
            // Tag operations, GPIO and the reader panel also stay off while continuous inventory
            // runs.
            TagMenu.Enabled = online && !_running;
            GPIOMenuItem.Enabled = online && !_running;
            ReaderGroupBox.Enabled = online && !_running;
        }

        public void TagOperationDisabling(bool enable)
        {
            // Tag operations come back only when connected and no continuous inventory is running.
            TagMenu.Enabled = enable && _connected && !_running;
        }

        public void EnableColumnsItem(int index)
        {
            // Re-enables one item by its position in the dropdown; an index out of range throws.
            ColumnsMenu.DropDownItems[index].Enabled = true;
        }

        public void EnableTagMenuItem(int index)
        {
            TagMenu.DropDownItems[index].Enabled = true;
        }

        public void EnableMuxMenu()
        {
            MuxOptionsMenuItem.Enabled = true;
        }

        /// <summary>
        /// Called once connected: loads the reader's capability file and shows the reader, its
        /// sources and read points, and its settings.
        /// </summary>
        public void ConnectedLook()
        {
            // Requires GData to already hold an open reader, since info and firmware are read from
            // it at once.
            CAENRFIDReader reader = GData.instance().reader;
            CAENRFIDReaderInfo info = reader.GetReaderInfo();
            // Replaces the app-wide reader preferences with those of this model. Source count,
            // antennas, powers, regulations and matching support below all come from them.
            GConfig.instance().Reader = ReaderPreferences.Parse(info.GetModel());
            ReaderPreferences prefs = GConfig.instance().Reader;
            _connected = true;
            ModelLabel.Text = "Model: " + info.GetModel();
            SerialLabel.Text = "Serial: " + info.GetSerialNumber();
            FirmwareLabel.Text = "Firmware: " + reader.GetFirmwareRelease();

            // For example, 2 sources and 4 antennas give a tree of Source_0 and Source_1, each
            // with read points Ant0 to Ant3.
            int sources = (int)prefs.NumOfSources, antennas = (int)prefs.reader_antennas.NumOfAntennas;
            _map = new SourceAntennaMap(sources, antennas);
            _stats = new SourceStat[sources];
            // While the tree and combo boxes are filled, their change handlers return at once. The
            // finally block clears the flag even if a reader call throws midway.
            _filling = true;
            try
            {
                FillSources(reader, sources, antennas);
                ReaderPanelLook(reader, prefs);
            }
            finally
            {
                _filling = false;
            }
            // Runs after _connected is set, so the connection-dependent menus turn on.
            SetLook();
            StatusLabel.Text = "Connected to " + info.GetModel() + " " + info.GetSerialNumber();
        }

        private void FillSources(CAENRFIDReader reader, int sources, int antennas)
        {
            // Each source node's text is the reader source name and each child's text the read
            // point name, which SourcesTree_AfterCheck later passes back to the reader.
            SourcesTree.Nodes.Clear();
            for (int s = 0; s < sources; s++)
            {
                TreeNode sourceNode = SourcesTree.Nodes.Add("Source_" + s);
                CAENRFIDLogicalSource source = reader.GetSource("Source_" + s);
                for (int a = 0; a < antennas; a++)
                {
                    TreeNode readPoint = sourceNode.Nodes.Add("Ant" + a);
                    // A read point is checked when the reader reports it as part of that logical
                    // source.
                    readPoint.Checked = source.isReadPointPresent("Ant" + a);
                    _map.updateAntennaSourceStatus(s, a, readPoint.Checked);
                }
                // A source with no read points stays unchecked and disabled in _map, so
                // InventoryRound skips it.
                sourceNode.Checked = _map.getAntennaIdListForSource(s).Length > 0;
                _map.enableSource(s, sourceNode.Checked);
                _stats[s] = new SourceStat();
                // Binds this source's counters to its statistics labels on this window.
                _stats[s].bindLabels(s, this);
            }
            SourcesTree.ExpandAll();
            // With zero sources there is no first node to scroll to.
            if (sources > 0)
                SourcesTree.Nodes[0].EnsureVisible();
        }

        #endregion

        #region Look

        private void SetLook()
        {
            // Worked case: connected and running leaves Stop enabled and turns off Disconnect,
            // Inventory, Start, continuous options, tag, GPIO and reader panel. When not
            // connected, the whole Inventory menu is off whatever its items say.
            ConnectMenuItem.Enabled = !_connected;
            DisconnectMenuItem.Enabled = _connected && !_running;
            InventoryMenu.Enabled = _connected;
            InventoryMenuItem.Enabled = !_running;
            StartContinuousMenuItem.Enabled = !_running;
            StopContinuousMenuItem.Enabled = _running;
            ContinuousOptionsMenuItem.Enabled = !_running;
            TagMenu.Enabled = _connected && !_running;
            GPIOMenuItem.Enabled = _connected && !_running;
            ReaderGroupBox.Enabled = _connected && !_running;
        }

        private void UnconnectedLook()
        {
            _connected = false;
            ModelLabel.Text = "Model: -";
            SerialLabel.Text = "Serial: -";
            FirmwareLabel.Text = "Firmware: -";
            SourcesTree.Nodes.Clear();
            // An empty map makes InventoryRound do nothing, and stale source indexes from the last
            // reader are dropped.
            _map = new SourceAntennaMap(0, 0);
            foreach (ComboBox box in new[] { PowerComboBox, ProtocolComboBox, RegulationComboBox, ChannelComboBox, LinkProfileComboBox })
                box.Items.Clear();
            PowerValueLabel.Text = "-";
            // The panel always has four antenna slots, whatever the reader had.
            for (int a = 0; a < 4; a++)
            {
                _radiated.disable(a);
                _impedance.hideParams(a);
            }
            SetLook();
        }

        private void ReaderPanelLook(CAENRFIDReader reader, ReaderPreferences prefs)
        {
            PowerComboBox.Items.Clear();
            // The power list offers only the steps the reader's preferences allow, shown in mW as
            // text.
            foreach (ushort step in prefs.reader_powers.getPowerSteps())
                PowerComboBox.Items.Add(step.ToString());
            // ShowPower then selects the reader's current power among those steps.
            ShowPower(reader);
            ProtocolComboBox.Items.Clear();
            foreach (Protocol p in prefs.reader_protocols)
                ProtocolComboBox.Items.Add(p.getProto());
            // Items are matched by text, so the selection works only if the reader's enum name
            // equals a listed protocol string.
            ProtocolComboBox.SelectedItem = reader.GetProtocol().ToString();
            RegulationComboBox.Items.Clear();
            foreach (Regulation r in prefs.reader_regulations)
                RegulationComboBox.Items.Add(r.getRegs());
            RegulationComboBox.SelectedItem = reader.GetRFRegulation().ToString();
            // Must follow the regulation selection above, because the channel and link profile
            // lists are read from the selected regulation.
            FillChannelsAndLinkProfiles(reader.GetRFChannel(), reader.GetBitRate().ToString());
            for (int a = 0; a < 4; a++)
            {
                // Slots past the reader's antenna count have their radiated power controls
                // disabled.
                bool present = a < prefs.reader_antennas.NumOfAntennas;
                if (present) _radiated.enable(a); else _radiated.disable(a);
                // The value stays "-" until the read point is matched.
                _impedance.hideParams(a);
                // Match controls appear only for present antennas on readers whose preferences
                // report RF matching.
                if (present && prefs.HaveRFmatching)
                {
                    ImpedanceGroupBoxes[a].Show();
                    ImpedanceMatchButtons[a].Enabled = true;
                }
            }
        }

        private void ShowPower(CAENRFIDReader reader)
        {
            int power = reader.GetPower();
            // The label shows the value read back from the reader, not the one requested.
            PowerValueLabel.Text = power + " mW";
            PowerComboBox.SelectedItem = power.ToString();
        }

        /// <summary>
        /// Lists the channels and link profiles of the chosen regulation and selects the given ones.
        /// </summary>
        private void FillChannelsAndLinkProfiles(short channel, string linkProfile)
        {
            // The combo box was filled in the same order as reader_regulations, so its index
            // selects the same regulation. With nothing selected the index is -1 and the lookup
            // throws.
            Regulation reg = GConfig.instance().Reader.reader_regulations[RegulationComboBox.SelectedIndex];
            ChannelComboBox.Items.Clear();
            _channelValues.Clear();
            // A regulation without channels gives an empty list.
            foreach (Channel c in reg.Channels ?? new Channel[0])
            {
                // An indexed channel shows as index-channel; for example index 3 of channel 866
                // shows "3-866" and stores 3.
                ChannelComboBox.Items.Add(c.IsChannelIndex ? c.getChannelIndex() + "-" + c.getChan() : c.getChan().ToString());
                _channelValues.Add((short)(c.IsChannelIndex ? c.getChannelIndex() : c.getChan()));
            }
            // A channel not in the list gives -1, which leaves no channel selected.
            ChannelComboBox.SelectedIndex = _channelValues.IndexOf(channel);
            LinkProfileComboBox.Items.Clear();
            foreach (LinkProfile lp in reg.LinkProfiles)
                LinkProfileComboBox.Items.Add(lp.getLinkProf());
            LinkProfileComboBox.SelectedItem = linkProfile;
        }

        #endregion

        #region Connection menu

        private void ConnectMenuItem_Click(object sender, EventArgs e)
        {
            // Turned off so a second connection dialog cannot be opened; the menu item is handed
            // to the dialog.
            ConnectMenuItem.Enabled = false;
            ConnectionForm form = new ConnectionForm();
            form.GetMenuItem(ConnectMenuItem);
            form.Owner = this;
            // The connection type and address it keeps are saved for the next start.
            form.FormClosed += (s, args) => GConfig.instance().Save();
            form.Show();
        }

        private void DisconnectMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // A failed disconnect is shown, and the window is still reset below.
                GData.instance().reader.Disconnect();
                StatusLabel.Text = "Disconnected";
            }
            catch (CAENRFIDException ex)
            {
                StatusLabel.Text = ex.Message;
            }
            // The reader is dropped and the window is reset even if Disconnect threw.
            GData.instance().reader = null;
            UnconnectedLook();
        }

        #endregion

        #region Inventory

        private short InventoryFlags()
        {
            ReaderPreferences prefs = GConfig.instance().Reader;
            // RSSI is always requested; TID and PC are added only when the reader preferences ask
            // for them.
            int flags = (int)CAENRFIDLogicalSource.InventoryFlag.RSSI;
            if (prefs.TID) flags |= (int)CAENRFIDLogicalSource.InventoryFlag.TID_READING;
            if (prefs.PC) flags |= (int)CAENRFIDLogicalSource.InventoryFlag.PC;
            // The cast keeps the flags in the short the inventory calls take.
            return (short)flags;
        }

        /// <summary>
        /// One round on every enabled source; with a mux attached, one per checked RFOut of each of
        /// the source's read points, after driving the mux selector lines to the RFOut number.
        /// </summary>
        private void InventoryRound()
        {
            CAENRFIDReader reader = GData.instance().reader;
            short flags = InventoryFlags();
            for (int s = 0; s < _map.sourceNumber(); s++)
            {
                if (!_map.isSourceEnabled(s))
                    continue;
                CAENRFIDLogicalSource source = reader.GetSource("Source_" + s);
                int found = 0;
                if (MuxAttachedMenuItem.Checked)
                {
                    // Each read point has four mux RFOuts in MuxCurrentSettings, at slot a * 4 +
                    // k; for example Ant1 RFOut 2 is slot 6.
                    foreach (int a in _map.getAntennaIdListForSource(s))
                        for (int k = 0; k < 4; k++)
                            if (MuxCurrentSettings.GetRFOut(a * 4 + k))
                            {
                                // The GPIO register is read, its selector bits are changed and it
                                // is written back before each round, so the mux routes the wanted
                                // RFOut.
                                reader.SetIO(MuxSelectorValue(reader.GetIO(), MuxCurrentSettings, k));
                                // The whole source is inventoried, but AddTags keeps only tags
                                // seen on Ant a and marks their rows with RFOut k.
                                found += AddTags(s, source.InventoryTag(new byte[0], 0, 0, flags), "Ant" + a, k);
                            }
                }
                else
                    found = AddTags(s, source.InventoryTag(new byte[0], 0, 0, flags), null, -1);
                // found adds up all of this source's rounds, across every read point and RFOut.
                _stats[s].setCurrentTagNumber(found);
                _stats[s].updateCounters(found);
                // With the real continuous mode chosen the total shows event lists; a round keeps it.
                _stats[s].updateTotalTagsLabel(ContinuosOptions.ContOpt_RCM ? -1 : found, null);
                _stats[s].updateLabels();
            }
        }

        /// <summary>
        /// The GPIO register with the mux selector lines GetAux(0) and GetAux(1) set to bits 0 and 1
        /// of the RFOut number; other lines keep their value.
        /// </summary>
        internal static int MuxSelectorValue(int io, MuxSettings mux, int rfout)
        {
            for (int bit = 0; bit < MuxSettings.N_SELECTOR; bit++)
            {
                int line = 1 << mux.GetAux(bit);
                io = ((rfout >> bit) & 1) == 1 ? io | line : io & ~line;
            }
            return io;
        }

        private bool Keep(byte[] tid, byte[] epc, short rssi)
        {
            // Filtering is checked before the filter is built, and a new ApplyFilter is made for
            // each tag.
            return !FilteringON || FilterList == null || new ApplyFilter(FilterList).dataIsGood(tid, epc, rssi);
        }

        private string EpcText(byte[] id)
        {
            // In ASCII mode, bytes above 127 decode as '?'; otherwise the bytes are shown as text
            // by GUtils.RegroupByte.
            return GConfig.instance().App.Epc2ASCII ? System.Text.Encoding.ASCII.GetString(id) : GUtils.RegroupByte(id);
        }

        /// <summary>
        /// Adds the round's tags to the list, or updates their rows; with readPoint set only that read
        /// point's tags, marked with the RFOut. Returns how many were kept.
        /// </summary>
        private int AddTags(int s, CAENRFIDTag[] tags, string readPoint, int rfout)
        {
            int kept = 0;
            // A null result from the reader counts as no tags.
            foreach (CAENRFIDTag tag in tags ?? new CAENRFIDTag[0])
            {
                if ((readPoint != null && tag.GetReadPoint() != readPoint) || !Keep(tag.GetTID(), tag.GetId(), tag.GetRSSI()))
                    continue;
                kept++;
                // The total counts every kept reading, repeats of known tags included.
                _stats[s].incTotalTagCounter();
                int index;
                // The match depends on the RFOut and on whether the mux is attached, so one tag
                // seen on two RFOuts gets two rows.
                if (ListContentUtils.ContainsTag(tag, TagListView.Items, out index, rfout, MuxAttachedMenuItem.Checked))
                    UpdateRow(TagListView.Items[index], tag.GetRSSI(), tag);
                else
                    AddRow(EpcText(tag.GetId()), tag.GetSource().GetName(),
                        tag.GetReadPoint() + (rfout == -1 ? "" : "( RFOut " + rfout + " )"),
                        tag.GetTID(), tag.GetRSSI(), tag.GetPC(), tag);
            }
            return kept;
        }

        private void AddRow(string epc, string source, string readPoint, byte[] tid, short rssi, byte[] pc, CAENRFIDTag tag)
        {
            // Cells in column order: EPC, source, read point, TID, RSSI, read count starting at 1,
            // time, PC. A missing TID or PC leaves its cell empty.
            ListViewItem row = new ListViewItem(new string[] {
                epc, source, readPoint, tid == null ? "" : GUtils.RegroupByte(tid), RssiText(rssi), "1",
                DateTime.Now.ToString(), pc == null ? "" : GUtils.RegroupByte(pc) });
            // The tag object rides on the row so the tag menu dialogs can act on the selected row.
            row.Tag = tag;
            TagListView.Items.Add(row);
        }

        private void UpdateRow(ListViewItem row, short rssi, CAENRFIDTag tag)
        {
            row.SubItems[4].Text = RssiText(rssi);
            // The count is parsed from the cell's own text, so that cell must always hold an
            // integer.
            row.SubItems[5].Text = (int.Parse(row.SubItems[5].Text) + 1).ToString();
            row.SubItems[6].Text = DateTime.Now.ToString();
            // The row keeps the latest reading's tag.
            row.Tag = tag;
        }

        /// <summary>
        /// A reader that reports no RSSI leaves it at 0, which real signals never are.
        /// </summary>
        private static string RssiText(short rssi)
        {
            return rssi == 0 ? "N/A" : rssi.ToString();
        }

        private void InventoryMenuItem_Click(object sender, EventArgs e)
        {
            // Any failure ends up in the status bar; rows already added by the failed round stay.
            try
            {
                InventoryRound();
                StatusLabel.Text = TagListView.Items.Count + " tags listed";
            }
            catch (Exception ex)
            {
                StatusLabel.Text = ex.Message;
            }
        }

        private void StartContinuousMenuItem_Click(object sender, EventArgs e)
        {
            // Every source's statistics start from zero for a new continuous run.
            foreach (SourceStat stat in _stats)
                stat.clear();
            // Set before starting, so SetLook locks tag operations, GPIO and the reader panel for
            // the whole run.
            _running = true;
            SetLook();
            if (ContinuosOptions.ContOpt_RCM)
            {
                CAENRFIDReader reader = GData.instance().reader;
                _rcmSource = ContinuosOptions.RCMSource;
                // Event mode adds continuous and framed flags to the usual RSSI, TID and PC ones.
                int flags = InventoryFlags() | (int)CAENRFIDLogicalSource.InventoryFlag.CONTINUOS |
                    (int)CAENRFIDLogicalSource.InventoryFlag.FRAMED;
                if (ContinuosOptions.ContOpt_Trigger)
                    flags |= (int)CAENRFIDLogicalSource.InventoryFlag.EVENT_TRIGGER;
                // Subscribed before the inventory starts, so no early event arrives without a
                // handler.
                reader.CAENRFIDEvent += Reader_CAENRFIDEvent;
                try
                {
                    // A refused start is turned into an exception so that one catch path handles
                    // both failures.
                    if (!reader.GetSource(_rcmSource).EventInventoryTag(new byte[0], 0, 0, (short)flags))
                        throw new CAENRFIDException("@ The reader refused the continuous inventory");
                    StatusLabel.Text = "Continuous inventory on " + _rcmSource;
                }
                catch (CAENRFIDException ex)
                {
                    // _rcmSource is already set, so StopContinuous unsubscribes, aborts and clears
                    // _running.
                    StopContinuous();
                    StatusLabel.Text = ex.Message;
                }
            }
            else
                ContinuousTimer.Start();
        }

        private void StopContinuousMenuItem_Click(object sender, EventArgs e)
        {
            StopContinuous();
        }

        private void StopContinuous()
        {
            CAENRFIDReader reader = GData.instance().reader;
            // Stopping the timer is harmless when event mode was used.
            ContinuousTimer.Stop();
            if (_rcmSource != null)
            {
                try
                {
                    reader.InventoryAbort();
                }
                catch (CAENRFIDException ex)
                {
                    StatusLabel.Text = ex.Message;
                }
                // The handler is removed even when the abort failed.
                reader.CAENRFIDEvent -= Reader_CAENRFIDEvent;
                _rcmSource = null;
            }
            _running = false;
            SetLook();
            StatusLabel.Text = "Continuous inventory stopped";
        }

        private void ContinuousTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                InventoryRound();
            }
            catch (Exception ex)
            {
                // A failing round stops the run, so the timer does not repeat the error on every
                // tick.
                StopContinuous();
                StatusLabel.Text = ex.Message;
            }
        }

        /// <summary>
        /// Raised on the reader's listener thread; the list is updated on the window's thread.
        /// </summary>
        private void Reader_CAENRFIDEvent(object sender, CAENRFIDEventArgs e)
        {
            // BeginInvoke returns without waiting, so the listener thread is not held up by list
            // updates.
            BeginInvoke((Action<CAENRFIDEventArgs>)AddNotifications, e);
        }

        private void AddNotifications(CAENRFIDEventArgs e)
        {
            CAENRFIDReader reader = GData.instance().reader;
            // Null arguments or data count as no notifications.
            CAENRFIDNotify[] notifies = e == null ? null : e.Data;
            // The source's statistics slot is the position of its name in the reader's source name
            // list. After a stop, _rcmSource is null and the name chosen in the options is used
            // instead.
            int s = Array.IndexOf(CAENRFIDReader.GetSourceNames(), _rcmSource == null ? ContinuosOptions.RCMSource : _rcmSource);
            foreach (CAENRFIDNotify n in notifies ?? new CAENRFIDNotify[0])
            {
                if (!Keep(n.getTID(), n.getTagID(), n.getRSSI()))
                    continue;
                // A tag object is built from the notification so that the tag menu dialogs can use
                // rows added in event mode.
                CAENRFIDTag tag = new CAENRFIDTag(n.getTagID(), n.getTagLength(), reader.GetSource(n.getTagSource()), n.getReadPoint());
                int index;
                if (ListContentUtils.ContainsNotification(n, TagListView.Items, out index))
                    UpdateRow(TagListView.Items[index], n.getRSSI(), tag);
                else
                    AddRow(EpcText(n.getTagID()), n.getTagSource(), n.getReadPoint(), n.getTID(), n.getRSSI(), n.getPC(), tag);
            }
            // Statistics are skipped when the source name is not found (-1) or is past the known
            // sources.
            if (s < 0 || s >= _stats.Length)
                return;
            // -1 marks an event with no data; the current count then shows 0.
            int count = notifies == null ? -1 : notifies.Length;
            _stats[s].setCurrentTagNumber(Math.Max(count, 0));
            _stats[s].updateCounters(count);
            _stats[s].updateTotalTagsLabel(count, notifies);
        }

        private void ContinuousOptionsMenuItem_Click(object sender, EventArgs e)
        {
            ContinuosOptions form = new ContinuosOptions(GConfig.instance().Reader.HaveTrigger);
            // The whole window stays disabled while the options dialog is open.
            Enabled = false;
            form.Owner = this;
            form.Show();
        }

        #endregion

        #region Tag list and sources

        private void TagListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Clicking the sorted column again while ascending switches to descending; any other
            // click sorts ascending.
            TagListView.Sorting = (_sorter.Column == e.Column && TagListView.Sorting == SortOrder.Ascending) ?
                SortOrder.Descending : SortOrder.Ascending;
            _sorter.Column = e.Column;
            TagListView.ListViewItemSorter = _sorter;
            TagListView.Sort();
        }

        private void SourcesTree_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Checks set while filling the tree are not sent to the reader.
            if (_filling)
                return;
            try
            {
                // A source node only enables or disables the source in _map for InventoryRound;
                // the reader is not called.
                if (e.Node.Parent == null)
                    _map.enableSource(e.Node.Index, e.Node.Checked);
                else
                {
                    // The parent node's text is the reader source name and the node's text the
                    // read point name.
                    CAENRFIDLogicalSource source = GData.instance().reader.GetSource(e.Node.Parent.Text);
                    if (e.Node.Checked)
                        source.AddReadPoint(e.Node.Text);
                    else
                        source.RemoveReadPoint(e.Node.Text);
                    // The map is updated only after the reader call returns without error.
                    _map.updateAntennaSourceStatus(e.Node.Parent.Index, e.Node.Index, e.Node.Checked);
                }
            }
            catch (CAENRFIDException ex)
            {
                StatusLabel.Text = ex.Message;
            }
        }

        private void ColumnMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            // Menu item position equals column index, so the menu must list the columns in order.
            int column = ColumnsMenu.DropDownItems.IndexOf(item);
            // A checked item restores the width saved when its column was hidden; an unchecked one
            // saves the width and hides the column at width 0.
            if (item.Checked)
                TagListView.Columns[column].Width = _columnWidths[column];
            else
            {
                _columnWidths[column] = TagListView.Columns[column].Width;
                TagListView.Columns[column].Width = 0;
            }
        }

        private void FilteringMenuItem_Click(object sender, EventArgs e)
        {
            FilteringMenuItem.Enabled = false;
            FilteringOptions form = new FilteringOptions();
            form.Owner = this;
            form.Show();
        }

        #endregion

        #region Tag menu

        private ListViewItem SelectedRow()
        {
            // Only the first selected row is used; null means nothing is selected.
            return TagListView.SelectedItems.Count == 0 ? null : TagListView.SelectedItems[0];
        }

        private void ProgramIDMenuItem_Click(object sender, EventArgs e)
        {
            ListViewItem row = SelectedRow();
            if (row == null)
                return;
            // Turned off while its dialog is open; the dialog gets the row's tag and its EPC text.
            ProgramIDMenuItem.Enabled = false;
            ProgramID form = new ProgramID((CAENRFIDTag)row.Tag, row.SubItems[0].Text);
            form.Owner = this;
            form.Show();
        }

        private void LockMenuItem_Click(object sender, EventArgs e)
        {
            ListViewItem row = SelectedRow();
            if (row == null)
                return;
            LockMenuItem.Enabled = false;
            LockForm form = new LockForm((CAENRFIDTag)row.Tag, row.SubItems[0].Text);
            form.Owner = this;
            form.Show();
        }

        private void KillMenuItem_Click(object sender, EventArgs e)
        {
            ListViewItem row = SelectedRow();
            if (row == null)
                return;
            KillMenuItem.Enabled = false;
            KillForm form = new KillForm((CAENRFIDTag)row.Tag, row.SubItems[0].Text);
            form.Owner = this;
            form.Show();
        }

        #endregion

        #region Options menu

        private void EpcAsciiMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            // Only rows added later are affected; existing rows keep their EPC text.
            GConfig.instance().App.Epc2ASCII = EpcAsciiMenuItem.Checked;
        }

        private void MuxOptionsMenuItem_Click(object sender, EventArgs e)
        {
            MuxOptionsMenuItem.Enabled = false;
            GPIOMuxOptions form = new GPIOMuxOptions();
            form.Owner = this;
            form.Show();
        }

        private void GPIOMenuItem_Click(object sender, EventArgs e)
        {
            GPIOForm form = new GPIOForm();
            form.Owner = this;
            form.Show();
        }

        #endregion

        #region Reader panel

        private void PowerComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ReaderSetting(reader =>
            {
                // The selected step is sent in mW, and ShowPower then shows what the reader
                // actually applied.
                reader.SetPower(int.Parse((string)PowerComboBox.SelectedItem));
                ShowPower(reader);
            });
        }

        private void ProtocolComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The listed protocol text must be a CAENRFIDProtocol name, or Enum.Parse throws.
            ReaderSetting(reader => reader.SetProtocol(
                (CAENRFIDProtocol)Enum.Parse(typeof(CAENRFIDProtocol), (string)ProtocolComboBox.SelectedItem)));
        }

        /// <summary>
        /// A new regulation comes with its own channels and link profiles; their defaults are set too.
        /// </summary>
        private void RegulationComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ReaderSetting(reader =>
            {
                reader.SetRFRegulation((CAENRFIDRFRegulations)Enum.Parse(typeof(CAENRFIDRFRegulations), (string)RegulationComboBox.SelectedItem));
                Regulation reg = GConfig.instance().Reader.reader_regulations[RegulationComboBox.SelectedIndex];
                // -1 and null mean that no default was found. When several are marked default, the
                // last one wins.
                short channel = -1;
                string linkProfile = null;
                foreach (Channel c in reg.Channels ?? new Channel[0])
                    if (c.IsDefaultChannel)
                        channel = (short)(c.IsChannelIndex ? c.getChannelIndex() : c.getChan());
                foreach (LinkProfile lp in reg.LinkProfiles)
                    if (lp.getDefLinkProf())
                        linkProfile = lp.getLinkProf();
                // The combo boxes are refilled without their handlers firing; the defaults are
                // sent once, explicitly, below.
                _filling = true;
                try
                {
                    FillChannelsAndLinkProfiles(channel, linkProfile);
                }
                finally
                {
                    _filling = false;
                }
                if (channel >= 0)
                    reader.SetRFChannel(channel);
                if (linkProfile != null)
                    reader.SetBitRate((CAENRFIDBitRate)Enum.Parse(typeof(CAENRFIDBitRate), linkProfile));
            });
        }

        private void ChannelComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The value comes from the parallel list, not the shown text, so indexed channels send
            // their index.
            ReaderSetting(reader => reader.SetRFChannel(_channelValues[ChannelComboBox.SelectedIndex]));
        }

        private void LinkProfileComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ReaderSetting(reader => reader.SetBitRate(
                (CAENRFIDBitRate)Enum.Parse(typeof(CAENRFIDBitRate), (string)LinkProfileComboBox.SelectedItem)));
        }

        /// <summary>
        /// Sends a setting the user chose; a reader error is shown in the status bar.
        /// </summary>
        private void ReaderSetting(Action<CAENRFIDReader> set)
        {
            // Nothing is sent while controls are being filled or when no reader is connected.
            if (_filling || !_connected)
                return;
            try
            {
                set(GData.instance().reader);
                StatusLabel.Text = "Setting applied";
            }
            catch (CAENRFIDException ex)
            {
                StatusLabel.Text = ex.Message;
            }
        }

        private void EvaluateButton_Click(object sender, EventArgs e)
        {
            // The antenna is the sender's position in EvaluateButtons.
            int antenna = Array.IndexOf(EvaluateButtons, sender);
            ReaderSetting(reader =>
            {
                // Uses the reader's current power and the chosen EIRP and dBm options. The label
                // reads value, unit, then EIRP or ERP, or "-" when the result is empty.
                string value = _radiated.evaluateRadiatedPowerOutputAsString(antenna, reader.GetPower(), EirpRadioButton.Checked, DbmRadioButton.Checked);
                RadiatedValueLabels[antenna].Text = value == "" ? "-" : value + (DbmRadioButton.Checked ? " dBm" : " mW") +
                    (EirpRadioButton.Checked ? " EIRP" : " ERP");
            });
        }

        private void MatchButton_Click(object sender, EventArgs e)
        {
            int antenna = Array.IndexOf(ImpedanceMatchButtons, sender);
            // Matches the read point named Ant plus the antenna number and shows the result in
            // that antenna's impedance box.
            ReaderSetting(reader => _impedance.showParams(antenna, true, reader.MatchReadPointImpedance("Ant" + antenna)));
        }

        #endregion

        private void Main_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A running inventory is stopped first, since disconnecting while running is not
            // offered.
            if (_running)
                StopContinuous();
            if (_connected)
                DisconnectMenuItem_Click(this, EventArgs.Empty);
            // The config is saved on every close, connected or not.
            GConfig.instance().Save();
        }
    }
}
