/*
 * Radio regulation regions numbered from 0 in order, ETSI_302208 first and CHILE last at 15.
 */
namespace com.renvolor.RFIDLibrary
{
	public enum CAENRFIDRFRegulations
	{
		ETSI_302208 = 0,
		ETSI_300220,
		FCC_US,
		MALAYSIA,
		JAPAN,
		KOREA,
        AUSTRALIA,
        CHINA,
        TAIWAN,
        SINGAPORE,
        BRAZIL,
        JAPAN_STD_T106,
        JAPAN_STD_T107,
        PERU,
        SOUTH_AFRICA,
        CHILE
	}
}
