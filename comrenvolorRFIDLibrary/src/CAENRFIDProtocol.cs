/*
 * Protocols numbered 0 to 5; tags built without one get the last.
 */
namespace com.renvolor.RFIDLibrary
{
	public enum CAENRFIDProtocol
	{
		CAENRFID_ISO18000_6b = 0,
		CAENRFID_EPC119,
		CAENRFID_EPC_C1G1,
		CAENRFID_ISO18000_6a,
		CAENRFID_EPC_C1G2,
        CAENRFID_MULTYPROTOCOL
	}
}
