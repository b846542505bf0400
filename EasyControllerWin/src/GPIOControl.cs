/*
 * Shows one pin as an input/output radio pair inside a group box plus a value check box. The
 * owning form pushes state in through SetDir, SetStatus and the SetFix methods and reads it back
 * with getGPIOState. Each user click on a radio button or the check box raises ControlClicked,
 * tagged IN, OUT or STATUS.
 */
using System;
using System.Windows.Forms;

namespace EasyControllerWin
{
	public partial class GPIOControl : UserControl
	{
		public delegate void ClickHandler(GPIOControl ctrl, ClickEventArgs cea);
		public event ClickHandler ControlClicked;
		
		public class ClickEventArgs: System.EventArgs
		{
			public enum ItemClickedValue
			{
				IN = 0,
				OUT = 1,
				STATUS = 2
			}

			private ItemClickedValue _item_clicked;
	      
			public ClickEventArgs(ItemClickedValue item)
			{
				_item_clicked = item;
			}
			public ItemClickedValue ItemClicked
			{
				get {return _item_clicked;}
				// The clicked item is fixed at construction; assigning this property always
				// throws.
				set {throw new ArgumentException("Changing this property isn't allowed");}
			}
		}
		
		public GPIOControl()
		{
			InitializeComponent();
		}
		
		void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ComboBox cb = (ComboBox) sender;
		}
		
		/// <summary>
		/// Wired only to the input button; the two buttons share a group box, so unchecking input
		/// means output took over, and only then is the value box enabled.
		/// </summary>
		void radioButton1_CheckedChanged(object sender, System.EventArgs e)
		{
			RadioButton rb = (RadioButton) sender;
			
			if (rb.Checked)
				ValueCheckBox.Enabled = false;
			else
				ValueCheckBox.Enabled = true;
		}
		
		/// <summary>
		/// Locks the direction by disabling the opposite button; nothing in this class re-enables
		/// it.
		/// </summary>
		public void SetFixIN()
		{
			DirInputRadioButton.Checked = true;
			DirOutputRadioButton.Enabled = false;
		}
		public void SetFixOUT()
		{
			DirOutputRadioButton.Checked = true;
			DirInputRadioButton.Enabled = false;
		}
		
		public void SetDir(bool isIN)
		{
			if (isIN)
				DirInputRadioButton.Checked = true;
			else
				DirOutputRadioButton.Checked = true;
		}
		
		public void SetStatus(bool isON)
		{
			if (isON)
				ValueCheckBox.Checked = true;
			else
				ValueCheckBox.Checked = false;
		}
		
		/// <summary>
		/// Returns false, with both outputs false, when neither button is checked; otherwise isON
		/// reports the check box whatever the direction.
		/// </summary>
		public bool getGPIOState(out bool isIN, out bool isON)
		{
			isIN = false;
			isON = false;
			
			if ((DirInputRadioButton.Checked == false) &&
			    (DirOutputRadioButton.Checked == false))
				return false;
			else
			{
				isIN = DirInputRadioButton.Checked;
				isON = ValueCheckBox.Checked;
				return true;
			}
		}
		
		void DirInputRadioButton_Click(object sender, System.EventArgs e)
		{
			ControlClicked(this, new ClickEventArgs(ClickEventArgs.ItemClickedValue.IN));
		}
		
		void DirOutputRadioButton_Click(object sender, System.EventArgs e)
		{
			ControlClicked(this, new ClickEventArgs(ClickEventArgs.ItemClickedValue.OUT));
		}
		
		void ValueCheckBox_Click(object sender, System.EventArgs e)
		{
			ControlClicked(this, new ClickEventArgs(ClickEventArgs.ItemClickedValue.STATUS));
		}
		
	}
}
