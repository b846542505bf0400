/*
 * Edits a reader's pin directions and values through sixteen GPIOControl columns and two hex text
 * boxes that mirror each other, with bit i belonging to pin i. RefreshSettings loads the reader's
 * current masks into both views. A click on a pin rebuilds the matching hex mask, and typed hex is
 * spread back onto the pins by SetHexVal2Ctrls when Enter is pressed or the box loses focus.
 * Nothing reaches the reader until Apply or Ok calls SaveSettings, which parses both boxes, writes
 * them and reloads. The backup strings hold the last accepted text of each box so that an
 * unparsable entry can be reverted.
 */
using System;
using System.Text;
using System.Windows.Forms;
using BaseUtils;

namespace EasyControllerWin
{
	public partial class GPIOForm : Form
	{
		private string backup_dirText;
		private string backup_statusText;
		
		/// <summary>
		/// Prefixes "0x" and left-pads the converted text with zeros to four characters, so a tmp
		/// of "AB" gives "0x00AB"; text of four or more characters is not padded.
		/// </summary>
		static private string Hex(int num)
		{
			StringBuilder hexStr = new StringBuilder(5);
			string tmp = GUtils.Int2Hex(num);
			hexStr.Append("0x");
			for (int i = 0; i < 4 - tmp.Length; i++)
				hexStr.Append("0");
			hexStr.Append(tmp);
			return hexStr.ToString();
		}
		
		public GPIOForm()
		{
			InitializeComponent();
		}

		private void RefreshSettings()
		{
			System.Type classType = this.GetType();
			GPIOControl ctrl = null;
			
			int dirs = GData.instance().reader.GetIODirection();
			int status = GData.instance().reader.GetIO();
			
			// Pins are looked up by field name, so every index below GPIOS.Length needs a
			// gpioControl field, and only 0 through 15 are declared. A clear direction bit selects
			// input, and a set value bit checks the box.
			for (int i = 0; i < GConfig.instance().Reader.GPIOS.Length; i++)
			{
				ctrl = (GPIOControl) classType.GetField(
					"gpioControl" + i.ToString(),
					System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic
					).GetValue(this);
				
				// GPIO_DISABLED and unknown values disable the pin, GPIO_FIXIN and GPIO_FIXOUT lock it
				// to input or output, and GPIO_FREE leaves it editable.
				switch (GConfig.instance().Reader.GPIOS[i])
				{
					case ReaderPreferences.GPIO_DISABLED:
						ctrl.Enabled = false;
						break;
					
					case ReaderPreferences.GPIO_FIXIN:
						ctrl.SetFixIN();
						break;

					case ReaderPreferences.GPIO_FIXOUT:
						ctrl.SetFixOUT();
						break;
						
					case ReaderPreferences.GPIO_FREE:
						break;
						
					default:
						ctrl.Enabled = false;
						break;
				}
				
				if (ctrl.Enabled)
				{
					ctrl.SetDir(dirs % 2 == 0);
					ctrl.SetStatus(status % 2 != 0);
				}
				
				// Shift for every pin, so bit i stays with pin i as in the click handler; a
				// disabled pin leaves its bit unused.
				dirs >>= 1;
				status >>= 1;
			}
			
			// The loop used up both masks by shifting them, so they are read again for the text
			// boxes, and the backups are reset to this reader state.
			dirs = GData.instance().reader.GetIODirection();
			status = GData.instance().reader.GetIO();
			GPIODirectionsHexTextBox.Text = Hex(dirs);
			GPIOValuesHexTextBox.Text = Hex(status);
			backup_dirText = GPIODirectionsHexTextBox.Text;
			backup_statusText = GPIOValuesHexTextBox.Text;
		}
		
		private void SaveSettings()
		{
			int dirs;
			int status = 0;

			// Both boxes are parsed before anything is written, so a bad value in either leaves
			// the reader untouched. On any failure the message is shown and the views reload from
			// the reader, dropping the edits.
			try
			{
				dirs = int.Parse(GPIODirectionsHexTextBox.Text.Replace("0x", ""),
				                 System.Globalization.NumberStyles.HexNumber);
				status = int.Parse(GPIOValuesHexTextBox.Text.Replace("0x", ""),
				                 System.Globalization.NumberStyles.HexNumber);

				GData.instance().reader.SetIODIRECTION(dirs);
				GData.instance().reader.SetIO(status);
				RefreshSettings();
			}
			catch (Exception exc)
			{
				MessageBox.Show(exc.Message);
				RefreshSettings();
			}
		}

