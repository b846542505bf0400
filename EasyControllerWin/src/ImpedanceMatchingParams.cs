/*
 * Holds, for each of four antenna slots, the group box, match button and value label that display
 * that antenna's SWR reading, so other code can update them by antenna index alone. Controls are
 * first registered for a slot; later calls hide, show or update that slot and report failure with
 * false or an empty string when the index is outside 0 to 3 or no label was registered there.
 */
using System;
using System.Windows.Forms;

namespace EasyControllerWin
{
    /* 
     * Questa classe gestisce la visualizzazione dell'interfaccia relativa
     * al parametro SWR (antennas VSWR) per il reader A828.
     * Si associano ad ogni indice di antenna (per ora il parametro SWR
     * puo' avere solo 4 valori) i parametri relativi all'antenna
     * (groupBox, button, value) cosi' da permettere la corretta modifica dei
     * parametri di visualizzazione per ogni antenna
     */
    public class ImpedanceMatchingParams
    {
        //Impedance Matching params Parameters
        System.Windows.Forms.GroupBox[] _groups;
        System.Windows.Forms.Button[] _buttons;
        System.Windows.Forms.Label[] _values;

        /// <summary>
        /// All three arrays have four slots and start empty; the array length, not a separate
        /// constant, bounds every index check below.
        /// </summary>
        public ImpedanceMatchingParams()
        {
            _groups = new System.Windows.Forms.GroupBox[4];
            _buttons = new System.Windows.Forms.Button[4];
            _values = new System.Windows.Forms.Label[4];

            for (int i = 0; i < 4; ++i)
            {
                _groups[i] = null;
                _buttons[i] = null;
                _values[i] = null;
            }

        }


        /// <summary>
        /// Accepts indexes 0 to 3 and overwrites any earlier registration for that slot; e.g. 4 or
        /// -1 returns false and stores nothing.
        /// </summary>
        public bool addAntennaParams(int antenna_id, System.Windows.Forms.GroupBox group, System.Windows.Forms.Button bt_match, System.Windows.Forms.Label lb_value)
        {
            if (!isValidAntennaIndex(antenna_id))
            {
                return false;
            }

            _groups[antenna_id] = group;
            _buttons[antenna_id] = bt_match;
            _values[antenna_id] = lb_value;

            return true;
        }


        /// <summary>
        /// The dash written here is what getSwrValueText returns until showParams or setSwrValue
        /// writes a number again.
        /// </summary>
        public bool hideParams(int antenna_id)
        {
            if (!isValidAntennaItem(antenna_id))
            {
                return false;
            }

            _groups[antenna_id].Hide();
            _buttons[antenna_id].Enabled = false;
            _values[antenna_id].Text = "-";

            return true;
        }

        public bool showParams(int antenna_id, bool enable_button, float value)
        {
            if (!isValidAntennaItem(antenna_id))
            {
                return false;
            }

            _groups[antenna_id].Show();
            _buttons[antenna_id].Enabled = enable_button;
            // float.ToString uses the current culture, so 1.5 may appear as "1,5" on some systems.
            _values[antenna_id].Text = value.ToString();

            return true;
        }

        public String getSwrValueText(int antenna_id)
        {
            if (!isValidAntennaItem(antenna_id))
            {
                return "";
            }

            return _values[antenna_id].Text;
        }

        public bool setSwrValue(int antenna_id, float value)
        {
            if (!isValidAntennaItem(antenna_id))
            {
                return false;
            }

            _values[antenna_id].Text = value.ToString();
            return true;
        }

        /// <summary>
        /// Registration needs only a valid range; every other method uses isValidAntennaItem, which
        /// also requires a registered label.
        /// </summary>
        private bool isValidAntennaIndex(int antenna_id)
        {
            return (antenna_id >= 0 && antenna_id < _values.Length);
        }

        private bool isValidAntennaItem(int antenna_id)
        {
            return (antenna_id >= 0 && antenna_id < _values.Length &&
                _values[antenna_id] != null);
        }

    }

}
