/*
 * Drives the program's `Main` window in tests. It starts a `Reader` on a free port, points
 * `GConfig` at a fresh settings path, shows the form and pumps its message loop. Tests reach
 * private controls by field name through reflection. `Answer` clicks modal message boxes, and
 * `Connect` fills in the Connection dialog. `Dispose` closes the window before stopping the
 * reader.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BaseUtils;
using EasyControllerWin;
using ReaderStandIn;

namespace EasyController.Tests
{
    /// <summary>
    /// The program's main window connected, through its Connection dialog, to a reader stand-in.
    /// </summary>
    public class MainWindow : IDisposable
    {
        public Reader StandIn = new Reader();
        public Main Main;
        public int Port;

        public MainWindow()
        {
            // `GetTempFileName` creates an empty file. Deleting it leaves a unique path with no
            // settings, so each window starts from defaults.
            GConfig.SettingsFile = System.IO.Path.GetTempFileName();
            System.IO.File.Delete(GConfig.SettingsFile);
            Port = StandIn.Start(0);
            Main = new Main();
            Main.Show();
            Pump();
        }

        public void Dispose()
        {
            Main.Close();
            Pump();
            StandIn.Stop();
        }

        public static T Field<T>(object o, string name)
        {
            // `GetField` returns null for an unknown name, so a misspelled field ends in a
            // `NullReferenceException` from `GetValue`.
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        public T Control<T>(string name) { return Field<T>(Main, name); }

        public ToolStripMenuItem Item(string name) { return Control<ToolStripMenuItem>(name); }

        public static void Pump(int ms = 50)
        {
            // The loop processes pending window messages for `ms` milliseconds. Because it is a
            // do-while, it runs at least once even when `ms` is 0.
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            do
            {
                Application.DoEvents();
                Thread.Sleep(5);
            } while (DateTime.Now < end);
        }

        /// <summary>
        /// Runs an action that shows message boxes, answering each with the given result; returns
        /// their texts.
        /// </summary>
        public static System.Collections.Generic.List<string> Answer(Action action, DialogResult result = DialogResult.OK)
        {
            var texts = new System.Collections.Generic.List<string>();
            // A WinForms timer ticks on the UI thread. It still fires while a modal message box
            // runs its own loop inside `action`.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 30 };
            timer.Tick += (s, e) =>
            {
                // Boxes are matched by type name. `ToList` copies the list before clicking,
                // because closing a box changes `OpenForms`.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    texts.Add(Field<string>(box, "msgbox_text"));
                    // The button giving the answer, or the box's first button when it has none.
                    Button[] buttons = Field<Button[]>(box, "buttons").Where(b => b != null).ToArray();
                    (buttons.FirstOrDefault(b => b.DialogResult == result) ?? buttons[0]).PerformClick();
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // The timer is stopped in `finally`, so later boxes are not answered even if
                // `action` throws.
                timer.Stop();
            }
            return texts;
        }

        public static T OpenForm<T>() where T : Form
        {
            // `Last` picks the most recently opened form of that type and throws when none is
            // open.
            return Application.OpenForms.OfType<T>().Last();
        }

        /// <summary>
        /// Connection > Connect..., TCP/IP, the address, Connect; returns the dialog's status text.
        /// </summary>
        public string Connect(string address)
        {
            Item("ConnectMenuItem").PerformClick();
            ConnectionForm form = OpenForm<ConnectionForm>();
            Field<ComboBox>(form, "ConnectionComboBox").SelectedIndex = 1;
            Field<ComboBox>(form, "ConnectionAddressComboBox").Text = address;
            Field<Button>(form, "ConnectionButton").PerformClick();
            Pump();
            string status = Field<ToolStripStatusLabel>(form, "InformationStatusToolStripStatusLabel").Text;
            // The dialog may already have closed itself, so `Close` is only called while it is
            // still alive. The status is read before that.
            if (!form.IsDisposed) form.Close();
            Pump();
            return status;
        }

        public MainWindow Connected()
        {
            Connect("127.0.0.1:" + Port);
            return this;
        }

        public ListView List { get { return Control<ListView>("TagListView"); } }

        public string[][] Rows()
        {
            // Each row's first entry is the item's own text, since a `ListViewItem`'s first
            // subitem holds it, followed by its column texts.
            return List.Items.Cast<ListViewItem>().Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()).ToArray();
        }

        public TreeNode Node(int source, int readPoint = -1)
        {
            TreeNode s = Control<TreeView>("SourcesTree").Nodes[source];
            // A negative `readPoint` returns the source node itself. Otherwise it returns that
            // child of the source.
            return readPoint < 0 ? s : s.Nodes[readPoint];
        }
    }
}
