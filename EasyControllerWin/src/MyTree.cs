/*
 * A TreeView that creates its window handle only while the control is not disposed.
 */
using System.Windows.Forms;

namespace EasyControllerWin
{
    public class MyTree : TreeView
    {
        protected override void CreateHandle()
        {
            if (!this.IsDisposed)
            {
                base.CreateHandle();
            }
        }
    }
}
