namespace com.renvolor.RFIDLibrary
{
    /// <summary>
    /// Parity and flow-control values overlap; in each, None is 0.
    /// </summary>
    public enum CAENRFIDRS232Constants
    {
            CAENRS232_Parity_None = 0x00, 
            CAENRS232_Parity_Odd  = 0x01,
            CAENRS232_Parity_Even = 0x02,
            CAENRFID_RS232_FlowControl_XonXoff = 0x02,
            CAENRFID_RS232_FlowControl_Hardware = 0x01,
            CAENRFID_RS232_FlowControl_None = 0x00
    }
}
