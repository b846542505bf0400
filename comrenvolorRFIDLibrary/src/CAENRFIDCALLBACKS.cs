/*
 * Defines the event delegate and its argument type, which copies a list of notifications into a
 * private array; Data and getData each return a new array, though the notification objects in it
 * are shared.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace com.renvolor.RFIDLibrary
{
	public delegate void CAENRFIDEventHandler(object Sender, CAENRFIDEventArgs Event);

	public class CAENRFIDEventArgs : EventArgs
	{
		#region develop
		private CAENRFIDNotify[] data;
		#endregion
		
		public CAENRFIDEventArgs(ArrayList notifies)
		{
			data = new CAENRFIDNotify[notifies.Count];
            notifies.CopyTo(data);
		}
		public CAENRFIDNotify[] getData()
		{
			return (CAENRFIDNotify[])data.Clone();
		}

        public CAENRFIDNotify[] Data
        {
            get
            {
                return getData();
            }
        }
	}
}
