/*
 * Orders ListView rows by the text of the sub-item in column Column. Columns 4 and 5 compare as
 * integers, with "N/A" ranked below any number. Column 6 compares as a parsed date and time, and
 * every other column as a plain string. The result is negated when the owning ListView's Sorting
 * is Descending.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace EasyControllerWin
{
    class ItemComparer : IComparer
    {

        public int Column { get; set; }

        public ItemComparer(int colIndex)
        {
            Column = colIndex;
        }
        public int Compare(object a, object b)
        {

            int ret = 0;

            ListViewItem x = a as ListViewItem;
            ListViewItem y = b as ListViewItem;

            if( x == null && y == null)
            {
                ret = 0;
            }
            else if( x == null )
            {
                ret = -1;
            }
            else if( y == null)
            {
                ret = 1;
            }

            if( x == y )
            {
                ret = 0;
            }


            // Sub-items holding "N/A" rank below any number. For example, "N/A" against "12" gives
            // -1, so in ascending order they come first.
            if (Column == 4 || Column == 5)
            {
                if (x.SubItems[Column].Text == "N/A" && y.SubItems[Column].Text == "N/A")
                {
                    ret = 0;
                }
                else if (x.SubItems[Column].Text == "N/A" && y.SubItems[Column].Text != "N/A")
                {
                    ret = -1;
                }
                else if (x.SubItems[Column].Text != "N/A" && y.SubItems[Column].Text == "N/A")
                {
                    ret = 1;
                }
                else
                {
                    // int.Parse throws on any text in these columns that is neither "N/A" nor an
                    // integer.
                    int a_number = int.Parse(x.SubItems[Column].Text);
                    int b_number = int.Parse(y.SubItems[Column].Text);
                    ret = a_number > b_number ? 1 : a_number == b_number ? 0 : -1;
                }
            }
            else
            {
                if (Column == 6) // Last DateTime !
                {
                    // DateTime.Parse reads the text with the current culture and throws if it is
                    // not a date.
                    ret = DateTime.Parse(x.SubItems[6].Text).CompareTo(DateTime.Parse(y.SubItems[6].Text));
                }
                else
                {
                    ret = String.Compare(x.SubItems[Column].Text, y.SubItems[Column].Text);
                }
            }


            // The sign is flipped after every branch, so descending order reverses all the rules
            // above, which puts "N/A" rows last.
            if (x.ListView.Sorting == SortOrder.Descending)
            {
                ret *= -1;
            }

            return ret;
        }
    }
}
