using System;

namespace EasyControllerWin
{
    /// <summary>
    /// One seal read: raw id bytes, a status, a 16-bit word and named attributes.
    /// </summary>
    public class SealDataImpl : BaseUtils.SealData
    {
        public SealDataImpl()
        {
            this._attributes = new System.Collections.Generic.Dictionary<string, object>();
        }
        /// <summary>
        /// Set the ID
        /// </summary>
        public BaseUtils.SealData setId(byte[] tag_id)
        {
            this._id = tag_id; return this;
        }
        /// <summary>
        /// checks if the id was already set.
        /// </summary>
        public bool hasEmptyId()
        {
            // A null id and a zero-length id both count as empty.
            return (this._id == null || this._id.Length == 0);
        }
        /// <summary>
        /// Gets th estatus
        /// </summary>
        public BaseUtils.SealStatus status()
        {
            return this._status;
        }
        /// <summary>
        /// Sets the status.
        /// </summary>
        public void setStatus(BaseUtils.SealStatus status)
        {
            this._status = status;
        }
        /// <summary>
        /// return the value of this._word. If this._word has not been
        /// initialized, returns zero
        /// </summary>
        public ushort word()
        {
            return this._word;
        }
        /// <summary>
        /// Sets the value of _word.
        /// </summary>
        public void setWord(ushort word)
        {
            this._word = word;
        }

        /// <summary>
        /// Gets Id as a sequence of char. Each char represent 4 bit (0 to F)
        /// </summary>
        public string getIdAsHexString()
        {
            if (this.hasEmptyId())
            {
                return "";
            }
            else
            {
                // BitConverter writes uppercase pairs joined by '-', e.g. {0x0A, 0xFF} gives
                // "0A-FF", which becomes "0AFF".
                return BitConverter.ToString(this._id).Replace("-", "");
            }
        }
        /// <summary>
        /// Gets the value of the attribute with the given name.
        /// </summary>
        public object getAttribute(string name)
        {
            // The dictionary indexer throws KeyNotFoundException for a name that was never set.
            return this._attributes[name];
        }
        /// <summary>
        /// Sets the Attributes
        /// </summary>
        public BaseUtils.SealData setAttribute(string name, object value)
        {
            // Dictionary.Add throws ArgumentException on a duplicate name, so each attribute can
            // be set only once. Returns this so calls can be chained.
            this._attributes.Add(name, value);
            return this;
        }

        // Attributes
        private byte[] _id;
        /// <summary>
        /// Holds the raw value 255 until setStatus is called, and status() returns it as is.
        /// </summary>
        private BaseUtils.SealStatus _status = BaseUtils.SealStatus.UNKNOWN;
        private ushort _word;
        private System.Collections.Generic.Dictionary<string, object> _attributes;
    }
}
