/*
 * Connection kinds numbered 0 to 2: RS232, TCP and USB.
 */
namespace com.renvolor.RFIDLibrary
{
    public enum CAENRFIDPort
    {
        CAENRFID_RS232 = 0,
        CAENRFID_TCP,
        CAENRFID_USB
    }
}
