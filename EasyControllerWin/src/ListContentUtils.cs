/*
 * Looks for an already listed tag, either among the rows of a list view or in a list of
 * notifications, by comparing EPC text, source name and read point. The EPC bytes are turned into
 * text as ASCII when the application's Epc2ASCII setting is on, otherwise through
 * GUtils.RegroupByte, so the comparison only works if the listed entries use the same form. Each
 * search stops at the first match and returns its position through index, or false with index -1.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using com.renvolor.RFIDLibrary;
using BaseUtils;

namespace EasyControllerWin
{
    public class ListContentUtils
    {
        /// <summary>
        /// Rows must have at least three sub-items, in the order EPC, source, read point.
        /// </summary>
        public static bool ContainsTag(CAENRFIDTag a_tag, ListView.ListViewItemCollection item_collection, out Int32 index, Int32 rfout, bool MuxAttached)
        {
            string epc, source, read_point, sub_epc, sub_source, sub_read_point;
            int i = 0;

            source = a_tag.GetSource().GetName();
            read_point = a_tag.GetReadPoint();

            // ASCII decoding turns each byte above 127 into '?'.
            epc = (BaseUtils.GConfig.instance().App.Epc2ASCII == true) ? (System.Text.Encoding.ASCII.GetString(a_tag.GetId())) : (GUtils.RegroupByte(a_tag.GetId()));

            //cerca se il tag è gia tra quelli precedentemente letti
            for (i = 0; i < item_collection.Count; i++)
            {
                sub_epc = item_collection[i].SubItems[0].Text;
                sub_source = item_collection[i].SubItems[1].Text;
                sub_read_point = item_collection[i].SubItems[2].Text;
                if (sub_epc.Equals(epc) && source.Equals(sub_source))
                {
					// The tag's read point gets an RFOut suffix only when rfout is not -1 and
					// MuxAttached is true; e.g. read point "Ant0" with rfout 2 must match a row
					// showing "Ant0( RFOut 2 )", with no space before the bracket, while rfout -1
					// compares "Ant0" unchanged.
					if((read_point + ((rfout == -1)? "" : (MuxAttached) ? "( RFOut " + rfout.ToString() + " )" : "")).Equals(sub_read_point))
					{
						index = i;
						return true;
					}
                }
            }
            index = -1;
            return false;
        }

        /// <summary>
        /// Same row search for a notification, except the read point is compared exactly, with no
        /// RFOut suffix.
        /// </summary>
        public static bool ContainsNotification(CAENRFIDNotify tag_notify, ListView.ListViewItemCollection item_collection, out Int32 index) 
        {
            string epc, source, read_point, sub_epc, sub_source, sub_read_point;
            int i = 0;

            source = tag_notify.getTagSource();
            read_point = tag_notify.getReadPoint();

            epc = (BaseUtils.GConfig.instance().App.Epc2ASCII == true) ? (System.Text.Encoding.ASCII.GetString(tag_notify.getTagID())) : (GUtils.RegroupByte(tag_notify.getTagID()));

            //cerca se il tag è gia tra quelli precedentemente letti
            for (i = 0; i < item_collection.Count; i++)
            {
                sub_epc = item_collection[i].SubItems[0].Text;
                sub_source = item_collection[i].SubItems[1].Text;
                sub_read_point = item_collection[i].SubItems[2].Text;
                if (sub_epc.Equals(epc) && source.Equals(sub_source) && read_point.Equals(sub_read_point))
                {
                    index = i;
                    return true;
                }
            }
            index = -1;
            return false;
        }

        /// <summary>
        /// Compares a notification with other notifications, converting each entry's EPC with the
        /// same Epc2ASCII setting on every pass.
        /// </summary>
        public static bool ContainsNotificationList(CAENRFIDNotify tag_notify, System.Collections.Generic.List<CAENRFIDNotify> notify_list, out Int32 index)
        {
            string epc, source, epc_tmp, source_tmp, read_point, read_point_tmp;
            int i = 0;

            source = tag_notify.getTagSource();
            read_point = tag_notify.getReadPoint();

            epc = (BaseUtils.GConfig.instance().App.Epc2ASCII == true) ? (System.Text.Encoding.ASCII.GetString(tag_notify.getTagID())) : (GUtils.RegroupByte(tag_notify.getTagID()));

            //cerca se il tag è gia tra quelli precedentemente letti
            for (i = 0; i < notify_list.Count; i++)
            {
                try
                {
                    epc_tmp = (BaseUtils.GConfig.instance().App.Epc2ASCII == true) ? (System.Text.Encoding.ASCII.GetString(notify_list[i].getTagID())) : (GUtils.RegroupByte(notify_list[i].getTagID()));
                    source_tmp = notify_list[i].getTagSource();
                    read_point_tmp = notify_list[i].getReadPoint();

                    if (epc_tmp.Equals(epc) && source.Equals(source_tmp) && read_point.Equals(read_point_tmp))
                    {
                        index = i;
                        return true;
                    }
                }
                catch (ArgumentOutOfRangeException)
                {
                    // An ArgumentOutOfRangeException while reading an entry, such as an index past
                    // the end of the list, ends the search with false and index -1, even if a
                    // later entry would have matched.
                    break;
                }
            }
            index = -1;
            return false;
        }
    }
}
