/*
 * Select and unselect comparisons, numbered implicitly 0 to 7.
 */
namespace com.renvolor.RFIDLibrary
{
 public enum CAENRFIDSelUnselOptions
{
    SEL_EQUAL,
    SEL_NOT_EQUAL,
    SEL_GREATER_THAN,
    SEL_LOWER_THAN,
    UNS_EQUAL,
    UNS_NOT_EQUAL,
    UNS_GREATER_THAN,
    UNS_LOWER_THAN,
}
}
