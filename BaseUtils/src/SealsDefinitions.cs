using System;
using System.Collections.Generic;

namespace BaseUtils
{
    ///<summary>
    /// definition of the all status combinations for seal products
    ///</summary>
    public enum SealStatus
    {
        /// <summary>
        /// Numbers are fixed codes; keep them unchanged when adding states.
        /// </summary>
        SEALED = 0,
        TAMPERED = 20,
        OVERPOWER = 102,
        UNKNOWN = 255
        
    }
    /// <summary>
    /// Common interface for all seal data classes, allow to retrieve the 
    /// string representation of the id and a generic attribute associated with
    /// a seal. 
    /// </summary>
    public interface SealData
    {
        /// <summary>
        /// Setters return the instance so calls can be chained.
        /// </summary>
        SealData setId(Byte[] id);

        bool hasEmptyId();

        string getIdAsHexString();

        SealStatus status();

        void setStatus(SealStatus status);

        UInt16 word();

        void setWord(UInt16 word);

        Object getAttribute(String name);

        SealData setAttribute(String name, Object value);
    }

    /// <summary>
    /// Common interface for all seal reader classes, allow to retrieve the seal
    /// status for a data structure containing a set of seals. 
    /// </summary>
    public interface SealReader
    {
        /// <summary>
        /// Sets the status in place on each entry of seal_data_map; validTIDstart is passed through
        /// to the reader and has no result value.
        /// </summary>
        void getTamperStatus(Dictionary<String, SealData> seal_data_map, string validTIDstart);
    }
}