		/// <summary>
		/// Applies a typed mask to the pins without touching the reader, reapplying the configured
		/// locks first.
		/// </summary>
		private void SetHexVal2Ctrls(int n, bool IsDirections)
		{
			System.Type classType = this.GetType();
			GPIOControl ctrl = null;
			bool isIN, isON = false;
			
			for (int i = 0; i < GConfig.instance().Reader.GPIOS.Length; i++)
			{
				ctrl = (GPIOControl) classType.GetField(
					"gpioControl" + i.ToString(),
					System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic
					).GetValue(this);

				switch (GConfig.instance().Reader.GPIOS[i])
				{
					case ReaderPreferences.GPIO_DISABLED:
						ctrl.Enabled = false;
						break;
					
					case ReaderPreferences.GPIO_FIXIN:
						ctrl.SetFixIN();
						break;

					case ReaderPreferences.GPIO_FIXOUT:
						ctrl.SetFixOUT();
						break;
						
					case ReaderPreferences.GPIO_FREE:
						break;
						
					default:
						ctrl.Enabled = false;
						break;
				}
				
				if (ctrl.Enabled)
				{
					// For directions, a clear bit makes the pin an input and a set bit an output.
					// For values, only pins currently set to output take the bit, so input pins
					// keep their box. For example, n = 5 as directions makes pins 0 and 2 outputs
					// and pin 1 an input.
					if (n % 2 == 0)
					{
						if (IsDirections)
							ctrl.SetDir(true);
						else if (ctrl.getGPIOState(out isIN, out isON) && (isIN == false))
								ctrl.SetStatus(false);
					}
					else
					{
						if (IsDirections)
							ctrl.SetDir(false);
						else if (ctrl.getGPIOState(out isIN, out isON) && (isIN == false))
							ctrl.SetStatus(true);
					}
				}
				
				n >>= 1;
			}
			
			// Records the text just accepted, so a later unparsable entry reverts to it.
			if (IsDirections)
				backup_dirText = GPIODirectionsHexTextBox.Text;
			else
				backup_statusText = GPIOValuesHexTextBox.Text;
		}
		
		/// <summary>
		/// Owner must be a Main, since it is cast without a check here and on close.
		/// </summary>
		void GPIO_Load(object sender, System.EventArgs e)
		{
			((Main) Owner).OperationDisabling(false, false);
			((Main) Owner).TagOperationDisabling(false);
			RefreshSettings();
		}
		
		void GPIORefreshActiveSettingsButton_Click(object sender, System.EventArgs e)
		{
			RefreshSettings();
		}
		
		void GPIODirectionsHexTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			
			// Only Enter applies the text here; other keys just edit it, and Leave applies it as
			// well.
			if (e.KeyChar == '\r')
			{
				try
				{
					SetHexVal2Ctrls(int.Parse(GPIODirectionsHexTextBox.Text.Replace("0x", ""),
					                 System.Globalization.NumberStyles.HexNumber), true);
				}
				catch (Exception)
				{
					GPIODirectionsHexTextBox.Text = backup_dirText;
				}
			}
		}
		void GPIOValuesHexTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				try
				{
					SetHexVal2Ctrls(int.Parse(GPIOValuesHexTextBox.Text.Replace("0x", ""),
					                 System.Globalization.NumberStyles.HexNumber), false);
				}
				catch (Exception)
				{
					GPIOValuesHexTextBox.Text = backup_statusText;
				}
			}
		}
		
		void GPIODirectionsHexTextBox_Leave(object sender, System.EventArgs e)
		{
			try
			{
				SetHexVal2Ctrls(int.Parse(GPIODirectionsHexTextBox.Text.Replace("0x", ""),
					                 System.Globalization.NumberStyles.HexNumber), true);
			}
			catch (Exception)
			{
				GPIODirectionsHexTextBox.Text = backup_dirText;
			}
		}
		
		void GPIOValuesHexTextBox_Leave(object sender, System.EventArgs e)
		{
			try
			{
				SetHexVal2Ctrls(int.Parse(GPIOValuesHexTextBox.Text.Replace("0x", ""),
					                 System.Globalization.NumberStyles.HexNumber), false);
			}
			catch (Exception)
			{
				GPIOValuesHexTextBox.Text = backup_statusText;
			}
		}
		
		/// <summary>
		/// Rebuilds the whole mask from every enabled pin, not just the clicked one. An IN or OUT
		/// click adds 2^i to the direction box for each output pin, and a STATUS click adds 2^i to
		/// the value box for each checked box; disabled pins add nothing. Pins 0 and 3 as outputs
		/// give 1 + 8 = 9.
		/// </summary>
		void gpioControlX_ControlClicked(GPIOControl ctrl, GPIOControl.ClickEventArgs cea)
		{
			int result = 0;
			bool isIN;
			bool isON = false;
			GPIOControl gpioControlX = null;
			
			for (int i = 0; i < GConfig.instance().Reader.GPIOS.Length; i++)
			{
				gpioControlX = (GPIOControl) this.GetType().GetField(
					"gpioControl" + i.ToString(),
					System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic
					).GetValue(this);
				
				if (gpioControlX.Enabled)
				{
					gpioControlX.getGPIOState(out isIN, out isON);
					
					if (cea.ItemClicked != GPIOControl.ClickEventArgs.ItemClickedValue.STATUS)
						result += (isIN ? 0 : (int)(Math.Pow(2, i)));
					else
						result += (isON ? (int)(Math.Pow(2, i)) : 0);
				}
			}
			
			if (cea.ItemClicked != GPIOControl.ClickEventArgs.ItemClickedValue.STATUS)
				GPIODirectionsHexTextBox.Text = Hex(result);
			else
				GPIOValuesHexTextBox.Text = Hex(result);
		}
		
		void GPIOApplyButton_Click(object sender, System.EventArgs e)
		{
			SaveSettings();
		}

		void GPIOOkButton_Click(object sender, System.EventArgs e)
		{
			SaveSettings();
			Close();
		}
		
		void GPIOForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			// The second argument depends on whether GData still holds a reader.
			if (GData.instance().reader != null)
				((Main) Owner).OperationDisabling(true, true);
			else
				((Main) Owner).OperationDisabling(true, false);
			((Main) Owner).TagOperationDisabling(true);
			// Owner is cleared only after its last use above.
			Owner = null;
		}
	}
}
