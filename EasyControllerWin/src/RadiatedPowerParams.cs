/*
 * Turns a transmit power into a radiated power figure using per-antenna text boxes for gain and
 * cable loss and a combo box for gain units. RadiatedPowerParams holds four slots, filled by
 * addAntennaParams. Its other public methods return null or false for an index outside 0..3 or an
 * empty slot; otherwise they forward to that antenna's RadiatedPowerAntennaParams. Each antenna
 * object starts with its controls disabled and re-parses the boxes' text on every evaluation.
 */
using System.Windows.Forms;
using System;
using BaseUtils;

namespace EasyControllerWin
{
    class RadiatedPowerAntennaParams
    {
        /// <summary>
        /// 1.64 is the linear form of the 2.14 dB subtracted in the power formula: 10^(2.14/10) ≈
        /// 1.64. Multiplying by it undoes that subtraction for EIRP.
        /// </summary>
        private const double EIRP_FACTOR = 1.64;
        private TextBox _cableLoss;
        private TextBox _gain;
        private ComboBox _gainUnits;
        public TextBox CableLoss
        {
            get
            {
                return _cableLoss;
            }
        }
        public TextBox Gain
        {
            get
            {
                return _gain;
            }
        }
        public ComboBox GainUnits
        {
            get
            {
                return _gainUnits;
            }
        }
        public RadiatedPowerAntennaParams(TextBox cable_loss, TextBox gain, ComboBox gain_units)
        {
            this._cableLoss = cable_loss;
            this._gain = gain;
            this._gainUnits = gain_units;
            // Requires the combo box to already hold at least one item; otherwise setting the
            // index throws.
            this._gainUnits.SelectedIndex = 0;
            this.setEnabled(false);
        }
        public void enable()
        {
            this.setEnabled(true);
        }
        public void disable()
        {
            this.setEnabled(false);
        }
        private void setEnabled(Boolean flag)
        {
            this._cableLoss.Enabled = flag;
            this._gain.Enabled = flag;
            this._gainUnits.Enabled = flag;
        }
        public string evaluateRadiatedPowerOutputAsString(int actual_power, Boolean is_eirp, Boolean is_dB)
        {
            double gain = 0;
            double cableLoss = 0;
            bool gainParsed = this.parse(this._gain.Text, out gain);
            // Gain is checked first, so when both boxes are bad only the gain message is shown,
            // and the caller receives an empty string.
            if (!gainParsed || !this.parse(this._cableLoss.Text, out cableLoss)) {
                MessageBox.Show(!gainParsed ? "Insert Antenna Gain" : "Insert cable loss", "Missing Parameter");
                return "";
            }
            // Any unit other than the first lowers the gain by 3 before it is used.
            gain = ((this._gainUnits.SelectedIndex == 0) ? gain : (gain - 3.0));
            // Example: power 100, gain 5, loss 0.86 gives an exponent of (5 - 2.14 - 0.86) / 10 =
            // 0.2. That yields 100 × 1.585 ≈ 158.
            double pow = actual_power * Math.Pow(10.0, (gain - 2.14 - cableLoss) / 10.0);
            if (is_eirp)
            {
                // Continuing the example, 158.5 × 1.64 ≈ 260.
                pow *= EIRP_FACTOR;
            }
            if (is_dB)
            {
                // Continuing the example, 10 × log10(260) ≈ 24.1. A power of 0 would give negative
                // infinity here.
                pow = 10.0 * Math.Log10(pow);
            }
            // The "0" format rounds to a whole number, so 24.1 becomes "24".
            return string.Format("{0:0}", pow);
        }
        public bool hasValidData()
        {
            // The && skips checking, and so clearing, the cable-loss box when the gain box already
            // fails.
            return this.checkTextBox(this._gain) && this.checkTextBox(this._cableLoss);
        }
        /// <summary>
        /// Clears the box as a side effect when its text is empty or does not parse.
        /// </summary>
        private bool checkTextBox(TextBox tbox)
        {
            double val = 0.0;
            if (tbox.Text == string.Empty || !this.parse(tbox.Text, out val))
            {
                tbox.Text = "";
                return false;
            }
            return true;
        }
        private bool parse(string text, out double value)
        {
            // Both '.' and ',' are mapped to GData.DECIMAL_SEPARATOR before TryParse, so either
            // can be typed as the decimal mark.
            return double.TryParse(text.Replace(".", GData.DECIMAL_SEPARATOR).Replace(",", GData.DECIMAL_SEPARATOR), out value);
        }

    }
    public class RadiatedPowerParams
    {
        private RadiatedPowerAntennaParams[] _antennaParams;

