/*
 * Mutable holder for one IDS tag reading: an error flag and two unsigned values, which the
 * constructor starts at false and 0. Each property is a plain get/set over its backing field, with
 * no range checks.
 */
namespace com.renvolor.RFIDLibrary
{
    /// <summary>
    /// The data return by the IDS tag
    /// </summary>
    public class IDSTagData
    {
        private bool ADError_i; 
        /// <summary>
        /// Any uint is accepted; this class places no limit on it.
        /// </summary>
        private uint RangeLimit_i;
        private uint SensorValue_i;

        public IDSTagData()
        {
            ADError_i = false;
            RangeLimit_i = 0x00;
            SensorValue_i = 0x00;
        }

        public bool ADError
        {
            set
            {
                this.ADError_i = value;
            }

            get
            {
                return this.ADError_i;
            }
        }

        public uint RangeLimit
        {
            set
            {
                this.RangeLimit_i = value;
            }
            get
            {
                return this.RangeLimit_i;
            }
        }

        public uint SensorValue
        {
            set
            {
                this.SensorValue_i = value;
            }
            get
            {
                return this.SensorValue_i;
            }
        }
    }
}
