/*
 * Groups of constants whose numbers overlap, such as S0, TARGET_A and ALL_SELECTED all at 0, so
 * they compare equal.
 */
namespace com.renvolor.RFIDLibrary
{
	public enum CAENRFIDLogicalSourceConstants
	{
		EPC_C1G2_SESSION_S0 = 0,
		EPC_C1G2_SESSION_S1 = 1,
		EPC_C1G2_SESSION_S2 = 2,
		EPC_C1G2_SESSION_S3 = 3,
		EPC_C1G2_TARGET_A   = 0,
		EPC_C1G2_TARGET_B   = 1,
		EPC_C1G2_SELECTED_YES = 3,
		EPC_C1G2_SELECTED_NO = 2,
        EPC_C1G2_ALL_SELECTED = 0,

        ISO18006B_DESB_ON = 1,
        ISO18006B_DESB_OFF = 0,
    }
}
