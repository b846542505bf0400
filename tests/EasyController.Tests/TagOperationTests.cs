using System.Linq;
using System.Windows.Forms;
using EasyControllerWin;
using ReaderStandIn;
using Xunit;

namespace EasyController.Tests
{
    public class TagOperationTests
    {
        /// <summary>
        /// Connects and runs one inventory round, so the list holds rows whose first column is the
        /// EPC.
        /// </summary>
        private static MainWindow Listed()
        {
            MainWindow w = new MainWindow().Connected();
            w.Item("InventoryMenuItem").PerformClick();
            return w;
        }

        private static void Select(MainWindow w, string epc)
        {
            // Clearing first leaves exactly one row selected; First throws if no row's text
            // matches.
            w.List.SelectedItems.Clear();
            w.List.Items.Cast<ListViewItem>().First(i => i.Text == epc).Selected = true;
        }

        [Fact]
        public void ProgramIdWritesTheNewEpcWhichTheNextRoundLists()
        {
            using (MainWindow w = Listed())
            {
                Select(w, "E20000000000000000000001");
                w.Item("ProgramIDMenuItem").PerformClick();
                // The menu item stays disabled while its form is open, and it is enabled again
                // once the form is disposed after a successful write.
                Assert.False(w.Item("ProgramIDMenuItem").Enabled);
                ProgramID form = MainWindow.OpenForm<ProgramID>();
                // Pump processes pending window messages so the form finishes loading and fills
                // the ID box from the selected row.
                MainWindow.Pump();
                Assert.Equal("E20000000000000000000001", MainWindow.Field<TextBox>(form, "IDTextBox").Text);
                MainWindow.Field<TextBox>(form, "IDTextBox").Text = "AABBCCDDEEFF001122334455";
                var texts = MainWindow.Answer(() => MainWindow.Field<Button>(form, "ProgramIDButton").PerformClick());
                Assert.StartsWith("The Tag was reprogrammed", texts.Last());
                Assert.True(form.IsDisposed);
                Assert.True(w.Item("ProgramIDMenuItem").Enabled);

                // The list is cleared so that only rows from the new round are compared; the
                // reprogrammed tag now appears under its new EPC.
                w.List.Items.Clear();
                w.Item("InventoryMenuItem").PerformClick();
                Assert.Equal(new[] { "AABBCCDDEEFF001122334455", "E20000000000000000000002" }, w.Rows().Select(r => r[0]));
                Assert.Equal("3000", w.Rows()[0][7]);
            }
        }

