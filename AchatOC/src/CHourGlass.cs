using System;
using System.Windows.Forms;

namespace AchatOC
{
    /// <summary>
    /// Shows the wait cursor from construction until Dispose.
    /// </summary>
    class CHourGlass : IDisposable
    {
        public CHourGlass()
        {
            Cursor.Current = Cursors.WaitCursor;
        }

        public void Dispose()
        {
            Cursor.Current = Cursors.Default;
        }
    }
}