        /// <summary>
        /// CTOR
        /// </summary>
        public RadiatedPowerParams()
        {
            // assuming that max antennas allowed is 4
            this._antennaParams = new RadiatedPowerAntennaParams[4];
            for(int i = 0; i < 4; i++) {
                this._antennaParams[i] = null;
            }
        }
        /// <summary>
        /// Replaces any object already in the slot. It returns false only for an index outside the
        /// array.
        /// </summary>
        public bool addAntennaParams(int antenna_id, TextBox cable_loss, TextBox gain, ComboBox gain_units)
        {
            if (!this.isValidAntennaIndex(antenna_id))
            {
                return false;
            }
            this._antennaParams[antenna_id] = new RadiatedPowerAntennaParams(cable_loss, gain, gain_units);
            return true;

        }
        public ComboBox gainUnitsComboBoxForAntenna(int antenna_id)
        {
            // Accessors use isValidAntennaItem, so a slot never filled by addAntennaParams yields
            // null, not an exception.
            if (!this.isValidAntennaItem(antenna_id))
            {
                return null;
            }
            return this._antennaParams[antenna_id].GainUnits;
        }
        public TextBox gainTextBoxForAntenna(int antenna_id)
        {
            if (!this.isValidAntennaItem(antenna_id))
            {
                return null;
            }
            return this._antennaParams[antenna_id].Gain;
        }
        public TextBox cableLossTextBoxForAntenna(int antenna_id)
        {
            if (!this.isValidAntennaItem(antenna_id))
            {
                return null;
            }
            return this._antennaParams[antenna_id].CableLoss;
        }
        /// <summary>
        /// Returns null for an unknown antenna. This differs from the empty string the antenna
        /// object returns when a parameter is missing.
        /// </summary>
        public string evaluateRadiatedPowerOutputAsString(int antenna_id, int actual_power, Boolean is_eirp, Boolean is_dB)
        {
            if (!this.isValidAntennaItem(antenna_id))
            {
                return null;
            }
            return this._antennaParams[antenna_id].evaluateRadiatedPowerOutputAsString(actual_power, is_eirp, is_dB);
        }
        public bool enable(int antenna_id)
        {
            if (!this.isValidAntennaItem(antenna_id))
            {
                return false;
            }
            this._antennaParams[antenna_id].enable();
            return true;
        }
        public bool disable(int antenna_id)
        {
            if (!this.isValidAntennaItem(antenna_id))
            {
                return false;
            }
            this._antennaParams[antenna_id].disable();
            return true;
        }
        public Boolean hasValidData(int antenna_id)
        {
            if (!this.isValidAntennaItem(antenna_id))
            {
                return false;
            }
            return this._antennaParams[antenna_id].hasValidData();
        }
        private Boolean isValidAntennaIndex(int antenna_id)
        {
            return (0 <= antenna_id) && (antenna_id < this._antennaParams.Length);
        }
        /// <summary>
        /// An index counts as usable only when it is in range and its slot has been filled.
        /// </summary>
        private Boolean isValidAntennaItem(int antenna_id)
        {
            return this.isValidAntennaIndex(antenna_id) && (this._antennaParams[antenna_id] != null);
        }
    }
}
