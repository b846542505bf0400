/*
 * List view that paints with double buffering and drops background-erase notifications so its rows
 * redraw with less flicker during frequent updates.
 */
using System.Windows.Forms;

namespace EasyControllerWin
{
    class ListViewNF : ListView
    {
        public ListViewNF() : base()
        {
            SetStyle(
                ControlStyles.AllPaintingInWmPaint |
                // turn on double buffering
                ControlStyles.OptimizedDoubleBuffer | 
                // Catch messgaes
                ControlStyles.EnableNotifyMessage, true);
        }

        protected override void OnNotifyMessage(Message m)
        {
            // Filter out the WM_ERASEBKGND message
            if (m.Msg != 0x14) { base.OnNotifyMessage(m); }
        }


    }
}
