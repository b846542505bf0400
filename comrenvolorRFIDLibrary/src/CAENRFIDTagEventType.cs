/*
 * Four tag event kinds numbered 0 to 3; the enum is marked obsolete.
 */
using System;

namespace com.renvolor.RFIDLibrary
{
	[Obsolete("This enum is obsolete. No longer support")]
	public enum CAENRFIDTagEventType
	{
		TAG_GLIMPSED = 0,
		TAG_LOST,
		TAG_OBSERVED,
		TAG_UNKNOWN
	}
}
