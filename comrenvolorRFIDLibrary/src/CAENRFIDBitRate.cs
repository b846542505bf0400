/*
 * Lists bit-rate settings as numbered values. Values 0 to 2 are marked obsolete, each with a
 * message naming the value that replaces it, and the other values run on from 3 to 16 without
 * gaps.
 */
using System;

namespace com.renvolor.RFIDLibrary
{
	public enum CAENRFIDBitRate
	{
 		[Obsolete("Replaced by DSB_ASK_FM0_TX10RX40.")]
        TX10RX40 = 0,
        [Obsolete("Replaced by DSB_ASK_FM0_TX40RX40.")]
        TX40RX40 = 1, 
        [Obsolete("Replaced by DSB_ASK_FM0_TX40RX160.")]
		TX40RX160 =2,
        DSB_ASK_FM0_TX10RX40 = 3,
        DSB_ASK_FM0_TX40RX40 = 4,
        DSB_ASK_FM0_TX40RX160 = 5,
        DSB_ASK_FM0_TX160RX400 = 6,
        DSB_ASK_M2_TX40RX160 = 7,
        PR_ASK_M4_TX40RX250 = 8,
        PR_ASK_M4_TX40RX300 = 9,
        PR_ASK_M2_TX40RX250 = 10,
        DSB_ASK_M4_TX40RX256 = 11,
        PR_ASK_M4_TX40RX320 = 12, 
        PR_ASK_FM0_TX40RX640 = 13,
        PR_ASK_M4_TX80RX320 = 14,
        PR_ASK_M4_TX40RX256 = 15,
        DSB_ASK_M8_TX40RX256 = 16,
        

    }
}
