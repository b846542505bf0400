/*
 * Read point states numbered 0 to 2, with bad first at 0.
 */
namespace com.renvolor.RFIDLibrary
{
    public enum CAENRFIDReadPointStatus
    {
        STATUS_BAD = 0,
        STATUS_GOOD,
        STATUS_POOR
    }
}
