/*
 * Tests the tag list of MainWindow and its helpers. These are inventory rows per source and read
 * point, repeat counts, sorting, column hiding, and filters set in the Filtering dialog or applied
 * through ApplyFilter. It also covers the key check of a Filter row's value box, ItemComparer
 * ordering, tag matching in ListContentUtils, and SourceStat efficiency. Row cells are read by
 * column: 0 EPC, 1 source, 2 read point, 3 TID, 4 RSSI, 5 read count, 6 time seen.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using com.renvolor.RFIDLibrary;
using EasyControllerWin;
using Xunit;

namespace EasyController.Tests
{
    public class InventoryTests
    {
        /// <summary>
        /// This builds a Filter with its committed values. BooleanCondition true joins the filter
        /// to the result so far with AND, false with OR. Only activated filters take part.
        /// </summary>
        private static Filter NewFilter(string column, string criterion, string value, bool and, bool active = true)
        {
            Filter f = new Filter();
            f.Column = column;
            f.Criterion = criterion;
            f.Value = value;
            f.BooleanCondition = and;
            f.Activated = active;
            return f;
        }

        [Fact]
        public void InventoryListsTagsPerReadPointFiltersAndSorts()
        {
            using (MainWindow w = new MainWindow().Connected())
            {
                // Checking antenna 1 of source 0 adds Ant1 to that source on the reader, so its
                // tags join the next round.
                w.Node(0, 1).Checked = true;
                Assert.Contains("Ant1", w.StandIn.Sources["Source_0"]);
                w.Item("InventoryMenuItem").PerformClick();
                Assert.Equal(new[] {
                    "E20000000000000000000001 Source_0 Ant0 1",
                    "E20000000000000000000002 Source_0 Ant0 1",
                    "E20000000000000000000003 Source_0 Ant1 1",
                    "300833B2DDD9014000000004 Source_0 Ant1 1" },
                    w.Rows().Select(r => r[0] + " " + r[1] + " " + r[2] + " " + r[5]));
                Assert.Equal(new[] { "-52", "3000" }, new[] { w.Rows()[0][4], w.Rows()[0][7] });

                // A second round raises the count of each row instead of adding new rows.
                w.Item("InventoryMenuItem").PerformClick();
                Assert.All(w.Rows(), r => Assert.Equal("2", r[5]));

                // Sorting by RSSI, then the other way round.
                w.List.GetType().GetMethod("OnColumnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(w.List, new object[] { new ColumnClickEventArgs(4) });
                Assert.Equal(new[] { "-61", "-57", "-52", "-48" }, w.Rows().Select(r => r[4]));
                w.List.GetType().GetMethod("OnColumnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(w.List, new object[] { new ColumnClickEventArgs(4) });
                Assert.Equal(new[] { "-48", "-52", "-57", "-61" }, w.Rows().Select(r => r[4]));

                // Columns > TID hides its column and shows it again.
                int tidWidth = w.List.Columns[3].Width;
                w.Item("TidColumnMenuItem").PerformClick();
                Assert.Equal(0, w.List.Columns[3].Width);
                w.Item("TidColumnMenuItem").PerformClick();
                Assert.Equal(tidWidth, w.List.Columns[3].Width);

                // A filter "EPC starting with 3008" set in the Filtering dialog.
                w.Item("FilteringMenuItem").PerformClick();
                // The menu item stays disabled while its dialog is open.
                Assert.False(w.Item("FilteringMenuItem").Enabled);
                FilteringOptions dialog = MainWindow.OpenForm<FilteringOptions>();
                // Adding a filter puts a Filter control in the table, edited through its F
                // properties and taken over by OK.
                MainWindow.Field<Button>(dialog, "AddFilterButton").PerformClick();
                Filter row = (Filter)MainWindow.Field<TableLayoutPanel>(dialog, "FiltersTableLayout").Controls[0];
                row.FColumn = "EPC";
                row.FCriteria = "starting with";
                row.FValue = "3008";
                row.FActivated = true;
                MainWindow.Field<CheckBox>(dialog, "EnableFilteringOptionsCheckBox").Checked = true;
                MainWindow.Field<Button>(dialog, "OKButton").PerformClick();
                MainWindow.Pump();
                Assert.True(w.Item("FilteringMenuItem").Enabled);
                Assert.True(w.Main.FilteringON);
                // Cancel keeps filtering on though its box was unchecked.
                w.Item("FilteringMenuItem").PerformClick();
                dialog = MainWindow.OpenForm<FilteringOptions>();
                MainWindow.Field<CheckBox>(dialog, "EnableFilteringOptionsCheckBox").Checked = false;
                MainWindow.Field<Button>(dialog, "CancelFilterButton").PerformClick();
                MainWindow.Pump();
                Assert.True(w.Main.FilteringON);
                // The list is cleared first so that only tags passing the filter come back.
                w.List.Items.Clear();
                w.Item("InventoryMenuItem").PerformClick();
                Assert.Equal(new[] { "300833B2DDD9014000000004" }, w.Rows().Select(r => r[0]));

                // Unchecking a read point takes it off the source: its tags are no longer read.
                w.Main.FilteringON = false;
                w.Node(0, 1).Checked = false;
                Assert.DoesNotContain("Ant1", w.StandIn.Sources["Source_0"]);
                w.List.Items.Clear();
                w.Item("InventoryMenuItem").PerformClick();
                Assert.Equal(new[] { "Ant0", "Ant0" }, w.Rows().Select(r => r[2]));
                // A disabled source is not inventoried.
                w.Node(0).Checked = false;
                // The rows left from the previous round keep a count of 1, so nothing was read.
                w.Item("InventoryMenuItem").PerformClick();
                Assert.All(w.Rows(), r => Assert.Equal("1", r[5]));
            }
        }

        [Fact]
        public void FiltersCombineLeftToRightAndNoActiveFilterKeepsEverything()
        {
            // EPC E2 00 01 and TID E2 80 are matched as hex text: the EPC starts with E2, and the
            // TID does not end with FF.
            byte[] epc = { 0xE2, 0x00, 0x01 }, tid = { 0xE2, 0x80 };
            Filter epcE2 = NewFilter("EPC", "starting with", "E2", true);
            Filter tidNo = NewFilter("TID", "ending with", "FF", true);
            Filter rssiHigh = NewFilter("RSSI", "greater than", "-60", false);
            // (true AND false) OR (rssi > -60): only a strong read passes.
            Assert.True(new ApplyFilter(new[] { epcE2, tidNo, rssiHigh }).dataIsGood(tid, epc, -50));
            Assert.False(new ApplyFilter(new[] { epcE2, tidNo, rssiHigh }).dataIsGood(tid, epc, -70));
            // (rssi > -60 OR true) AND false, left to right, is false even for a strong read.
            Filter epcE2Or = NewFilter("EPC", "contains", "0001", false);
            Filter tidNoAnd = NewFilter("TID", "ending with", "FF", true);
            Assert.False(new ApplyFilter(new[] { rssiHigh, epcE2Or, tidNoAnd }).dataIsGood(tid, epc, -50));
            Assert.True(new ApplyFilter(new[] { NewFilter("RSSI", "equal to", "-50", true), NewFilter("EPC", "x", "E20001", true) }).dataIsGood(tid, epc, -50));

            Filter inactive = NewFilter("EPC", "starting with", "FF", true, false);
            Assert.True(new ApplyFilter(new[] { inactive }).dataIsGood(tid, epc, -50));
            // With no filters, or only inactive ones, every read passes, and a null TID is
            // accepted when no filter looks at it.
            Assert.True(new ApplyFilter(new Filter[0]).dataIsGood(null, epc, 0));
        }

        [Fact]
        public void RssiFilterValueRefusesWhatIsNotANumber()
        {
            Filter f = new Filter();
            f.FColumn = "RSSI";
            // The non-public KeyPress handler is invoked through reflection with a null sender.
            // Handled set to true means the key is refused.
            Func<char, bool> refused = c =>
            {
                KeyPressEventArgs e = new KeyPressEventArgs(c);
                typeof(Filter).GetMethod("FilterValueTextBox_KeyPress", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(f, new object[] { null, e });
                return e.Handled;
            };
            Assert.True(refused('x'));
            Assert.False(refused('5'));
            // 3276 plus 8 would be 32768, one past the largest short, so 8 is refused. With all
            // four digits selected, 8 replaces them and is accepted.
            f.FValue = "3276";
            Assert.True(refused('8'));
            // The key replaces the selection at the caret, as in the box.
            TextBox box = MainWindow.Field<TextBox>(f, "FilterValueTextBox");
            box.Select(0, 4);
            Assert.False(refused('8'));
            // A minus sign is accepted only at the start: after 5 it is refused, and before it,
            // accepted.
            f.FValue = "5";
            box.Select(1, 0);
            Assert.True(refused('-'));
            box.Select(0, 0);
            Assert.False(refused('-'));
            // For EPC, hex digits pass and other letters are refused.
            f.FColumn = "EPC";
            Assert.False(refused('a'));
            Assert.True(refused('g'));

            // UpdateFVal restores the committed row over edited controls.
            Filter row = NewFilter("EPC", "ending with", "E2", false);
            row.FColumn = "RSSI";
            row.UpdateFVal();
            Assert.Equal(new[] { "EPC", "ending with", "E2" }, new[] { row.FColumn, row.FCriteria, row.FValue });
            Assert.False(row.FBooleanCondition);
        }

        [Fact]
        public void ItemComparerOrdersNumbersNotAvailableAndDates()
        {
            // ItemComparer takes the sort order from the items' ListView, so the items go into a
            // list whose Sorting is switched during the test.
            ListView list = new ListView();
            Func<string, string, ListViewItem> item = (rssiText, seenText) =>
            {
                ListViewItem i = new ListViewItem(new[] { "E2", "Source_0", "Ant0", "", rssiText, "9", seenText, "" });
                list.Items.Add(i);
                return i;
            };
            ListViewItem a = item("-50", new DateTime(2026, 1, 2, 10, 0, 0).ToString());
            ListViewItem b = item("N/A", new DateTime(2026, 1, 2, 9, 0, 0).ToString());
            ListViewItem c = item("-7", new DateTime(2026, 1, 2, 9, 0, 0).ToString());
            list.Sorting = SortOrder.Ascending;
            ItemComparer rssi = new ItemComparer(4), seen = new ItemComparer(6), text = new ItemComparer(1);
            // Numbers compare as numbers, so -50 is below -7, and N/A sorts below any number.
            Assert.Equal(-1, rssi.Compare(a, c));
            Assert.Equal(-1, rssi.Compare(b, a));
            Assert.Equal(1, rssi.Compare(a, b));
            // Equal read counts, 9 and 9, compare as 0.
            Assert.Equal(0, new ItemComparer(5).Compare(a, c));
            // Column 6 compares as times, so the later time is greater. Column 1 compares as text,
            // and both rows hold Source_0.
            Assert.Equal(1, seen.Compare(a, b));
            Assert.Equal(0, seen.Compare(b, c));
            Assert.Equal(0, text.Compare(a, b));
            // Descending order flips the sign of each result.
            list.Sorting = SortOrder.Descending;
            Assert.Equal(1, rssi.Compare(a, c));
            Assert.Equal(-1, seen.Compare(a, b));
        }

        [Fact]
        public void ListContentMatchesEpcSourceAndReadPointWithTheRfOutSuffix()
        {
            // A tag of Source_1 at Ant2 matches only rows with the same EPC text and source, so
            // row 0, of Source_0, never matches.
            CAENRFIDLogicalSource source = new CAENRFIDReader().GetSource("Source_1");
            CAENRFIDTag tag = new CAENRFIDTag(new byte[] { 0xE2, 0x01 }, 2, source, "Ant2");
            ListView list = new ListView();
            list.Items.Add(new ListViewItem(new[] { "E201", "Source_0", "Ant2" }));
            list.Items.Add(new ListViewItem(new[] { "E201", "Source_1", "Ant2( RFOut 3 )" }));
            list.Items.Add(new ListViewItem(new[] { "E201", "Source_1", "Ant2" }));
            int index;
            Assert.True(ListContentUtils.ContainsTag(tag, list.Items, out index, -1, false));
            Assert.Equal(2, index);
            // With the mux attached, the read point must carry the ( RFOut 3 ) suffix, so row 1
            // matches. RFOut 1 matches no row, and the index is -1.
            Assert.True(ListContentUtils.ContainsTag(tag, list.Items, out index, 3, true));
            Assert.Equal(1, index);
            // Without the mux attached the RFOut number is not part of the read point.
            Assert.True(ListContentUtils.ContainsTag(tag, list.Items, out index, 3, false));
            Assert.Equal(2, index);
            Assert.False(ListContentUtils.ContainsTag(tag, list.Items, out index, 1, true));
            Assert.Equal(-1, index);

            // A notification matches on EPC, source and read point in the same way, finding row 2.
            CAENRFIDNotify notify = new CAENRFIDNotify(new byte[] { 0xE2, 0x01 }, "Source_1", 2, 4, 1, DateTime.Now, -50, null, "Ant2", null, null);
            Assert.True(ListContentUtils.ContainsNotification(notify, list.Items, out index));
            Assert.Equal(2, index);
        }

        /// <summary>
        /// The four result labels SourceStat binds to by name.
        /// </summary>
        private class StatLabels
        {
            /// <summary>
            /// bindLabels(0, labels) finds these fields by name in this object, so renaming a field
            /// breaks the binding.
            /// </summary>
            private Label S0res_AcqSecLabel = new Label(), S0res_TagSecLabel = new Label(), S0res_TotTagsLabel = new Label(), S0res_EffLabel = new Label();
            public string Eff { get { return S0res_EffLabel.Text; } }
            public string Total { get { return S0res_TotTagsLabel.Text; } }
        }

        [Fact]
        public void SourceStatShowsEfficiencyOnlyPastItsSamplingCycles()
        {
            StatLabels labels = new StatLabels();
            SourceStat stat = new SourceStat();
            stat.bindLabels(0, labels);
            ContinuosOptions.ContOpt_RCM = false;
            // Cycles alternate between 5 and 10 tags, and the short sleep lets some time pass in
            // each cycle.
            for (int cycle = 1; cycle <= 8; cycle++)
            {
                int tags = cycle % 2 == 0 ? 10 : 5;
                stat.setCurrentTagNumber(tags);
                Thread.Sleep(3);
                stat.updateCounters(tags);
                stat.updateLabels();
                // Efficiency stays blank until enough cycles have been sampled: it is still empty
                // after the seventh and shown after the eighth.
                if (cycle == 7)
                    Assert.Equal("", labels.Eff);
            }
            // 60 tags over 8 cycles is 7.5 a cycle, against a busiest cycle of 10.
            Assert.Equal(string.Format("{0:F}%", 75.0), labels.Eff);
            Assert.Equal("10", labels.Total);
        }
    }
}
