/*
 * Lists three event modes numbered 0 to 2; the whole enum is marked obsolete.
 */
using System;

namespace com.renvolor.RFIDLibrary
{
	[Obsolete("This enum is obsolete. No longer support")]
	public enum CAENRFIDEventMode
	{
		READCYCLE_MODE = 0,
		TIME_MODE,
		NOEVENT_MODE
	}
}
