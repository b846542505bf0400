using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using com.renvolor.RFIDLibrary;
using BaseUtils;
using System.IO.Ports;
using System.Threading.Tasks;
using System.Threading;

namespace EasyControllerWin
{
    public partial class ConnectionForm : Form
    {
        private ToolStripMenuItem _main_menu_item;
        private bool _status;
        List<String> LastIPs = new List<String>();
        public ConnectionForm()
        {
            InitializeComponent();

            // Retreive the list for COM peripherals
            string[] com_ports_names = SerialPort.GetPortNames();

            foreach (string com in com_ports_names)
            {
                // Correct the COM port name
                PortComboBox.Items.Add(this.CorrectPortName(com));
            }

            //Load LaseConnection String if exists
            string apptcpip = GConfig.instance().App.TcpConnectionString;
            // Saved strings shorter than 7 characters are ignored. Seven is the length of the
            // shortest dotted address, such as 1.1.1.1.
            if(apptcpip.Length >= 7)
            {
                LastIPs.Add(apptcpip);
                ConnectionAddressComboBox.Items.AddRange(LastIPs.ToArray());
                ConnectionAddressComboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Keeps the first four characters, then digits up to the first non-digit. For example,
        /// "COM3X" becomes "COM3" and "COM12" stays "COM12". Names must have at least four
        /// characters.
        /// </summary>
        private string CorrectPortName(string com)
        {
            // If the name is like COMn, display it as it is
            if (com.Length == 4) return com;

            // Otherwise keep the name up to the last of its digits
            else
            {
                StringBuilder sb = new StringBuilder();

                bool isEnd = false;
                int startIndex = 4;

                sb.Append(new string(com.ToCharArray(), 0, 4));

                while (!isEnd)
                {
                    if (!char.IsDigit(com[startIndex]))
                        return sb.ToString();

                    sb.Append(com[startIndex]);
                    if (startIndex >= com.Length - 1)
                        isEnd = true;
                    else
                        startIndex++;
                }
                return sb.ToString();
            }
        }

        private void ConnectionComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // COM CONNECTION
            if (ConnectionComboBox.SelectedIndex == 0)
            {
                ConnectionAddressLabel.Text = "RS232 Port";
                ConnectionAddressComboBox.Hide();
                PortComboBox.Show();
            }
                // TCP/IP CONNECTION
            else
            {
                ConnectionAddressLabel.Text = "TCP/IP Address";
                ConnectionAddressComboBox.Show();
                PortComboBox.Hide();
            }
        }

        private void ConnectionForm_Load(object sender, EventArgs e)
        {
            // Set the default combo box value
            ConnectionComboBox.SelectedIndex = GConfig.instance().App.ConnectionType;
            // Set the first PortName displayed
            if (PortComboBox.Items.Count > 0) PortComboBox.SelectedIndex = 0;
            InformationStatusToolStripStatusLabel.Text = "Choose a Connection type";
        }

        private void ConnectionButton_Click(object sender, EventArgs e)
        {
            InformationStatusToolStripStatusLabel.Text = "Connecting...";

            // Retreive data from the main form
            Main main = (Main)Owner;

            // Reader connection
            CAENRFIDPort con_port;
            // Index 0 is "RS232 Connection", following the designer's item order.
            if (ConnectionComboBox.SelectedIndex == 0)
                con_port = CAENRFIDPort.CAENRFID_RS232;
            else
                con_port = CAENRFIDPort.CAENRFID_TCP;
            try
            {
                // Lets "Connecting..." paint before the UI thread blocks on the wait below.
                Application.DoEvents();

                GData.instance().reader = null;
                GC.Collect();

                GData.instance().reader = new CAENRFIDReader();

                // A new TCP address joins the list before the attempt, so it stays listed for this
                // session even if the connection fails.
                if((con_port == CAENRFIDPort.CAENRFID_TCP)&&(!ConnectionAddressComboBox.Items.Contains(ConnectionAddressComboBox.Text)))
                {
                    ConnectionAddressComboBox.Items.Add(ConnectionAddressComboBox.Text);
                    LastIPs.Add(ConnectionAddressComboBox.Text);
                }
                string conn_port = (con_port==CAENRFIDPort.CAENRFID_RS232) ? PortComboBox.Text : ConnectionAddressComboBox.Text;

                // Wait returns false after 14 s, so the UI thread blocks at most that long.
                // GetReaderInfo must also succeed for the attempt to count. The task works on its
                // own reader and flag, so one that ends after the timeout changes nothing here.
                CAENRFIDReader reader = GData.instance().reader;
                bool connected = false;
                Boolean result = Task.Run(() =>
                  {
                      try
                      {
                          
                          reader.Connect(con_port, conn_port);

                          Thread.Sleep(500);

                          reader.GetReaderInfo();
                          connected = true;
                      }
                      catch (Exception)
                      {
                          connected = false;
                      }

                  }).Wait(System.TimeSpan.FromMilliseconds(14000));

                // Success needs both the task setting connected and the task finishing within the
                // timeout.
                this._status = result && connected;
            }
            catch (Exception)
            {
                this._status = false;
            }

            if (this._status)
            {
                // If the connection is established, change the look of the main form 
                // depending on the type of the reader
                main.ConnectedLook();

                // Save last selected connection type for next use
                GConfig.instance().App.ConnectionType = ConnectionComboBox.SelectedIndex;
                // Only a TCP address is persisted. The serial port is chosen again from the
                // detected list.
                if(ConnectionComboBox.SelectedIndex != 0)
                {
                    GConfig.instance().App.TcpConnectionString = ConnectionAddressComboBox.Text;
                }
                
                Close();
            }
            else
            {
                try
                {
                    // A failure inside Disconnect is reported with the "[D]" variant of the
                    // message.
                    if (GData.instance().reader != null)
                        GData.instance().reader.Disconnect();

                    InformationStatusToolStripStatusLabel.Text = "CONNECTION REFUSED !!!";
                }
                catch
                {
                    InformationStatusToolStripStatusLabel.Text = "CONNECTION REFUSED [D] !!!";
                }
            }
        }

        public void GetMenuItem(ToolStripMenuItem connect_menu_item)
        {
            this._main_menu_item = connect_menu_item;
        }

        private void ConnectionForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // GetMenuItem must be called before the form closes. The menu item is re-enabled only
            // when no connection was made.
            if (!_status) _main_menu_item.Enabled = true;
        }

        private void ConnectionAddressComboBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                this.ConnectionButton_Click(sender, e);
            }
        }

        private void PortComboBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                this.ConnectionButton_Click(sender, e);
            }
        }


    }
}
