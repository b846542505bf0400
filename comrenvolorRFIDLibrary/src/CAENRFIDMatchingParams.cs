/*
 * Holds a single matching parameter, with the value 14.
 */
namespace com.renvolor.RFIDLibrary
{
 public enum CAENRFIDMatchingParams
{
    RPCMATCHRFALG = 14,
}
}