        [Fact]
        public void ProgramIdRefusesAnIdThatIsNotHex()
        {
            using (MainWindow w = Listed())
            {
                Select(w, "E20000000000000000000002");
                w.Item("ProgramIDMenuItem").PerformClick();
                ProgramID form = MainWindow.OpenForm<ProgramID>();
                MainWindow.Field<TextBox>(form, "IDTextBox").Text = "E2000000000000000000000Z";
                var texts = MainWindow.Answer(() => MainWindow.Field<Button>(form, "ProgramIDButton").PerformClick());
                // The 'Z' in the ID is refused with a message before anything is written.
                Assert.Equal("Invalid ID.", texts.Last());

                // With the length box cleared the ID can still be edited, and leaving the box fills
                // in the ID's byte count.
                TextBox length = MainWindow.Field<TextBox>(form, "IDLengthTextBox");
                length.Text = "";
                MainWindow.Field<TextBox>(form, "IDTextBox").Text = "E2000000000000000000000A";
                // 'B' is a hex digit, so the key handler leaves Handled false and the character is
                // accepted even with the length box empty.
                KeyPressEventArgs key = new KeyPressEventArgs('B');
                // The private handlers are invoked by reflection with a null sender, because no
                // control event drives them here.
                typeof(ProgramID).GetMethod("IDTextBox_KeyPress", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(form, new object[] { null, key });
                Assert.False(key.Handled);
                typeof(ProgramID).GetMethod("IDLengthTextBox_Leave", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(form, new object[] { null, System.EventArgs.Empty });
                // The ID holds 24 hex digits at two per byte, so leaving the length box fills in
                // 12.
                Assert.Equal("12", length.Text);
                form.Close();
                MainWindow.Pump();
                // Closing without a successful write leaves the tag's EPC as it was;
                // BitConverter.ToString joins the bytes with dashes, which are stripped to compare
                // against the hex string.
                Assert.Equal("E20000000000000000000002", System.BitConverter.ToString(w.StandIn.Tags[1].Epc).Replace("-", ""));
            }
        }

        [Fact]
        public void LockedEpcBankRefusesALaterWrite()
        {
            using (MainWindow w = Listed())
            {
                Select(w, "E20000000000000000000001");
                w.Item("LockMenuItem").PerformClick();
                LockForm form = MainWindow.OpenForm<LockForm>();
                MainWindow.Pump();
                // The bank combo is left at its default here, and the failed ID write at the end
                // of this test shows that this lock covers the EPC.
                MainWindow.Field<ComboBox>(form, "ActionComboBox").SelectedItem = "PERMANENT UNACCESSIBLE";
                var texts = MainWindow.Answer(() => MainWindow.Field<Button>(form, "LockButton").PerformClick());
                Assert.Equal("Tag locked!!!", texts.Last());
                // A password that is not hex stops at its message; Cancel at the question locks nothing.
                MainWindow.Field<ComboBox>(form, "MemBankComboBox").SelectedItem = "USER";
                // "XYZ" is rejected with a single message, so the confirmation question is never
                // reached.
                MainWindow.Field<TextBox>(form, "PasswordTextBox").Text = "XYZ";
                texts = MainWindow.Answer(() => MainWindow.Field<Button>(form, "LockButton").PerformClick());
                Assert.Equal(new[] { "Incorrect value. Please insert valid value" }, texts);
                MainWindow.Field<TextBox>(form, "PasswordTextBox").Text = "0";
                // Answering Cancel to the question leaves the USER bank, index 4 of LockState,
                // unlocked.
                MainWindow.Answer(() => MainWindow.Field<Button>(form, "LockButton").PerformClick(), DialogResult.Cancel);
                Assert.Equal(0, w.StandIn.Tags[0].LockState[4]);
                form.Close();
                MainWindow.Pump();
                // Closing the lock form enables its menu item again.
                Assert.True(w.Item("LockMenuItem").Enabled);

                Select(w, "E20000000000000000000001");
                w.Item("ProgramIDMenuItem").PerformClick();
                ProgramID program = MainWindow.OpenForm<ProgramID>();
                MainWindow.Field<TextBox>(program, "IDTextBox").Text = "AABBCCDDEEFF001122334455";
                texts = MainWindow.Answer(() => MainWindow.Field<Button>(program, "ProgramIDButton").PerformClick());
                // The write fails on the locked tag, and its EPC bytes stay unchanged.
                Assert.StartsWith("Tag wasn't program due to an error", texts.Last());
                Assert.Equal("E20000000000000000000001", System.BitConverter.ToString(w.StandIn.Tags[0].Epc).Replace("-", ""));
            }
        }

        [Fact]
        public void LockPayloadSetsTheChosenBankToTheChosenAction()
        {
            using (MainWindow w = Listed())
            {
                // Both arrays follow the order that LockState uses: a bank's position is its
                // LockState index, and an action's position is the value expected for it.
                string[] banks = { "RESERVED (KILL)", "RESERVED (ACCESS)", "EPC", "TID", "USER" };
                string[] actions = { "ACCESSIBLE", "PERMANENT ACCESSIBLE", "ACCESSIBLE ON SECURE", "PERMANENT UNACCESSIBLE" };
                SimTag tag = w.StandIn.Tags[1];
                // Each bank goes through actions 2, 0 and 3. The 0 shows that a lock can return to
                // ACCESSIBLE, and ending on 3 leaves every bank at PERMANENT UNACCESSIBLE, which
                // is checked after the loop.
                for (int bank = 0; bank < banks.Length; bank++)
                    foreach (int action in new[] { 2, 0, 3 })
                    {
                        Select(w, "E20000000000000000000002");
                        w.Item("LockMenuItem").PerformClick();
                        LockForm form = MainWindow.OpenForm<LockForm>();
                        MainWindow.Pump();
                        MainWindow.Field<ComboBox>(form, "MemBankComboBox").SelectedItem = banks[bank];
                        MainWindow.Field<ComboBox>(form, "ActionComboBox").SelectedItem = actions[action];
                        MainWindow.Answer(() => MainWindow.Field<Button>(form, "LockButton").PerformClick());
                        form.Close();
                        MainWindow.Pump();
                        Assert.Equal(action, tag.LockState[bank]);
                        // Banks after the current one must still be 0, showing that each lock
                        // changes only the chosen bank.
                        Assert.All(Enumerable.Range(bank + 1, banks.Length - bank - 1), other => Assert.Equal(0, tag.LockState[other]));
                    }
                Assert.Equal(new[] { 3, 3, 3, 3, 3 }, tag.LockState);
            }
        }

        [Fact]
        public void KillRemovesTheTagAndAWrongPasswordLeavesItAlive()
        {
            using (MainWindow w = Listed())
            {
                Select(w, "E20000000000000000000002");
                w.Item("KillMenuItem").PerformClick();
                KillForm form = MainWindow.OpenForm<KillForm>();
                MainWindow.Field<TextBox>(form, "PasswordTextBox").Text = "12345678";
                var texts = MainWindow.Answer(() => MainWindow.Field<Button>(form, "KillButton").PerformClick());
                // A wrong kill password reports failure and keeps the form open for another try.
                Assert.StartsWith("Killing was not performed", texts.Last());
                Assert.False(form.IsDisposed);

                // A password that is not hex stops at its message; Cancel at the warning kills nothing.
                MainWindow.Field<TextBox>(form, "PasswordTextBox").Text = "XYZ";
                texts = MainWindow.Answer(() => MainWindow.Field<Button>(form, "KillButton").PerformClick());
                // A non-hex password stops at this single message, before any warning is shown.
                Assert.Equal(new[] { "Invalid password format.Only hex charatcers are accepted" }, texts);
                MainWindow.Field<TextBox>(form, "PasswordTextBox").Text = "22222222";
                // Cancel at the warning leaves the tag alive; the test then selects the row again
                // and opens a fresh form.
                MainWindow.Answer(() => MainWindow.Field<Button>(form, "KillButton").PerformClick(), DialogResult.Cancel);
                Assert.False(w.StandIn.Tags[1].Killed);
                Select(w, "E20000000000000000000002");
                w.Item("KillMenuItem").PerformClick();
                form = MainWindow.OpenForm<KillForm>();

                MainWindow.Field<TextBox>(form, "PasswordTextBox").Text = "22222222";
                texts = MainWindow.Answer(() => MainWindow.Field<Button>(form, "KillButton").PerformClick());
                Assert.Equal("Tag killed!!!", texts.Last());
                // A successful kill disposes the form and enables the menu item again.
                Assert.True(form.IsDisposed);
                Assert.True(w.Item("KillMenuItem").Enabled);

                w.List.Items.Clear();
                w.Item("InventoryMenuItem").PerformClick();
                // After the list is cleared, the new round lists only the tag that was not killed.
                Assert.Equal(new[] { "E20000000000000000000001" }, w.Rows().Select(r => r[0]));
            }
        }

        [Fact]
        public void TagMenuDoesNothingWithoutASelectedRow()
        {
            using (MainWindow w = Listed())
            {
                // With no row selected, the menu click must neither open a KillForm nor disable
                // its item.
                w.List.SelectedItems.Clear();
                w.Item("KillMenuItem").PerformClick();
                Assert.True(w.Item("KillMenuItem").Enabled);
                Assert.Empty(Application.OpenForms.OfType<KillForm>());
            }
        }
    }
}
